using System.Collections.Generic;
using System.Linq;

namespace VikingEngine
{
    /// <summary>
    /// Moves its object by Velocity each frame. A solid collider stops at the last free position
    /// before another solid collider, found by binary search; every overlap raises OnCollision on
    /// both colliders.
    /// </summary>
    public class Physics : Component
    {
        public static int PositionBinarySearchCycles = 8;
        public static Vector2 Gravity = Vector2.Down * 9.81f;

        public bool gravityEnabled = false;
        /// <summary>
        /// Above 0, a solid hit sends the object back with its velocity scaled by this; at 0 it
        /// keeps pushing against what stopped it.
        /// </summary>
        public float bounciness = 0;

        public Vector2 Velocity { get; private set; } = Vector2.Zero;
        private readonly List<string> tagMask = new List<string>();
        /// <summary>
        /// When not empty, only colliders on objects holding one of these tags are met.
        /// </summary>
        public string[] TagMask => tagMask.ToArray();

        public void SetVelocity(Vector2 velocity) => Velocity = velocity;
        public void AddTagMask(string tag) => tagMask.Add(tag);
        public void ClearTagMask() => tagMask.Clear();

        public override void Update()
        {
            if (gravityEnabled) Velocity += Gravity * Engine.DeltaTime;

            var transform = GameObject.Transform;
            Vector2 start = transform.Position;
            Vector2 delta = Velocity * Engine.DeltaTime;
            var collider = GameObject.GetComponent<Collider>();
            if (collider == null || !collider.Enabled || GameObject.Scene == null)
            {
                transform.Position = start + delta;
                return;
            }

            Vector2 reach = delta + transform.Size * 2;
            var others = GameObject.Scene.CollidersNear(start + delta / 2, new Vector2(System.Math.Abs(reach.X), System.Math.Abs(reach.Y)))
                .Where(c => c.GameObject != GameObject && (tagMask.Count == 0 || c.GameObject.HasTag(tagMask.ToArray())))
                .ToArray();
            // A solid collider the object already overlaps does not block it, so objects that
            // start inside each other (two players at the spawn point) can move apart.
            var blockers = collider.isSolid ? others.Where(c => c.isSolid && !collider.Overlaps(c, start)).ToArray() : new Collider[0];

            Vector2 end = start + delta;
            var hits = blockers.Where(b => collider.Overlaps(b, end)).ToList();
            if (hits.Count > 0)
            {
                float free = 0, blocked = 1;
                for (int i = 0; i < PositionBinarySearchCycles; i++)
                {
                    float middle = (free + blocked) / 2;
                    if (blockers.Any(b => collider.Overlaps(b, start + delta * middle))) blocked = middle;
                    else free = middle;
                }
                end = start + delta * free;
                if (bounciness > 0) Velocity = Velocity * -bounciness;
            }
            transform.Position = end;

            hits.AddRange(others.Where(o => !hits.Contains(o) && collider.Overlaps(o, end)));
            foreach (var other in hits)
            {
                collider.RaiseCollision(other);
                other.RaiseCollision(collider);
            }
        }
    }
}
