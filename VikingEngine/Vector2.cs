using System;

namespace VikingEngine
{
    /// <summary>
    /// A point or direction in the plane. Y grows downward, so Up is (0,-1).
    /// </summary>
    public struct Vector2 : IEquatable<Vector2>
    {
        public float X { get; }
        public float Y { get; }

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero => new Vector2(0, 0);
        public static Vector2 One => new Vector2(1, 1);
        public static Vector2 Up => new Vector2(0, -1);
        public static Vector2 Down => new Vector2(0, 1);
        public static Vector2 Left => new Vector2(-1, 0);
        public static Vector2 Right => new Vector2(1, 0);

        public float MagnitudeSqr => X * X + Y * Y;

        /// <summary>
        /// The same direction with length 1; Zero stays Zero.
        /// </summary>
        public Vector2 Normalized
        {
            get
            {
                float length = (float)Math.Sqrt(MagnitudeSqr);
                return length == 0 ? Zero : this / length;
            }
        }

        /// <summary>
        /// Turns the vector by the given degrees; with Y downward a positive angle turns clockwise
        /// on screen.
        /// </summary>
        public Vector2 Rotate(float degrees)
        {
            double radians = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            return new Vector2(X * cos - Y * sin, X * sin + Y * cos);
        }

        /// <summary>
        /// Moves toward target by at most maxDelta, never past it.
        /// </summary>
        public Vector2 MoveTowards(Vector2 target, float maxDelta)
        {
            Vector2 difference = target - this;
            float distance = (float)Math.Sqrt(difference.MagnitudeSqr);
            if (distance <= maxDelta || distance == 0) return target;
            return this + difference / distance * maxDelta;
        }

        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt(DistanceSqr(a, b));
        public static float DistanceSqr(Vector2 a, Vector2 b) => (a - b).MagnitudeSqr;

        /// <summary>
        /// The point a fraction t of the way from a to b; t is kept within 0 and 1.
        /// </summary>
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.X, -a.Y);
        /// <summary>
        /// Component-wise product, used to scale a size by an anchor fraction.
        /// </summary>
        public static Vector2 operator *(Vector2 a, Vector2 b) => new Vector2(a.X * b.X, a.Y * b.Y);
        public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.X * f, a.Y * f);
        public static Vector2 operator *(float f, Vector2 a) => a * f;
        public static Vector2 operator /(Vector2 a, float f) => new Vector2(a.X / f, a.Y / f);
        public static bool operator ==(Vector2 a, Vector2 b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

        public bool Equals(Vector2 other) => this == other;
        public override bool Equals(object obj) => obj is Vector2 other && this == other;
        public override int GetHashCode() => HashCode.Combine(X, Y);
        public override string ToString() => $"({X}, {Y})";
    }
}
