namespace VikingEngine
{
    /// <summary>
    /// Draws a texture over its Transform's box, seen through the active camera.
    /// </summary>
    public class SpriteRenderer : Component, IRenderer
    {
        public enum SpriteEffects
        {
            None,
            FlipHorizontally,
            FlipVertically
        }

        private string _sprite;
        private object texture;
        public string Sprite
        {
            get => _sprite;
            set { if (value != _sprite) texture = null; _sprite = value; }
        }
        public Color Color { get; set; } = Color.White;
        /// <summary>
        /// Drawing order, 0 to 1: a greater layer lies on top.
        /// </summary>
        public float Layer { get; set; }
        public SpriteEffects SpriteEffect { get; set; } = SpriteEffects.None;
        /// <summary>
        /// The part of the texture to draw; Empty draws all of it.
        /// </summary>
        public Rectangle SourceRectangle { get; set; } = Rectangle.Empty;

        public void Draw(EngineProvider provider)
        {
            var camera = Camera.ActiveCamera;
            if (camera == null || Sprite == null) return;
            if (texture == null) texture = provider.LoadTexture(Sprite);
            if (texture == null) return;

            var transform = GameObject.Transform;
            Vector2 size = transform.Size * camera.PixelsPerUnit;
            Vector2 topLeft = camera.WorldPosToScreen(transform.Position) - size / 2;
            // The pivot is the centre of the box, so Rotation turns the sprite in place.
            provider.DrawTexture(texture, new Rectangle(topLeft, size), SourceRectangle, Color, transform.Rotation, Vector2.One / 2, SpriteEffect, Layer);
        }
    }
}
