/*
 * Builds a green tree object with a random numbered sprite from "sprites/tree" and a collider, on
 * layer 1 like buildings; MapGenerator sets its position.
 */
namespace GameShared
{
    class TreeBuilder : VikingEngine.GameObjectBuilder
    {
        public override VikingEngine.GameObject Build()
        {
            var go = new VikingEngine.GameObject();

            var spriteRenderer = new VikingEngine.SpriteRenderer
            {
                Sprite = "sprites/tree/tree " + VikingEngine.Rng.NextInt(1, 6),
                Color = GameColors.Green,
                Layer = 1f,
            };
            go.AddComponent(spriteRenderer);

            go.AddComponent(new VikingEngine.RectCollider());
            go.AddTag("world_tile");

            return go;
        }
    }
}
