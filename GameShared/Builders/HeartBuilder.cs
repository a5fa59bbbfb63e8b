/*
 * Builds a heart object with no syncers: a red full-heart sprite on layer 0 with a non-solid
 * collider, tagged both as a healing heart and as a world tile.
 */
using VikingEngine;

namespace GameShared.Builders
{
    class HeartBuilder : GameObjectBuilder
    {
        public override GameObject Build()
        {
            var obj = new GameObject();
            obj.AddTag("healing_heart");

            SpriteRenderer renderer = new SpriteRenderer
            {
                Sprite = "sprites/heart/heart full",
                Color = GameColors.Red,
                Layer = 0f
            };
            obj.AddComponent(renderer);

            obj.AddComponent(new RectCollider()
            {
                isSolid = false
            });

            obj.AddTag("world_tile");

            return obj;
        }
    }
}
