/*
 * Base of the UI element tree. Each element keeps a canvas-space rectangle, placed against its
 * parent's rectangle (or UISettings.Canvas at the root) by an anchor and a local offset, and maps
 * it to screen space for drawing and hit tests. Setting the anchor, offset or size recomputes the
 * position and recurses into children, and a size change also raises each child's
 * OnParentCanvasSizeChanged. Update runs enabled children before this element's own hover and
 * click checks, and Draw walks enabled children. Layer and hierarchy changes are reported to the
 * Scene when one is reachable, and FamilyIndex and HighestFamilyIndex, assigned from outside, give
 * the draw depth.
 */
using System;
using System.Collections.Generic;

namespace VikingEngine.UI.Elements
{
	public abstract class UIBase
	{
		public enum UIAnchor
		{
			Top_Left,
			Top_Center,
			Top_Right,

			Center_Left,
			Center,
			Center_Right,

			Bottom_Left,
			Bottom_Center,
			Bottom_Right
		}

		public bool Enabled { get; set; } = true;

		public string Name { get; set; } = "unnamed";

		// Anchors and positioning

		private Vector2 _localAnchorPosition = Vector2.Zero;
		public Vector2 LocalAnchorPosition { 
			get => _localAnchorPosition; 
			set { _localAnchorPosition = value; CalculateCanvasPosition(); } 
		}

		private Vector2 _canvasSize = Vector2.One * 100;
		public Vector2 CanvasSize {
			get => _canvasSize;
			// Position is recomputed before children hear the new size, so a child that resizes
			// itself in response, as UIFill does, places itself against the updated rectangle.
			set { _canvasSize = value; CalculateCanvasPosition(); foreach (UIBase c in Children) { c.OnParentCanvasSizeChanged?.Invoke(_canvasSize); } }
		}
		public event Action<Vector2> OnParentCanvasSizeChanged;

		/// <summary>
		/// Canvas position goes through UISettings.CanvasToScreen and canvas size is scaled by
		/// UISettings.Canvas2Screen; hover tests and drawing both use this rectangle.
		/// </summary>
		public Rectangle ScreenRect { get { return new Rectangle(UISettings.CanvasToScreen(CanvasRect.Position), CanvasRect.Size * UISettings.Canvas2Screen); } }

		private Rectangle CanvasRect { get { return new Rectangle(_canvasPosition, CanvasSize); } }

		public bool CheckForClicks { get; set; } = false;

		private Vector2 _canvasPosition;

		private UIAnchor _anchor = UIAnchor.Center;
		public UIAnchor Anchor
		{
			get => _anchor;
			set { _anchor = value; CalculateCanvasPosition(); }
		}

		// Layering

		public enum UILayer
		{
			A,
			B,
			C,
			D,
			E,
			F,
			G,
			H,
			I,
			Inherit, // Use layer of parent
		}

		private UILayer _layer = UILayer.Inherit;
		public UILayer Layer
		{
			get => _layer;
			set { _layer = value; HierarchyChanged(); }
		}

		// The "true" value of a layer. Used if Layer == Inherited
		internal UILayer InheritedLayer { get { if (Layer == UILayer.Inherit) return Parent == null ? UILayer.A : Parent.InheritedLayer; else return Layer; } }

		internal int FamilyIndex { get; set; }
		/// <summary>
		/// The default of 1 keeps the division in LayerDepth defined until an index is assigned.
		/// </summary>
		internal int HighestFamilyIndex { get; set; } = 1;

		/// <summary>
		/// Scene already resolves through ancestors, so the scene is told whenever any ancestor
		/// holds one; otherwise the recursion climbs to the root and does nothing.
		/// </summary>
		private void HierarchyChanged() { if (this.Scene != null) this.Scene.UIHierarchyChanged(); else if (Parent != null) Parent.HierarchyChanged(); }

		/// <summary>
		/// For example, FamilyIndex 3 with HighestFamilyIndex 6 gives a depth of 0.5.
		/// </summary>
		public float LayerDepth { get { return (float)FamilyIndex / HighestFamilyIndex; } }

		// Hierarchy

		private Scene _scene;
		/// <summary>
		/// Returns a copy, so adding or removing children from Update, Draw or event handlers
		/// doesn't disturb the loops that enumerate it.
		/// </summary>
		public UIBase[] Children { get { return children.ToArray(); } }
		List<UIBase> children = new List<UIBase>();

		public UIBase Parent { get; private set; } = null;

		/// <summary>
		/// The element's own scene wins; otherwise the nearest ancestor's is used, or null for a
		/// detached tree.
		/// </summary>
		public Scene Scene { get { return _scene ?? Parent?.Scene; } }

		// Input

		public event Action<UIBase> OnClick;
		public event Action<UIBase> OnHover;
		public event Action<UIBase> OnHoverEnter;
		public event Action<UIBase> OnHoverExit;

		bool lastFrameHovered = false;

		public UIBase()
		{
			CalculateCanvasPosition();
		}

		public void AddChild(UIBase child)
		{
			if (child == this) return;

			children.Add(child);
			child.Scene?.RemoveUIElement(child);
			child.Parent?.RemoveChild(child);
			child.Parent = this;
			child.CalculateCanvasPosition();
			// A new child hears this element's size at once, as it would on a resize.
			child.OnParentCanvasSizeChanged?.Invoke(_canvasSize);
			HierarchyChanged();
		}

		public void RemoveChild(UIBase child)
		{
			children.Remove(child);
			child.Parent = null;
			child.CalculateCanvasPosition();
			HierarchyChanged();
		}

		/// <summary>
		/// Gives the anchor as a fraction of width and height, from (0,0) top-left to (1,1)
		/// bottom-right; an unlisted value falls back to top-left.
		/// </summary>
		private static Vector2 UIAnchorToVector2(UIAnchor anchor)
		{
			switch (anchor)
			{
				case UIAnchor.Top_Left: return new Vector2(0, 0);
				case UIAnchor.Top_Center: return new Vector2(0.5f, 0);
				case UIAnchor.Top_Right: return new Vector2(1, 0);
				case UIAnchor.Center_Left: return new Vector2(0, 0.5f);
				case UIAnchor.Center: return new Vector2(0.5f, 0.5f);
				case UIAnchor.Center_Right: return new Vector2(1, 0.5f);
				case UIAnchor.Bottom_Left: return new Vector2(0, 1);
				case UIAnchor.Bottom_Center: return new Vector2(0.5f, 1);
				case UIAnchor.Bottom_Right: return new Vector2(1, 1);
			}
			return Vector2.Zero;
		}

		private void CalculateCanvasPosition()
		{
			Rectangle parentRect = Parent?.CanvasRect ?? UISettings.Canvas;

			Vector2 myAnchor = UIAnchorToVector2(Anchor);
			// Lines up the same fractional point of parent and child, then adds the offset. For
			// example, a parent at (0,0) sized (1000,500) with a child sized (220,80) gives
			// (390,210) for Center and (780,420) for Bottom_Right.
			_canvasPosition = parentRect.Position + parentRect.Size * myAnchor - CanvasSize * myAnchor + LocalAnchorPosition;

			// Children place themselves against this rectangle, so they must be recomputed after
			// it moves.
			foreach (UIBase c in Children)
			{
				c.CalculateCanvasPosition();
			}
		}

		private void MouseUpdate()
		{
			if (!CheckForClicks) return;

			// The element counts as hovered only when the mouse lies inside both its screen
			// rectangle and the engine viewport.
			bool curFrameHovered = ScreenRect.Contains(Engine.Input.MousePosition) && Engine.Viewport.Contains(Engine.Input.MousePosition);

			// Hover
			if (curFrameHovered)
			{
				UISettings.MouseOverUI = true;
				OnHover?.Invoke(this);
				if (!lastFrameHovered)
				{
					OnHoverEnter?.Invoke(this);
				}

				// Clicks count only while hovered, and OnClick fires on every update in which
				// MouseDown reports the left button.
				if (Engine.Input.MouseDown(MouseKeys.LeftButton))
				{
					OnClick?.Invoke(this);
				}
			}
			else
			{
				if (lastFrameHovered)
				{
					OnHoverExit?.Invoke(this);
				}

			}
			// Stored each frame so enter and exit events fire once per transition.
			lastFrameHovered = curFrameHovered;
		}

		public virtual void Update()
		{
			foreach (UIBase c in Children)
			{
				if (c != null && c.Enabled)
				{
					c.Update();
				}
			}

			MouseUpdate();
		}

		public virtual void Draw(EngineProvider provider)
		{
			foreach (UIBase c in Children)
			{
				if (c != null && c.Enabled)
				{
					c.Draw(provider);
				}
			}
		}
	}
}
