/*
 * Supplies input that never changes: the mouse stays at zero with no scroll, and every key and
 * mouse query reports false, so headless runs see no input.
 */
namespace VikingEngine
{
    class HeadlessInput : AbstractInput
    {
        public override Vector2 MousePosition => Vector2.Zero;

        public override int MouseScroll => 0;

        /// <summary>
        /// There is nothing to poll, so the per-frame update does nothing.
        /// </summary>
        public override void FrameUpdate()
        {

        }

        public override Keys[] GetPressedKeys()
        {
            // Returns null, not an empty array, so callers must check before iterating.
            return null;
        }

        public override bool Key(params Keys[] keys)
        {
            return false;
        }

        public override bool KeyAny()
        {
            return false;
        }

        public override bool KeyDown(params Keys[] keys)
        {
            return false;
        }

        public override bool KeyTurbo(params Keys[] keys)
        {
            return false;
        }

        public override bool KeyUp(params Keys[] keys)
        {
            return false;
        }

        public override bool Mouse(MouseKeys mouseKeys)
        {
            return false;
        }

        public override bool MouseAny()
        {
            return false;
        }

        public override bool MouseDown(MouseKeys mouseKeys)
        {
            return false;
        }

        public override bool MouseUp(MouseKeys mouseKeys)
        {
            return false;
        }
    }
}
