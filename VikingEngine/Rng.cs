/*
 * Wraps one shared Random for ints, floats, directions and array picks; SetSeed replaces it,
 * making later values repeatable or unseeded again.
 */
using System;

namespace VikingEngine
{
    public static class Rng
    {
        static Random random = new Random();
        public static int NextInt(int min, int max)
        {
            // max is exclusive: NextInt(0, 3) yields 0, 1 or 2.
            return random.Next(min, max);
        }

        public static float NextFloat(float min, float max)
        {
            return min + (float) random.NextDouble() * (max - min);
        }

        public static Vector2 OnUnitCircle => Vector2.Right.Rotate(NextFloat(0, 360));

        public static Vector2 InsideUnitCircle => OnUnitCircle * NextFloat(float.Epsilon, 1);

        /// <summary>
        /// For an empty array NextInt(0, 0) returns 0, so the indexing throws.
        /// </summary>
        public static T RandomElement<T>(T[] arr) => arr[NextInt(0, arr.Length)];
        public static void SetSeed(int seed)
        {
            random = new Random(seed);
        }

        public static void SetSeed()
        {
            random = new Random();
        }
    }
}
