using System;

namespace VikingEngine
{
    /// <summary>
    /// The shape an object occupies for Physics. A solid collider blocks other solid colliders;
    /// a non-solid one only reports overlaps through OnCollision.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool isSolid = true;
        public event Action<Collision> OnCollision;

        internal void RaiseCollision(Collider other) => OnCollision?.Invoke(new Collision(other));

        /// <summary>
        /// Whether this collider, with its object moved to position, overlaps other. Touching edges
        /// do not overlap, so tiles side by side leave a one-tile gap open.
        /// </summary>
        internal bool Overlaps(Collider other, Vector2 position)
        {
            if (this is CircleCollider && other is CircleCollider)
            {
                float radii = Radius(this) + Radius(other);
                return Vector2.DistanceSqr(position, other.GameObject.Transform.Position) < radii * radii;
            }
            if (this is CircleCollider) return CircleOverlapsBox(position, Radius(this), other.GameObject.Transform.Position, other.GameObject.Transform.Size);
            if (other is CircleCollider) return CircleOverlapsBox(other.GameObject.Transform.Position, Radius(other), position, GameObject.Transform.Size);

            Vector2 distance = position - other.GameObject.Transform.Position;
            Vector2 reach = (GameObject.Transform.Size + other.GameObject.Transform.Size) / 2;
            return Math.Abs(distance.X) < reach.X && Math.Abs(distance.Y) < reach.Y;
        }

        private static float Radius(Collider collider) => collider.GameObject.Transform.Size.X / 2;

        private static bool CircleOverlapsBox(Vector2 center, float radius, Vector2 boxCenter, Vector2 boxSize)
        {
            Vector2 half = boxSize / 2;
            var closest = new Vector2(
                Mathf.Clamp(center.X, boxCenter.X - half.X, boxCenter.X + half.X),
                Mathf.Clamp(center.Y, boxCenter.Y - half.Y, boxCenter.Y + half.Y));
            return Vector2.DistanceSqr(center, closest) < radius * radius;
        }
    }

    /// <summary>
    /// The Transform's box: Position is its centre and Size its extent.
    /// </summary>
    public class RectCollider : Collider { }

    /// <summary>
    /// A circle around the Transform's Position, with diameter Size.X.
    /// </summary>
    public class CircleCollider : Collider { }

    public class Collision
    {
        public readonly Collider hitCollider;

        public Collision(Collider hitCollider)
        {
            this.hitCollider = hitCollider;
        }
    }
}
