/*
 * Shows a networked floating label with an icon above it, placed over its GameObject on screen
 * every frame. The server changes the text or icon with SetNameTagServer or SetIconServer, which
 * store the values and sync the component. Clients rebuild the values in DeserializeConstructor,
 * with colours sent as hex strings. The property setters push values into the UI elements once
 * Start has created them; before that they only store the values for Start to use.
 */
using Newtonsoft.Json.Linq;
using VikingEngine;
using VikingEngine.Network;
using VikingEngine.Network.Components;
using VikingEngine.Network.Manager;
using VikingEngine.UI;
using VikingEngine.UI.Elements;
using Json = JsonHelper.Json;

namespace GameShared.Components
{
    public class NameTag : NetworkComponent
    {
        private string _nameTagText = "";
        private string _iconSprite = "";

        /// <summary>
        /// Before Start, uiIcon is null, so the setter only stores the value.
        /// </summary>
        private string IconSprite
        {
            get => _iconSprite;
            set
            {
                _iconSprite = value;
                if (uiIcon != null)
                {
                    uiIcon.ImageName = _iconSprite;
                }
            }
        }

        /// <summary>
        /// Text colour; a plain field read only when uiText is created in Start.
        /// </summary>
        Color color;
        Color _iconColor;

        private Color IconColor
        {
            get => _iconColor;
            set
            {
                _iconColor = value;
                if (uiIcon != null)
                {
                    uiIcon.Color = _iconColor;
                }
            }
        }

        private string NameTagText
        {
            get
            {
                return _nameTagText;
            }
            set
            {
                _nameTagText = value;
                if (uiText != null)
                {
                    uiText.Text = _nameTagText;
                }
            }
        }

        UIText uiText;
        UIImage uiIcon;
        public NameTag(string nameTag, Color color, string icon, Color iconColor)
        {
            this.color = color;
            NameTagText = nameTag;
            IconSprite = icon;
            IconColor = iconColor;
        }

        public override void Start()
        {
            uiText = new UIText()
            {
                Anchor = UIBase.UIAnchor.Top_Left,
                Color = color,
                FontSize = 10,
                FontName = "fonts/Jamma 8x8",
                Text = NameTagText,
                Align = UIText.TextAlign.Center,
            };
            GameObject.Scene.AddUIElement(uiText);

            // The icon is a child of the text, 45 units along Vector2.Up from it, so it follows
            // the label.
            uiIcon = new UIImage()
            {
                Anchor = UIBase.UIAnchor.Top_Center,
                Color = IconColor,
                CanvasSize = new Vector2(35, 35),
                LocalAnchorPosition = Vector2.Up * 45,
                ImageName = IconSprite,
            };
            uiText.AddChild(uiIcon);

            base.Start();
        }

        public override void Update()
        {
            if (Camera.ActiveCamera != null)
            {
                // Converts the world position to screen space, then to canvas space. It shifts
                // left by half the text width to center the label, then moves it 70 units along
                // Vector2.Up.
                uiText.LocalAnchorPosition = UISettings.ScreenToCanvas(Camera.ActiveCamera.WorldPosToScreen(GameObject.Transform.Position)) - uiText.CanvasSize * 0.5f * Vector2.Right + Vector2.Up * 70;
            }
            base.Update();
        }


        /// <summary>
        /// Assumes Manager is the server manager, so this is called only on the server.
        /// </summary>
        public void SetNameTagServer(string newText)
        {
            NameTagText = newText;
            (Manager as NetworkManagerServer).Sync(this);
        }

        public void SetIconServer(string sprite, Color color)
        {
            IconColor = color;
            IconSprite = sprite;
            (Manager as NetworkManagerServer).Sync(this);
        }


        protected override void DeserializeConstructor(JObject json)
        {
            // All four values travel as strings; colours are HexRGBA text converted back with
            // Color.FromHex. If parsing fails, nothing changes.
            var (success, nameTagText, color, iconSprite, iconColor) = Json.Unmake<string, string, string, string>(json,
                "nameTagText",
                "color",
                "IconSprite",
                "IconColor");
            if (success)
            {
                NameTagText = nameTagText;
                this.color = Color.FromHex(color);
                this.IconColor = Color.FromHex(iconColor);
                this.IconSprite = iconSprite;
            }
        }

        protected override JObject Serialize()
        {
            return Json.Make(
                "nameTagText", NameTagText,
                "color", color.HexRGBA,
                "IconSprite", IconSprite,
                "IconColor", IconColor.HexRGBA);
        }

        public override void BeforeRemoved()
        {
            // Only the text is removed from the scene; the icon is attached to it as a child.
            GameObject.Scene.RemoveUIElement(uiText);
            base.BeforeRemoved();
        }
    }
}
