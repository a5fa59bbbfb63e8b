namespace VikingEngine
{
    /// <summary>
    /// Keyboard and mouse as the game reads them. FrameUpdate is called at the start of every
    /// frame; KeyDown and KeyUp are true on the frame a key went down or up, while Mouse and
    /// MouseDown are true as long as a button is held (UIBase clicks on every such frame).
    /// </summary>
    public abstract class AbstractInput
    {
        public abstract Vector2 MousePosition { get; }
        public abstract int MouseScroll { get; }
        public abstract void FrameUpdate();
        public abstract Keys[] GetPressedKeys();
        public abstract bool Key(params Keys[] keys);
        public abstract bool KeyAny();
        public abstract bool KeyDown(params Keys[] keys);
        /// <summary>
        /// True on the frame a key went down and then repeatedly while it is held.
        /// </summary>
        public abstract bool KeyTurbo(params Keys[] keys);
        public abstract bool KeyUp(params Keys[] keys);
        public abstract bool Mouse(MouseKeys mouseKeys);
        public abstract bool MouseAny();
        public abstract bool MouseDown(MouseKeys mouseKeys);
        public abstract bool MouseUp(MouseKeys mouseKeys);
    }
}
