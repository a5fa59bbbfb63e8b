namespace VikingEngine.UI
{
    /// <summary>
    /// The UI canvas: elements are laid out in canvas units over CanvasResolution, scaled to the
    /// viewport (1:1 where there is no screen).
    /// </summary>
    public static class UISettings
    {
        /// <summary>
        /// The font size at which a font is drawn unscaled.
        /// </summary>
        public static int ReferenceFontSize { get; set; } = 32;
        /// <summary>
        /// Set by UI elements under the mouse during the UI update; read by gameplay next frame.
        /// </summary>
        public static bool MouseOverUI { get; set; }
        public static Vector2 CanvasResolution { get; set; } = new Vector2(1920, 1080);
        public static Rectangle Canvas => new Rectangle(Vector2.Zero, CanvasResolution);

        public static Vector2 Canvas2Screen
        {
            get
            {
                Rectangle viewport = Engine.Provider?.Viewport ?? Rectangle.Empty;
                if (viewport.Width <= 0 || viewport.Height <= 0) return Vector2.One;
                return new Vector2(viewport.Width / CanvasResolution.X, viewport.Height / CanvasResolution.Y);
            }
        }

        public static Vector2 CanvasToScreen(Vector2 canvas) => canvas * Canvas2Screen;
        public static Vector2 ScreenToCanvas(Vector2 screen) => new Vector2(screen.X / Canvas2Screen.X, screen.Y / Canvas2Screen.Y);
    }
}
