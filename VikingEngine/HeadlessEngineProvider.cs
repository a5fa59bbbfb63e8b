/*
 * Runs the engine without a window: drawing calls do nothing, fonts and textures are placeholder
 * objects, and input and audio come from headless types. Run calls Initialized, then loops,
 * calling Update once the tick interval has passed, until Exit clears the running flag. It then
 * calls OnExiting and ends the process.
 */
using System;

namespace VikingEngine
{
    public class HeadlessEngineProvider : EngineProvider
    {

        private int tickrate;
        /// <summary>
        /// A tickrate of 20 gives 0.05 seconds; 0 gives positive infinity, so Update never runs.
        /// </summary>
        private double MinDeltaTime => 1.0 / tickrate;

        public override Rectangle Viewport => Rectangle.Empty;
        
        bool running = false;

        public HeadlessEngineProvider(int tickrate) {
            this.tickrate = tickrate; 
        }

        public override void ClearScreen(Color color)
        {

        }

        public override void DrawText(object font, string text, Vector2 position, Color color, float rotation, Vector2 origin, float size, SpriteRenderer.SpriteEffects effects, float layerDepth)
        {
        }

        public override void DrawTexture(object texture, Rectangle destination, Rectangle source, Color color, float rotation, Vector2 pivot, SpriteRenderer.SpriteEffects spriteEffects, float layer)
        {
        }

        public override void Exit()
        {
            running = false;
        }

        /// <summary>
        /// Reports a size of one for any font and text, as GetTextureSize does for any texture.
        /// </summary>
        public override Vector2 GetFontSize(object font, string text)
        {
            return Vector2.One;
        }

        public override AbstractInput NewInput()
        {
            return new HeadlessInput();
        }

        public override Vector2 GetTextureSize(object texture)
        {
            return Vector2.One;
        }

        public override object LoadFont(string name)
        {
            return new object();
        }

        public override object LoadTexture(string name)
        {
            return new object();
        }
        public override Components.AudioListener NewAudioListener()
        {
            return new Components.Headless.HeadlessAudioListener();
        }

        public override Components.AudioSource NewAudioSource()
        {
            return new Components.Headless.HeadlessAudioSource();
        }

        public override void Run()
        {
            this.Initialized();
            DateTime lastUpdate = DateTime.Now;
            running = true;
            while(running)
            {
                DateTime now = DateTime.Now;
                TimeSpan delta = now - lastUpdate;

                // The loop never sleeps and keeps rechecking the clock; Update gets the real
                // elapsed seconds, which can exceed MinDeltaTime.
                if(delta.TotalSeconds >= MinDeltaTime)
                {
                    Update(delta.TotalSeconds);
                    lastUpdate = now;
                }
            }
            OnExiting();
            // Terminates the whole process with code 0, so Run never returns to its caller.
            Environment.Exit(0);
        }
    }
}
