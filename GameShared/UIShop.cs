/*
 * Shop panel for one NPC's armor or weapon, built once and hidden in the constructor. Show
 * refreshes it each time it opens: it rebuilds an optional enchanted offer and sets the buy
 * button's label to the first unmet requirement. The local player's stats are looked up lazily, so
 * the panel can be built before they exist but Show needs them. Both buttons call
 * PlayerStats.LocalBuy, with false for the plain purchase and true for the enchanted one, then
 * hide the panel.
 */
using VikingEngine;
using VikingEngine.UI.Elements;
using GameShared.Components;
using GameShared.JsonContentLoader;

namespace GameShared
{
    public class UIShop : UIImage
    {
        private NPCBehaviour npc;

        private PlayerStats _playerStats;
        /// <summary>
        /// Cached on first read; the constructor never reads it, so the local player only needs to
        /// exist by the first Show.
        /// </summary>
        private PlayerStats PlayerStats
        {
            get
            {
                if (_playerStats == null)
                {
                    _playerStats = Player.Local.GameObject.GetComponent<PlayerStats>();
                }
                return _playerStats;
            }
        }

        private UIImage backgroundUI;
        private UIText nameUI;
        private UIText typeUI;
        private UIText statsUI;
        private UIImage iconUI;
        private UIText priceUI;
        private UIText enchantedPriceUI;
        private UIButton buyButton;
        private UIButton enchantedBuyButton;

        /// <summary>
        /// Texts, icon, price and stats are fixed here from the NPC's item; only the button label
        /// and enchanted offer change later in Show.
        /// </summary>
        public UIShop(NPCBehaviour npc)
        {
            this.npc = npc;

            ImageName = "white";
            Anchor = UIAnchor.Top_Right;
            CanvasSize = new Vector2(410, 310);
            LocalAnchorPosition = new Vector2(-350, 0);
            Layer = UILayer.E;

            backgroundUI = new UIImage()
            {
                ImageName = "white",
                Anchor = UIAnchor.Top_Right,
                CanvasSize = new Vector2(400, 300),
                Color = VikingEngine.Color.Black
            };
            AddChild(backgroundUI);

            nameUI = new UIText()
            {
                Text = npc.Item.name,
                Color = GameColors.White,
                Anchor = UIAnchor.Top_Center,
                FontName = "fonts/Jamma 8x8",
                FontSize = 16,
                LocalAnchorPosition = new Vector2(0, 15),
            };
            AddChild(nameUI);

            // Any item that is not ArmorContent is labelled a weapon here and, below, cast to
            // WeaponContent.
            typeUI = new UIText()
            {
                Text = npc.Item is ArmorContent ? "Armor" : "Weapon",
                Color = GameColors.White,
                Anchor = UIAnchor.Top_Center,
                FontName = "fonts/Jamma 8x8",
                FontSize = 12,
                LocalAnchorPosition = new Vector2(0, 40),
            };
            AddChild(typeUI);

            iconUI = new UIImage()
            {
                ImageName = npc.Item.sprite,
                Anchor = UIAnchor.Center_Left,
                LocalAnchorPosition = new Vector2(25, 0),
                Color = npc.Item.color,
                CanvasSize = new Vector2(75, 75),
            };
            AddChild(iconUI);

            priceUI = new UIText()
            {
                Text = npc.Item.Price.Pretty() + "g",
                Color = GameColors.White,
                Anchor = UIAnchor.Bottom_Right,
                FontName = "fonts/Jamma 8x8",
                FontSize = 12,
                LocalAnchorPosition = new Vector2(20, -15),
            };
            AddChild(priceUI);

            buyButton = new UIButton()
            {
                ImageName = "white",
                Color = new VikingEngine.Color(20, 20, 20),
                Anchor = UIAnchor.Bottom_Center,
                CanvasSize = new Vector2(200, 40),
                LocalAnchorPosition = new Vector2(-10, -10)
            };
            buyButton.Text.Text = "Buy";
            buyButton.Text.FontSize = 12;
            buyButton.Text.FontName = "fonts/Jamma 8x8";
            buyButton.Text.Color = GameColors.White;
            // Looks up PlayerStats again rather than using the cached property. Show changes only
            // the label, so the handler stays attached whatever the label says.
            buyButton.OnClick += (UIBase uiBase) =>
            {
                Player.Local.GameObject.GetComponent<PlayerStats>().LocalBuy(npc, false);
                Hide();
            };
            AddChild(buyButton);

            statsUI = new UIText()
            {
                Color = GameColors.White,
                Anchor = UIAnchor.Center_Right,
                FontName = "fonts/Jamma 8x8",
                FontSize = 12,
                LocalAnchorPosition = new Vector2(-50, 0),
            };
            if (npc.Item is ArmorContent a)
            {
                statsUI.Text =
                    $"Lvl {npc.Item.level}" +
                    "\nMax HP: " + a.MaxHP.Pretty();
            }
            else
            {
                var w = npc.Item as WeaponContent;
                statsUI.LocalAnchorPosition = new Vector2(-40, -5);
                string text = "Lvl " + npc.Item.level;
                // Shown as per-shot damage times fire rate, so rounding and the type scale appear:
                // a twohand weapon at weapon_dps 10 shows 5 × 1.75 = 8.75.
                text += "\nDPS: " + (w.Damage * w.FireRate).Pretty(2);
                text += "\nFire Rate: " + w.FireRate.Pretty(2);
                text += "\nRange: " + w.ProjectileRange.Pretty(2);
                text += "\nSpeed: " + w.ProjectileSpeed.Pretty(2);
                statsUI.Text = text;
            }
            AddChild(statsUI);

            // The panel starts disabled until Show is called.
            Hide();
        }

        private void AddEnchantedButtons()
        {
            // The offer of an earlier Show goes first, so the panel holds one enchanted offer.
            if (enchantedBuyButton != null)
            {
                RemoveChild(enchantedPriceUI);
                RemoveChild(enchantedBuyButton);
            }

            // Compared against the player's equipped item in the same slot as the merchant's item.
            var equippedItem = npc.Item is ArmorContent ? (ItemContent)PlayerStats.Armor : PlayerStats.Weapon;
            // The offer needs the equipped item to be of a higher level than the merchant's item,
            // enough gold for the equipped item's price, and both equipped weapon and equipped
            // armor to meet its level requirement. As in Show, an empty slot counts as level 0.
            bool canEnchant =
                npc.Item.level < (equippedItem?.level ?? 0) &&
                PlayerStats.Gold >= equippedItem.Price &&
                (PlayerStats.Weapon?.level ?? 0) >= equippedItem.LevelRequirement &&
                !((PlayerStats.Armor?.level ?? 0) < equippedItem.LevelRequirement);

            // Because && stops at the first false term, an empty slot makes the first check fail
            // for any non-negative merchant level, so equippedItem.Price is never read on null.
            if (canEnchant)
            {
                enchantedPriceUI = new UIText()
                {
                    Text = equippedItem.Price.Pretty() + "g",
                    Color = GameColors.White,
                    Anchor = UIAnchor.Bottom_Right,
                    FontName = "fonts/Jamma 8x8",
                    FontSize = 12,
                    LocalAnchorPosition = new Vector2(20, -60),
                };

                enchantedBuyButton = new UIButton()
                {
                    ImageName = "white",
                    Color = new VikingEngine.Color(20, 20, 20),
                    Anchor = UIAnchor.Bottom_Center,
                    CanvasSize = new Vector2(200, 40),
                    LocalAnchorPosition = new Vector2(-10, -60)
                };
                // The offer is priced and labelled at the equipped item's level, which sits 50
                // units above the plain buy button.
                enchantedBuyButton.Text.Text = $"Buy as lvl {equippedItem.level}";
                enchantedBuyButton.Text.FontSize = 12;
                enchantedBuyButton.Text.FontName = "fonts/Jamma 8x8";
                enchantedBuyButton.Text.Color = GameColors.White;
                enchantedBuyButton.OnClick += (UIBase uiBase) =>
                {
                    // Same as the plain purchase but with the enchanted flag set.
                    Player.Local.GameObject.GetComponent<PlayerStats>().LocalBuy(npc, true);
                    Hide();
                };

                AddChild(enchantedPriceUI);
                AddChild(enchantedBuyButton);
            }
        }

        public void Show()
        {
            Enabled = true;

            // Runs on every Show and replaces the enchanted price and button of the last one.
            AddEnchantedButtons();

            // Show reasons why an item is not purchessable
            if ((PlayerStats.Armor?.level ?? 0) < npc.Item.LevelRequirement)
            {
                // Checks run in this order and only the first unmet one is shown: a level 5 item
                // needs level 4 gear, so a player with level 3 armor and too little gold sees only
                // the armor message.
                buyButton.Text.Text = $"Requires lvl {npc.Item.LevelRequirement} armor";
            }
            else if ((PlayerStats.Weapon?.level ?? 0) < npc.Item.LevelRequirement)
            {
                buyButton.Text.Text = $"Requires lvl {npc.Item.LevelRequirement} weapon";
            }
            else if (PlayerStats.Gold < npc.Item.Price)
            {
                buyButton.Text.Text = "Can't afford";
            }
            else
            {
                // Resets a label left by an earlier Show once every requirement is met.
                buyButton.Text.Text = "Buy";
            }
        }

        public void Hide()
        {
            Enabled = false;
        }
    }
}
