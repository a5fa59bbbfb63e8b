/*
 * Element that draws one texture stretched over its screen rectangle and tinted by Color, before
 * drawing its children.
 */
namespace VikingEngine.UI.Elements
{
	public class UIImage : UIBase
	{
		private string _imageName;
		public string ImageName { 
			get
			{
				return _imageName;
			}
			set
			{
				_imageName = value;
				// Each assignment loads the texture at once through Engine.Provider; a null result
				// makes Draw skip the image but still draw the children.
				Image = Engine.Provider.LoadTexture(_imageName);
			} 
		}

		private object Image { get; set; }

		public Color Color { get; set; } = VikingEngine.Color.White;

		public UIImage()
		{
			ImageName = "UI/square";
		}

		public override void Draw(EngineProvider provider)
		{
			if (Image != null)
			{
				provider.DrawTexture(Image, ScreenRect, Rectangle.Empty, Color, 0, Vector2.Zero, SpriteRenderer.SpriteEffects.None, LayerDepth);
			}

			base.Draw(provider);
		}
	}
}
