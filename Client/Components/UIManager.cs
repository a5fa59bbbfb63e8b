/*
 * Builds the client HUD: a translucent black panel in the top-left, a ping readout, a logout
 * button and, once the local player exists, weapon and armour icons with stats and an animated
 * gold counter. Each readout is its own coroutine that waits for what it needs, either the network
 * connection or an object tagged "local_player". It then subscribes to change events or, for gold,
 * runs a per-frame loop. The gold and equipment widgets are children of the panel, so Start
 * creates the panel before starting the coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VikingEngine;


using GameShared;
using GameShared.Components;

using VikingEngine.Network.Manager;
using VikingEngine.UI.Elements;

namespace Client.Components
{
    class UIManager : Component
    {
        /// <summary>
        /// Read through ClientGame each time, so it can be null before networking is set up; the
        /// logout handler and Ping allow for that.
        /// </summary>
        private NetworkManagerClient Net => ClientGame.Net;
        private Scene MyScene => GameObject.Scene;
        UIImage backgroundImage;

        public override void Start()
        {
            backgroundImage = new UIImage
            {
                Anchor = UIBase.UIAnchor.Top_Left,
                CanvasSize = new Vector2(400, 300),
                LocalAnchorPosition = Vector2.Zero,
                ImageName = "white",
                Color = new Color(0, 0, 0, 150),
                Layer = UIBase.UILayer.H,
            };
            MyScene.AddUIElement(backgroundImage);

            StartCoroutine(Ping());
            StartCoroutine(EquipmentIcons());
            StartCoroutine(GoldCount());

            LogoutButton();
        }

        private void LogoutButton()
        {
            var btn = new UIButton()
            {
                Anchor = UIBase.UIAnchor.Bottom_Right,
                Color = new Color(50, 50, 50),
                ImageName = "white",
                LocalAnchorPosition = new Vector2(-20, -20),
                Layer = UIBase.UILayer.H,
            };
            btn.Text.Text = "Logout";
            btn.Text.FontName = "fonts/Jamma 8x8";
            btn.Text.FontSize = 15;
            btn.Text.Color = GameColors.White;
            btn.OnClick += (ui) =>
            {
                Net?.Close();
                Engine.ExitGame();
            };

            GameObject.Scene.AddUIElement(btn);
        }

        private IEnumerator Ping()
        {
            // Waits in two steps because ServerConnection can only be read once Net is non-null;
            // the text is created only after a connection exists.
            yield return new WaitUntil(() => Net != null);
            yield return new WaitUntil(() => Net.ServerConnection != null);

            UIText pingText = new UIText
            {
                Anchor = UIBase.UIAnchor.Top_Right,
                Color = GameColors.White,
                FontSize = 25,
                FontName = "fonts/Jamma 8x8",
                LocalAnchorPosition = new Vector2(-10, 10),
            };
            MyScene.AddUIElement(pingText);

            Net.ServerConnection.OnPingUpdated += (i) =>
            {
                pingText.Text = $"{i}ms";
            };
        }

        private IEnumerator GoldCount()
        {
            // Polls each frame until an object tagged "local_player" exists, then uses the first
            // one's PlayerStats.
            yield return new WaitUntil(() => MyScene.FindObjectsByTag("local_player").Length != 0);
            var playerStats = MyScene.FindObjectsByTag("local_player").First().GetComponent<PlayerStats>();

            // A value of -1 means nothing is shown yet; the loop then jumps straight to the first
            // target instead of counting up from zero.
            float displayValue = -1;

            UIText goldText = new UIText
            {
                Anchor = UIBase.UIAnchor.Top_Left,
                Color = GameColors.White,
                FontSize = 18,
                FontName = "fonts/Jamma 8x8",
                LocalAnchorPosition = new Vector2(10, 240),
                Text = "",
            };
            UIText goldDeltaText = new UIText
            {
                Anchor = UIBase.UIAnchor.Top_Left,
                Color = GameColors.Yellow,
                FontSize = 14,
                FontName = "fonts/Jamma 8x8",
                LocalAnchorPosition = new Vector2(130, 210),
                Text = "+150g",
            };

            backgroundImage.AddChild(goldText);
            backgroundImage.AddChild(goldDeltaText);

            // targetValue is the latest gold from OnGoldChange, null until the first event.
            // lastStaticValue is the value the counter last came to rest on, and the shown delta
            // is measured from it.
            int? targetValue = null;
            int lastStaticValue = 0;

            playerStats.OnGoldChange += (g) =>
            {
                // A repeated value is ignored; the very first value sets the target without the
                // sound.
                if (targetValue == g) return;

                if (targetValue != null)
                {
                    SoundPlayer.Play("sound/gold");
                    // Back to the resting value before the counter got there: the change is
                    // measured from the shown value instead, so it is not zero.
                    if (g == lastStaticValue) lastStaticValue = (int)Mathf.Round(displayValue);
                }

                targetValue = g;
            };

            // Runs for the component's life, once per frame. While the shown value differs from
            // the target, it moves toward it at a quarter of the change per second, so a change
            // takes about four seconds. From rest at 100, a target of 200 gives diff 100 and speed
            // 25 per second, with a "+" delta of 100 in green until the counter reaches 200.
            while (true)
            {
                if (targetValue != null && targetValue != (int)Mathf.Round(displayValue))
                {
                    // On the first value the display jumps straight to it, so next frame the else
                    // branch makes it the resting value and the delta text shows for that one
                    // frame only.
                    if (displayValue < 0) displayValue = (int)targetValue;
                    int diff = (int)targetValue - lastStaticValue;
                    float speed = Mathf.Abs(diff) / 4;
                    displayValue = Mathf.MoveTowards(displayValue, (int)targetValue, speed * Engine.DeltaTime);
                    goldText.Text = $"Gold: {displayValue.Pretty(0)}g";
                    goldDeltaText.Text = $"{(targetValue > lastStaticValue ? "+" : "")}{diff.Pretty()}g";
                    goldDeltaText.Color = (targetValue > lastStaticValue ? GameColors.Green : GameColors.Red);
                }
                else
                {
                    // Once the counter reaches the target, that value becomes the new resting
                    // point and the delta text is hidden; before any gold event this gives 0.
                    lastStaticValue = targetValue.GetValueOrDefault();
                    goldDeltaText.Text = "";
                }
                yield return new WaitOneFrame();
            }

        }

        private IEnumerator EquipmentIcons()
        {
            yield return new WaitUntil(() => MyScene.FindObjectsByTag("local_player").Length != 0);

            var playerStats = MyScene.FindObjectsByTag("local_player").First().GetComponent<PlayerStats>();

            UIImage weaponIcon = new UIImage
            {
                Anchor = UIBase.UIAnchor.Top_Left,
                CanvasSize = new Vector2(100, 100),
                LocalAnchorPosition = new Vector2(10, 10),
            };
            backgroundImage.AddChild(weaponIcon);

            UIImage armorIcon = new UIImage
            {
                Anchor = UIBase.UIAnchor.Top_Left,
                CanvasSize = new Vector2(100, 100),
                LocalAnchorPosition = new Vector2(10, 10)+new Vector2(0,100)+new Vector2(0,10),
            };
            backgroundImage.AddChild(armorIcon);

            UIText weaponStats = new UIText
            {
                Anchor = UIBase.UIAnchor.Top_Left,
                LocalAnchorPosition = new Vector2(110, 10),
                Align = UIText.TextAlign.Left,
                Color = GameColors.White,
                FontName = "fonts/Jamma 8x8",
                FontSize = 12,
                WrapWidth = 300,
            };
            backgroundImage.AddChild(weaponStats);

            UIText armorStats = new UIText
            {
                Anchor = UIBase.UIAnchor.Top_Left,
                LocalAnchorPosition = new Vector2(110, 130),
                Align = UIText.TextAlign.Left,
                Color = GameColors.White,
                FontName = "fonts/Jamma 8x8",
                FontSize = 12,
                WrapWidth = 300,
            };
            backgroundImage.AddChild(armorStats);

            Action onEquipmentChange = () =>
            {
                // Missing equipment gets an empty image name and white tint; the stat texts are
                // only rewritten for equipment that is present.
                weaponIcon.ImageName = playerStats.Weapon?.sprite ?? "";
                weaponIcon.Color = playerStats.Weapon?.color ?? GameColors.White;
                armorIcon.ImageName = playerStats.Armor?.sprite ?? "";
                armorIcon.Color = playerStats.Armor?.color ?? GameColors.White;

                if (playerStats.Weapon != null)
                {
                    string str = $"{playerStats.Weapon.name}";
                    str += $"\nlvl {playerStats.Weapon.level}";
                    // DPS is Damage times FireRate, so 20 damage at a fire rate of 1.5 gives 30.
                    str += $"\n{(playerStats.Weapon.Damage * playerStats.Weapon.FireRate).Pretty(2)} dps";
                    weaponStats.Text = str;
                }

                if (playerStats.Armor != null)
                {
                    string str = $"{playerStats.Armor.name}";
                    str += $"\nlvl {playerStats.Armor.level}";
                    str += $"\nMax HP: {playerStats.Armor.MaxHP.Pretty()}";
                    armorStats.Text = str;
                }
            };

            playerStats.OnEquipmentChange += onEquipmentChange;
            // Called once directly so the current equipment shows without waiting for the first
            // change event.
            onEquipmentChange();
        }
    }
}
