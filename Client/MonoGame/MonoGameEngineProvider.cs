/*
 * Adapts the engine's drawing, content and device calls to a MonoGame game. The window calls
 * Start, Tick, Draw and Exiting, which pass on to the base class's hooks. Draw begins the
 * SpriteBatch that DrawText and DrawTexture write into, so those two work only while DrawWorld or
 * DrawUI runs. Textures and fonts are cached by name, failures included, and handed out as plain
 * objects. The draw and size methods check the type of those objects and skip anything else.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using XnaColor = Microsoft.Xna.Framework.Color;
using XnaRectangle = Microsoft.Xna.Framework.Rectangle;
using XnaVector2 = Microsoft.Xna.Framework.Vector2;

namespace VikingEngine.MonoGame
{
    /// <summary>
    /// The engine on a MonoGame window. Textures are PNG files under Content/ (a plain white
    /// placeholder for a name without a file, nothing for an empty name); fonts come from the
    /// content pipeline.
    /// </summary>
    class MonoGameEngineProvider : EngineProvider
    {
        private readonly VikingEngineGame game;
        private SpriteBatch batch;
        /// <summary>
        /// One shared 1x1 white texture stands in for every texture name without a file;
        /// DrawTexture stretches it over the destination and tints it by the colour.
        /// </summary>
        private Texture2D placeholder;
        private readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        private readonly Dictionary<string, SpriteFont> fonts = new Dictionary<string, SpriteFont>();

        public MonoGameEngineProvider(VikingEngineGame game)
        {
            this.game = game;
        }

        public override Rectangle Viewport => game.Viewport;

        public override void Run() => game.Run();
        public override void Exit() => game.Exit();

        internal void Start() => Initialized();
        internal void Tick(double seconds) => Update(seconds);
        internal void Exiting() => OnExiting();

        /// <summary>
        /// The world, then the UI over it, each in a batch sorted so that greater depths lie on
        /// top.
        /// </summary>
        internal void Draw(SpriteBatch spriteBatch)
        {
            batch = spriteBatch;
            // Two separate batches keep the UI on top: whatever depth a world sprite has, the UI
            // batch is drawn after it.
            batch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, SamplerState.LinearClamp);
            DrawWorld();
            batch.End();
            batch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, SamplerState.LinearClamp);
            DrawUI();
            batch.End();
        }

        public override void ClearScreen(Color color) => game.GraphicsDevice.Clear(Xna(color));

        public override void DrawText(object font, string text, Vector2 position, Color color, float rotation, Vector2 origin, float size, SpriteRenderer.SpriteEffects effects, float layerDepth)
        {
            // size scales the font evenly on both axes.
            if (!(font is SpriteFont spriteFont) || string.IsNullOrEmpty(text)) return;
            batch.DrawString(spriteFont, text, Xna(position), Xna(color), Radians(rotation), Xna(origin), size, Xna(effects), Depth(layerDepth));
        }

        public override void DrawTexture(object texture, Rectangle destination, Rectangle source, Color color, float rotation, Vector2 pivot, SpriteRenderer.SpriteEffects spriteEffects, float layer)
        {
            if (!(texture is Texture2D texture2D)) return;
            // A source without a positive width and height means the whole texture: the texture's
            // size drives the scale, and a null source rectangle draws all of it.
            Vector2 sourceSize = source.Width > 0 && source.Height > 0 ? source.Size : new Vector2(texture2D.Width, texture2D.Height);
            XnaRectangle? sourceRect = source.Width > 0 && source.Height > 0 ? new XnaRectangle((int)source.X, (int)source.Y, (int)source.Width, (int)source.Height) : null;
            // The pivot is a fraction of the box. For destination (100, 50, 40, 20), pivot (0.5,
            // 0.5) and a 16x8 texture, position is (120, 60), origin (8, 4) and scale (2.5, 2.5),
            // so the sprite fills the box and turns about its centre.
            Vector2 position = destination.Position + destination.Size * pivot;
            Vector2 scale = new Vector2(destination.Width / sourceSize.X, destination.Height / sourceSize.Y);
            batch.Draw(texture2D, Xna(position), sourceRect, Xna(color), Radians(rotation), Xna(sourceSize * pivot), Xna(scale), Xna(spriteEffects), Depth(layer));
        }

        public override Vector2 GetFontSize(object font, string text)
        {
            if (!(font is SpriteFont spriteFont) || string.IsNullOrEmpty(text)) return Vector2.Zero;
            XnaVector2 size = spriteFont.MeasureString(text);
            return new Vector2(size.X, size.Y);
        }

        /// <summary>
        /// Anything but a Texture2D, such as the null given for an empty name, measures as zero.
        /// </summary>
        public override Vector2 GetTextureSize(object texture) => texture is Texture2D t ? new Vector2(t.Width, t.Height) : Vector2.Zero;

        public override object LoadFont(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!fonts.TryGetValue(name, out var font))
            {
                // A failed load caches null, so the font is tried and reported once, and DrawText
                // then draws nothing with it.
                try { font = game.Content.Load<SpriteFont>(name); }
                catch (Exception e) { Console.WriteLine($"Font '{name}' could not be loaded: {e.Message}"); }
                fonts[name] = font;
            }
            return font;
        }

        public override object LoadTexture(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!textures.TryGetValue(name, out var texture))
            {
                // Textures are read straight from PNG files under the content root, not through
                // Content.Load as fonts are.
                string file = Path.Combine(AppContext.BaseDirectory, game.Content.RootDirectory, name + ".png");
                if (File.Exists(file))
                {
                    using (var stream = File.OpenRead(file)) texture = Texture2D.FromStream(game.GraphicsDevice, stream);
                }
                else
                {
                    if (placeholder == null)
                    {
                        placeholder = new Texture2D(game.GraphicsDevice, 1, 1);
                        placeholder.SetData(new[] { XnaColor.White });
                    }
                    texture = placeholder;
                }
                textures[name] = texture;
            }
            return texture;
        }

        public override AbstractInput NewInput() => new MonoGameInput();
        public override Components.AudioListener NewAudioListener() => new Components.AudioListener();
        public override Components.AudioSource NewAudioSource() => new MonoGameAudioSource();

        // The text's coloured pass lies a little above 1, so depths are halved to stay inside
        // the 0 to 1 that SpriteBatch draws.
        private static float Depth(float depth) => Mathf.Clamp(depth / 2, 0, 1);
        /// <summary>
        /// For example, 90 degrees gives π/2; the engine's rotations come in degrees.
        /// </summary>
        private static float Radians(float degrees) => degrees * (float)Math.PI / 180;
        private static XnaVector2 Xna(Vector2 v) => new XnaVector2(v.X, v.Y);
        private static XnaColor Xna(Color c) => new XnaColor(c.r, c.g, c.b, c.a);
        /// <summary>
        /// Only the two flips carry across; any other value draws unflipped.
        /// </summary>
        private static Microsoft.Xna.Framework.Graphics.SpriteEffects Xna(SpriteRenderer.SpriteEffects effects) =>
            effects == SpriteRenderer.SpriteEffects.FlipHorizontally ? Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally
            : effects == SpriteRenderer.SpriteEffects.FlipVertically ? Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipVertically
            : Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
    }
}
