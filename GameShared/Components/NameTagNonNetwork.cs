/*
 * Shows a local-only floating label that tracks its GameObject on screen, like the networked name
 * tag but with no icon and no syncing; the text is changed directly through NameTagText.
 */
using VikingEngine;
using VikingEngine.UI;
using VikingEngine.UI.Elements;

namespace GameShared.Components
{
	class NameTagNonNetwork : Component
    {
        private string _nameTagText = "";

        public string NameTagText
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

        Color color;
        UIText uiText;

        public NameTagNonNetwork(string nameTag, Color color)
        {
            this.color = color;
            NameTagText = nameTag;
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
                Align = UIText.TextAlign.Center
            };
            GameObject.Scene.AddUIElement(uiText);

            base.Start();
        }

        public override void Update()
        {
            if (Camera.ActiveCamera != null)
            {
                // Reapplies the text every frame while a camera exists, then centers the label
                // over the object and moves it 70 units along Vector2.Up.
                uiText.Text = NameTagText;
                uiText.LocalAnchorPosition = UISettings.ScreenToCanvas(Camera.ActiveCamera.WorldPosToScreen(GameObject.Transform.Position)) - uiText.CanvasSize * 0.5f * Vector2.Right + Vector2.Up * 70;
            }
            base.Update();
        }

        public override void BeforeRemoved()
        {
            // Removes the label from the scene together with the component.
            GameObject.Scene.RemoveUIElement(uiText);
            base.BeforeRemoved();
        }
    }
}
