/*
 * Builds one grass object with a random numbered sprite and an even chance of green or lighter
 * purple. It has no collider and sits on layer 0, and the caller sets its position.
 */
namespace GameShared
{
    class GrassBuilder : VikingEngine.GameObjectBuilder
    {
        
        public override VikingEngine.GameObject Build()
        {
            var go = new VikingEngine.GameObject {
            };

            var spriteRenderer = new VikingEngine.SpriteRenderer
            {
                Sprite = "grass/grass " + VikingEngine.Rng.NextInt(1, 4),
                Color = VikingEngine.Rng.NextInt(0, 2) == 0 ? GameColors.Green : GameColors.LighterPurple,
                Layer = 0f,
            };
            go.AddComponent(spriteRenderer);

            go.AddTag("world_tile");
            
            return go;
        }
    }
}
