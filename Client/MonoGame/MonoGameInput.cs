/*
 * Reads MonoGame's keyboard and mouse once per FrameUpdate and keeps the previous frame's state,
 * so KeyDown and KeyUp can see a change. The other queries read the stored state, so their answers
 * change only when FrameUpdate runs. Engine keys map to MonoGame keys by enum name. For KeyTurbo,
 * held keys are timed in heldSince, and repeats fire on one clock that FrameUpdate advances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using XnaKeys = Microsoft.Xna.Framework.Input.Keys;

namespace VikingEngine.MonoGame
{
    /// <summary>
    /// MonoGame's keyboard and mouse, read once a frame. Keys map by name; the mouse is given in
    /// the pixels the engine draws at.
    /// </summary>
    class MonoGameInput : AbstractInput
    {
        /// <summary>
        /// In seconds: repeating starts after half a second held and fires at most once per 0.05 s.
        /// </summary>
        private const double TurboDelay = 0.5, TurboInterval = 0.05;

        private KeyboardState keyboard, lastKeyboard;
        private MouseState mouse, lastMouse;
        private readonly Dictionary<XnaKeys, double> heldSince = new Dictionary<XnaKeys, double>();
        private double lastTurbo;

        /// <summary>
        /// An engine key whose name has no MonoGame member makes Enum.Parse throw.
        /// </summary>
        private static XnaKeys Xna(Keys key) => Enum.Parse<XnaKeys>(key.ToString());

        public override Vector2 MousePosition
        {
            get
            {
                var game = VikingEngineGame.I;
                // Converts window pixels to viewport pixels. With a 960x540 window and a 1920x1080
                // render target the scale is 2, so a mouse at (480, 270) reads as (960, 540);
                // without a render target the scale is 1.
                Vector2 scale = game.Viewport.Size * new Vector2(1 / game.WindowSize.X, 1 / game.WindowSize.Y);
                return new Vector2(mouse.X, mouse.Y) * scale;
            }
        }

        /// <summary>
        /// The change in the wheel's running total between the last two FrameUpdates.
        /// </summary>
        public override int MouseScroll => mouse.ScrollWheelValue - lastMouse.ScrollWheelValue;

        public override void FrameUpdate()
        {
            lastKeyboard = keyboard;
            lastMouse = mouse;
            keyboard = Keyboard.GetState();
            mouse = Microsoft.Xna.Framework.Input.Mouse.GetState();

            double now = Engine.TotalSeconds;
            // The keys are copied first because released keys are removed inside the loop; a key
            // held across frames keeps its first time.
            foreach (var key in heldSince.Keys.ToArray()) if (!keyboard.IsKeyDown(key)) heldSince.Remove(key);
            foreach (var key in keyboard.GetPressedKeys()) if (!heldSince.ContainsKey(key)) heldSince[key] = now;
            // lastTurbo takes this frame's time at most once per TurboInterval. KeyTurbo fires for
            // held keys only when lastTurbo equals Engine.TotalSeconds, so that value must not
            // change between FrameUpdate and the query.
            if (now - lastTurbo >= TurboInterval) lastTurbo = now;
        }

        /// <summary>
        /// MonoGame keys with no engine key of the same name are left out.
        /// </summary>
        public override Keys[] GetPressedKeys() =>
            keyboard.GetPressedKeys().Select(k => Enum.TryParse(k.ToString(), out Keys key) ? (Keys?)key : null).Where(k => k != null).Select(k => k.Value).ToArray();

        public override bool Key(params Keys[] keys) => keys.Any(k => keyboard.IsKeyDown(Xna(k)));
        public override bool KeyAny() => keyboard.GetPressedKeyCount() > 0;
        public override bool KeyDown(params Keys[] keys) => keys.Any(k => keyboard.IsKeyDown(Xna(k)) && !lastKeyboard.IsKeyDown(Xna(k)));
        public override bool KeyUp(params Keys[] keys) => keys.Any(k => !keyboard.IsKeyDown(Xna(k)) && lastKeyboard.IsKeyDown(Xna(k)));

        /// <summary>
        /// Pressed this frame, or held past TurboDelay, then true every TurboInterval.
        /// </summary>
        public override bool KeyTurbo(params Keys[] keys) => keys.Any(k =>
            KeyDown(k) || (heldSince.TryGetValue(Xna(k), out double since) && Engine.TotalSeconds - since >= TurboDelay && lastTurbo == Engine.TotalSeconds));

        private static ButtonState Button(MouseState state, MouseKeys key) =>
            key == MouseKeys.LeftButton ? state.LeftButton : key == MouseKeys.RightButton ? state.RightButton : state.MiddleButton;

        public override bool Mouse(MouseKeys mouseKeys) => Button(mouse, mouseKeys) == ButtonState.Pressed;
        public override bool MouseAny() => Enum.GetValues<MouseKeys>().Any(Mouse);
        // A button is down, or up, for as long as it is held, or not; UIBase's clicks rely on it.
        public override bool MouseDown(MouseKeys mouseKeys) => Mouse(mouseKeys);
        public override bool MouseUp(MouseKeys mouseKeys) => !Mouse(mouseKeys);
    }
}
