using System;

namespace VikingEngine
{
    /// <summary>
    /// What a coroutine yields to be resumed later; see Component.StartCoroutine.
    /// </summary>
    public abstract class Wait
    {
        internal abstract bool Over();
    }

    /// <summary>
    /// Resumes once the given number of seconds of game time have passed.
    /// </summary>
    public class WaitSeconds : Wait
    {
        private readonly float end;
        public WaitSeconds(float seconds) { end = Engine.TotalSeconds + seconds; }
        internal override bool Over() => Engine.TotalSeconds >= end;
    }

    /// <summary>
    /// Resumes on the first frame the condition holds, checked once a frame.
    /// </summary>
    public class WaitUntil : Wait
    {
        private readonly Func<bool> condition;
        public WaitUntil(Func<bool> condition) { this.condition = condition; }
        internal override bool Over() => condition();
    }

    /// <summary>
    /// Resumes on the next frame.
    /// </summary>
    public class WaitOneFrame : Wait
    {
        internal override bool Over() => true;
    }
}
