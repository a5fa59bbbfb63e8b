using VikingEngine;
using VikingEngine.UI;
using VikingEngine.UI.Elements;

namespace Client.UI
{
	class UILoading : UIImage
	{
		UIText text;

		public UILoading()
		{
			Color = Color.Black;
			ImageName = "white";
			Anchor = UIAnchor.Top_Left;
			CanvasSize = UISettings.CanvasResolution;
			Layer = UILayer.I;

			text = new UIText
			{
				Text = "Loading",
				Anchor = UIAnchor.Center,
				Color = GameShared.GameColors.White,
				FontName = "fonts/Jamma 8x8"
			};
			AddChild(text);
		}

		public void SetProgress(float value)
		{
			// Clamps to 0–100, so a value of 150 shows "Loading 100%".
			value = Mathf.Clamp(value, 0, 100);
			text.Text = $"Loading {value}%";
		}
	}
}
