/*
 * Clickable square image with a centered text child at font size 64. The size handler is attached
 * after AddChild, so it first runs when the size is set to (220,80) and makes the text wrap at the
 * button's width.
 */
namespace VikingEngine.UI.Elements
{
	public class UIButton : UIImage
	{
		
		public UIText Text { get; private set; }

		public UIButton()
		{
			CheckForClicks = true;
			ImageName = "UI/square";
			Text = new UIText();
			Text.Anchor = UIAnchor.Center;
			Text.Align = UIText.TextAlign.Center;
			Text.FontSize = 64;
			Text.Text = "Button Text";
			AddChild(Text);
			Text.OnParentCanvasSizeChanged += UIButton_OnCanvasSizeChanged;
			CanvasSize = new Vector2(220, 80);
		}

		private void UIButton_OnCanvasSizeChanged(Vector2 size)
		{
			Text.WrapWidth = CanvasSize.X;
		}
	}
}
