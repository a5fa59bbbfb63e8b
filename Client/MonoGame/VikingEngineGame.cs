using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XnaColor = Microsoft.Xna.Framework.Color;

namespace VikingEngine.MonoGame
{
    /// <summary>
    /// The client's window: a MonoGame game that runs the engine's frame in Update and draws the
    /// active scene in Draw, through EngineProvider.
    /// </summary>
    public class VikingEngineGame : Game
    {
        public static VikingEngineGame I { get; private set; }

        private static MonoGameEngineProvider provider;
        /// <summary>
        /// Makes the window on first use, so that fonts and textures can be loaded while the game
        /// is being built, before Run.
        /// </summary>
        public static EngineProvider EngineProvider => provider ??= new MonoGameEngineProvider(new VikingEngineGame());

        /// <summary>
        /// When set, frames are drawn at RenderTargetSize and scaled to the window.
        /// </summary>
        public static bool useRenderTarget = false;
        public static Vector2 RenderTargetSize = new Vector2(1920, 1080);

        public GameWindow GameWindow => Window;

        internal readonly GraphicsDeviceManager graphics;
        internal SpriteBatch spriteBatch;
        private RenderTarget2D renderTarget;

        private VikingEngineGame()
        {
            I = this;
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
            // The engine moves things by the real time a frame took.
            IsFixedTimeStep = false;
            // The device is made now rather than in Run, so content loads as the game is built.
            graphics.ApplyChanges();
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Exiting += (sender, args) => provider.Exiting();
        }

        public static void SetWindowSize(int width, int height)
        {
            I.graphics.PreferredBackBufferWidth = width;
            I.graphics.PreferredBackBufferHeight = height;
            I.graphics.ApplyChanges();
        }

        public static void AllowUserResize(bool allow) => I.Window.AllowUserResizing = allow;

        /// <summary>
        /// The size the engine draws at: the render target's, or else the window's.
        /// </summary>
        internal Rectangle Viewport => useRenderTarget
            ? new Rectangle(0, 0, RenderTargetSize.X, RenderTargetSize.Y)
            : new Rectangle(0, 0, GraphicsDevice.PresentationParameters.BackBufferWidth, GraphicsDevice.PresentationParameters.BackBufferHeight);

        protected override void Initialize()
        {
            base.Initialize();
            provider.Start();
        }

        protected override void Update(GameTime gameTime)
        {
            provider.Tick(gameTime.ElapsedGameTime.TotalSeconds);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            if (useRenderTarget)
            {
                if (renderTarget == null || renderTarget.Width != (int)RenderTargetSize.X || renderTarget.Height != (int)RenderTargetSize.Y)
                {
                    renderTarget?.Dispose();
                    renderTarget = new RenderTarget2D(GraphicsDevice, (int)RenderTargetSize.X, (int)RenderTargetSize.Y);
                }
                GraphicsDevice.SetRenderTarget(renderTarget);
            }

            provider.Draw(spriteBatch);

            if (useRenderTarget)
            {
                GraphicsDevice.SetRenderTarget(null);
                GraphicsDevice.Clear(XnaColor.Black);
                spriteBatch.Begin(samplerState: SamplerState.LinearClamp);
                spriteBatch.Draw(renderTarget, GraphicsDevice.Viewport.Bounds, XnaColor.White);
                spriteBatch.End();
            }
            base.Draw(gameTime);
        }

        internal Vector2 WindowSize => new Vector2(GraphicsDevice.PresentationParameters.BackBufferWidth, GraphicsDevice.PresentationParameters.BackBufferHeight);
    }
}
