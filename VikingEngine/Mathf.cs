using System;
using System.Linq;

namespace VikingEngine
{
    /// <summary>
    /// Float versions of the System.Math functions the game uses.
    /// </summary>
    public static class Mathf
    {
        public static float Max(params float[] values) => values.Max();
        public static float Min(params float[] values) => values.Min();
        public static float Ceiling(float f) => (float)Math.Ceiling(f);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Round(float f) => (float)Math.Round(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Log(float value, float newBase) => (float)Math.Log(value, newBase);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        /// <summary>
        /// Steps from current toward target by at most maxDelta, never past it.
        /// </summary>
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta) return target;
            return current + Math.Sign(target - current) * maxDelta;
        }
    }
}
