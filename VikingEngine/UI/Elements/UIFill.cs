namespace VikingEngine.UI.Elements
{
	/// <summary>
	/// Stretches to its parent's size. With no parent, it fills the viewport instead.
	/// </summary>
	public class UIFill : UIEmpty
	{
		public UIFill()
		{
			Anchor = UIAnchor.Top_Left;
			LocalAnchorPosition = Vector2.Zero;
			OnParentCanvasSizeChanged += UIFill_OnParentCanvasSizeChanged;
		}

		private void UIFill_OnParentCanvasSizeChanged(Vector2 size)
		{
			CanvasSize = size;
		}

		/// <summary>
		/// Follows the viewport when it has no parent, then updates its children as any element.
		/// </summary>
		public override void Update()
		{
			if (Parent == null)
			{
				CanvasSize = UISettings.ScreenToCanvas(Engine.Provider.Viewport.Size);
			}
			base.Update();
		}
	}
}
