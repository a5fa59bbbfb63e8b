/*
 * Runs a shopkeeper NPC that sells one armor or weapon from a shuffled list. It shows a speech
 * bubble, and opens a shop UI on E, while the local player is within BuyRange units. The shuffled
 * list and the index counter are static, so successive NPCs take consecutive items.
 */
using System;
using System.Linq;
using VikingEngine;

namespace GameShared.Components
{
    public class NPCBehaviour : Component
    {
        /// <summary>
        /// Shared across all NPCs and only ever increased, so each Start takes the next slot.
        /// </summary>
        static int itemIndex = 0;
        public const int BuyRange = 2;

        UIShop shop;
        GameShared.JsonContentLoader.ItemContent item;
        public GameShared.JsonContentLoader.ItemContent Item => item;
        GameObject speechBubble;
        static GameShared.JsonContentLoader.ItemContent[] _items;
        public static int ItemIndex
        {
            get => itemIndex;
        }

        static GameShared.JsonContentLoader.ItemContent[] Items
        {
            get
            {
                if (_items == null)
                {
                    // A fixed seed makes the shuffle repeatable for the same content; ordering by
                    // random keys shuffles the combined armors and weapons.
                    Random random = new Random(6512);

                    var armorsWeapons = new System.Collections.Generic.List<JsonContentLoader.ItemContent>();
                    armorsWeapons.AddRange(JsonContentLoader.JsonContent.Armors.Values);
                    armorsWeapons.AddRange(JsonContentLoader.JsonContent.Weapons.Values);

                    _items = armorsWeapons.OrderBy(i => { return random.NextDouble(); }).ToArray();
                }
                return _items;
            }
        }

        public override void Start()
        {
            // Wraps around the list; with 5 items, the seventh NPC gets index 6 % 5 = 1. At least
            // one armor or weapon must be loaded, or the modulo throws.
            item = Items[itemIndex++ % Items.Length];
            speechBubble = new GameObject();
            speechBubble.Transform.Position = GameObject.Transform.Position + (Vector2.Up + Vector2.Right) / 2;
            speechBubble.AddComponent<SpriteRenderer>(new SpriteRenderer()
            {
                Sprite = "sprites/speech bubble/speech bubble 5"
            });
            Engine.I.Game.GetActiveScene().AddGameObject(speechBubble);

            shop = new UIShop(this);
            Engine.I.Game.GetActiveScene().AddUIElement(shop);

        }

        public override void Update()
        {
            // Nothing to do until the locally controlled player exists.
            if (Player.Local == null)
                return;

            if (Vector2.Distance(Player.Local.GameObject.Transform.Position, GameObject.Transform.Position) < BuyRange)
            {
                speechBubble.Active = true;
                if (ChatRespectingInput.KeyDown(Keys.E))
                {
                    SoundPlayer.Play("sound/menu");
                    shop.Show();
                }
            }
            else
            {
                speechBubble.Active = false;
                // Leaving range closes the shop as well as hiding the bubble.
                shop.Hide();
            }

            base.Update();
        }
    }
}
