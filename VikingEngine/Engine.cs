using System;
using System.Collections.Concurrent;
using System.Threading;

namespace VikingEngine
{
    /// <summary>
    /// Runs a VikingGame through an EngineProvider: the provider owns the loop and the screen, the
    /// engine owns the frame.
    /// </summary>
    public class Engine
    {
        public static Engine I { get; private set; }
        public static EngineProvider Provider { get; private set; }
        public static AbstractInput Input { get; private set; }
        public static float DeltaTime { get; private set; }
        public static float TotalSeconds { get; private set; }
        public static Rectangle Viewport => Provider.Viewport;

        public VikingGame Game { get; private set; }

        private readonly ConcurrentQueue<Action> dispatched = new ConcurrentQueue<Action>();

        /// <summary>
        /// Must come before the game is made, since games load textures and sounds as they are
        /// built.
        /// </summary>
        public static void SetEngineProvider(EngineProvider provider)
        {
            Provider = provider;
            Input = provider.NewInput();
            TotalSeconds = 0;
            I = new Engine();
        }

        /// <summary>
        /// Hands the game to the provider's loop; returns when the provider's Run does.
        /// </summary>
        public static void LetTheFunBegin(VikingGame game)
        {
            I.Game = game;
            Provider.Run();
        }

        public static void ExitGame() => Provider.Exit();

        /// <summary>
        /// An unstarted background thread; an exception in it is printed instead of ending the
        /// process.
        /// </summary>
        public static Thread NewSafeThread(Action action)
        {
            return new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { Console.WriteLine(e); }
            }) { IsBackground = true };
        }

        /// <summary>
        /// Runs the action on the game loop at the start of the next frame; safe from any thread.
        /// </summary>
        public void Dispatch(Action action) => dispatched.Enqueue(action);

        internal void Start() => Game.OnStart();

        internal void Update(double seconds)
        {
            DeltaTime = (float)seconds;
            TotalSeconds += DeltaTime;
            Input.FrameUpdate();
            while (dispatched.TryDequeue(out var action)) action();
            Game.GetActiveScene()?.Update();
        }

        internal void Closing() => Game?.OnClosing();
    }
}
