/*
 * Builds NPC objects whose name, sprite and colour come from NPC content in a fixed shuffled
 * order, one entry per call. Each NPC gets a collider, an NPCBehaviour and a blue name tag, and
 * MapGenerator sets the position afterwards.
 */
using GameShared.Components;
using GameShared.JsonContentLoader;
using System.Linq;

namespace GameShared
{
    class NPCBuilder : VikingEngine.GameObjectBuilder
    {
        static int npcIndex;
        static NpcContent[] _npcs;
        static NpcContent[] Npcs
        {
            get
            {
                if (_npcs == null)
                {
                    // The fixed seed makes the shuffle repeat on every run.
                    var random = new System.Random(12512);

                    _npcs = JsonContent.Npcs.Values.OrderBy(i => random.NextDouble()).ToArray();
                }

                return _npcs;
            }
        }

        public override VikingEngine.GameObject Build()
        {
            // A static index shared by all builders wraps around: with 4 entries, the fifth NPC
            // reuses the first, and an empty set throws on the modulo.
            var npc = Npcs[npcIndex++ % Npcs.Length];

            var go = new VikingEngine.GameObject
            {
                Name = npc.name,
            };
            go.AddTag("NPC");

            var spriteRenderer = new VikingEngine.SpriteRenderer
            {
                Sprite = npc.sprite,
                Color = npc.color
                , Layer = 0.9f,
            };
            go.AddComponent(spriteRenderer);

            var collider = new VikingEngine.RectCollider();
            go.AddComponent(collider);

            go.AddComponent(new NPCBehaviour());

            go.AddComponent(new NameTagNonNetwork(npc.name, GameColors.Blue));

            return go;
        }
    }
}
