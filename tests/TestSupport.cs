using System;
using System.Collections.Generic;
using System.Linq;
using VikingEngine;
using VikingEngine.Components;
using Xunit;

// The engine is one static loop, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Keys and mouse set by the test; KeyDown is true for keys pressed this frame.
    /// </summary>
    class TestInput : AbstractInput
    {
        /// <summary>
        /// Held keys stay down until the test removes them; Pressed is emptied by TestProvider.Tick
        /// after every update.
        /// </summary>
        public HashSet<Keys> Held = new HashSet<Keys>(), Pressed = new HashSet<Keys>();
        public Vector2 Mouse_ = Vector2.Zero;
        public bool LeftDown;
        public override Vector2 MousePosition => Mouse_;
        public override int MouseScroll => 0;
        public override void FrameUpdate() { }
        /// <summary>
        /// Returns the held keys, not the ones pressed this frame.
        /// </summary>
        public override Keys[] GetPressedKeys() => Held.ToArray();
        public override bool Key(params Keys[] keys) => keys.Any(Held.Contains);
        public override bool KeyAny() => Held.Count > 0 || Pressed.Count > 0;
        public override bool KeyDown(params Keys[] keys) => keys.Any(Pressed.Contains);
        /// <summary>
        /// Repeats are not modelled: it answers exactly like KeyDown, and KeyUp is never true.
        /// </summary>
        public override bool KeyTurbo(params Keys[] keys) => KeyDown(keys);
        public override bool KeyUp(params Keys[] keys) => false;
        /// <summary>
        /// Only the left button is modelled, so MouseUp is true whenever it is not held, whether or
        /// not it was released this frame.
        /// </summary>
        public override bool Mouse(MouseKeys k) => k == MouseKeys.LeftButton && LeftDown;
        public override bool MouseAny() => LeftDown;
        public override bool MouseDown(MouseKeys k) => Mouse(k);
        public override bool MouseUp(MouseKeys k) => !Mouse(k);
    }

    /// <summary>
    /// A 1920x1080 screen that records what is drawn; text is 10 by 20 units a character.
    /// </summary>
    class TestProvider : EngineProvider
    {
        public readonly TestInput input = new TestInput();
        /// <summary>
        /// Texture objects are the loaded names themselves (see LoadTexture), so tests compare them
        /// with strings; entries keep draw order.
        /// </summary>
        public readonly List<(object texture, Rectangle destination, Color color, float layer)> Textures = new List<(object, Rectangle, Color, float)>();
        public readonly List<(string text, Vector2 position, Color color, float layer)> Texts = new List<(string, Vector2, Color, float)>();
        /// <summary>
        /// Stays null until the first clear.
        /// </summary>
        public Color? Cleared;
        public bool Exited;

        public override Rectangle Viewport => new Rectangle(0, 0, 1920, 1080);
        public override void ClearScreen(Color color) => Cleared = color;
        public override void DrawText(object font, string text, Vector2 position, Color color, float rotation, Vector2 origin, float size, SpriteRenderer.SpriteEffects effects, float layerDepth) => Texts.Add((text, position, color, layerDepth));
        public override void DrawTexture(object texture, Rectangle destination, Rectangle source, Color color, float rotation, Vector2 pivot, SpriteRenderer.SpriteEffects spriteEffects, float layer) => Textures.Add((texture, destination, color, layer));
        /// <summary>
        /// The flag is set before OnExiting runs, so handlers already see Exited as true.
        /// </summary>
        public override void Exit() { Exited = true; OnExiting(); }
        public override Vector2 GetFontSize(object font, string text)
        {
            if (font == null) return Vector2.Zero;
            var lines = text.Split('\n');
            // For example "ab\ncde" measures 30 by 40: the longest line has 3 characters and there
            // are 2 lines.
            return new Vector2(lines.Max(l => l.Length) * 10, lines.Length * 20);
        }
        public override AbstractInput NewInput() => input;
        /// <summary>
        /// Every texture is one by one, so a drawn size comes from the caller rather than from the
        /// image.
        /// </summary>
        public override Vector2 GetTextureSize(object texture) => Vector2.One;
        public override object LoadFont(string name) => name;
        /// <summary>
        /// An empty name yields null; any other name serves as its own texture object.
        /// </summary>
        public override object LoadTexture(string name) => name == "" ? null : name;
        public override AudioListener NewAudioListener() => new AudioListener();
        public override AudioSource NewAudioSource() => new VikingEngine.Components.Headless.HeadlessAudioSource();
        private bool runOnStart = true;
        public override void Run() { if (runOnStart) Initialized(); }

        /// <summary>
        /// Each frame is one Update of the given seconds, 1/60 by default; zero or negative frames
        /// do nothing.
        /// </summary>
        public void Tick(int frames = 1, double seconds = 1 / 60.0)
        {
            for (int i = 0; i < frames; i++)
            {
                Update(seconds);
                // Clearing after every update keeps a key in Pressed for a single update only.
                input.Pressed.Clear();
            }
        }

        public void Frame()
        {
            // Records from earlier frames are dropped, so assertions see only this frame.
            Textures.Clear();
            Texts.Clear();
            DrawWorld();
            // UI draws come after the world's, so their entries follow the world ones in Textures
            // and Texts.
            DrawUI();
        }

        /// <summary>
        /// Sets this provider on the engine, makes the game and starts it (its OnStart runs
        /// unless runOnStart is false: the client's opens a window).
        /// </summary>
        public static TestProvider Start(Func<VikingGame> makeGame, bool runOnStart = true)
        {
            var provider = new TestProvider { runOnStart = runOnStart };
            // The provider is set first, so the game made on the next line already runs against
            // it.
            Engine.SetEngineProvider(provider);
            Engine.LetTheFunBegin(makeGame());
            return provider;
        }

        /// <summary>
        /// Ticks until the condition holds, sleeping between frames for network replies.
        /// </summary>
        public bool TickUntil(Func<bool> condition, double timeoutSeconds = 5, Action everyFrame = null)
        {
            // The timeout uses wall-clock time, so the 5 second default bounds real waiting
            // however many ticks it takes.
            var end = DateTime.Now.AddSeconds(timeoutSeconds);
            while (DateTime.Now < end)
            {
                Tick();
                everyFrame?.Invoke();
                // The condition is checked after each tick and after everyFrame, never before the
                // first tick; false means the time ran out.
                if (condition()) return true;
                System.Threading.Thread.Sleep(5);
            }
            return false;
        }
    }


    /// <summary>
    /// A scene of its own as the active one.
    /// </summary>
    class TestGame : VikingGame
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so SetActiveScene receives this
        /// scene; it is the one World fetches through GetActiveScene.
        /// </summary>
        public readonly Scene Scene = new Scene("world");
        public TestGame() { SetActiveScene(Scene); }
    }
}
