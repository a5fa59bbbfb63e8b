namespace VikingEngine
{
    /// <summary>
    /// What the engine needs from a platform: a loop, a screen, input, assets and sound. Run
    /// calls Initialized once, then Update every frame and, on a screen, DrawWorld then DrawUI;
    /// OnExiting when it stops.
    /// </summary>
    public abstract class EngineProvider
    {
        public abstract Rectangle Viewport { get; }

        public abstract void ClearScreen(Color color);
        /// <summary>
        /// size scales the font from its loaded size; a greater layerDepth lies on top.
        /// </summary>
        public abstract void DrawText(object font, string text, Vector2 position, Color color, float rotation, Vector2 origin, float size, SpriteRenderer.SpriteEffects effects, float layerDepth);
        /// <summary>
        /// Draws source (Empty for the whole texture) into destination, turned by rotation
        /// degrees around pivot, a fraction of the destination box (0,0 top-left, 1,1
        /// bottom-right).
        /// </summary>
        public abstract void DrawTexture(object texture, Rectangle destination, Rectangle source, Color color, float rotation, Vector2 pivot, SpriteRenderer.SpriteEffects spriteEffects, float layer);
        public abstract void Exit();
        public abstract Vector2 GetFontSize(object font, string text);
        public abstract AbstractInput NewInput();
        public abstract Vector2 GetTextureSize(object texture);
        public abstract object LoadFont(string name);
        public abstract object LoadTexture(string name);
        public abstract Components.AudioListener NewAudioListener();
        public abstract Components.AudioSource NewAudioSource();
        public abstract void Run();

        protected void Initialized() => Engine.I.Start();
        protected void Update(double seconds) => Engine.I.Update(seconds);
        protected void OnExiting() => Engine.I.Closing();
        protected void DrawWorld() => Engine.I.Game.GetActiveScene()?.DrawWorld(this);
        protected void DrawUI() => Engine.I.Game.GetActiveScene()?.DrawUI(this);
    }
}
