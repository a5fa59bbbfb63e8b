/*
 * Builds the networked object for a projectile fired by an enemy: a small non-solid circle that
 * moves at a fixed velocity and carries its damage and shooter id. Transform, sprite, collider and
 * physics are each mirrored to clients through a syncer. Each syncer wraps the component it
 * mirrors, so that component is created first and passed in.
 */
using System;
using GameShared.Components.Enemy;
using VikingEngine;
using VikingEngine.Network.Components;

namespace GameShared.Builders
{
    class EnemyProjectileBuilder : GameObjectBuilder
    {
        private Vector2 pos;
        private Vector2 velocity;
        private Color color;
        private float lifetime;
        private int damage;
        private Guid shooterGuid;

        public EnemyProjectileBuilder(Vector2 pos, Vector2 velocity, Color color, float lifetime, int damage, Guid shooterGuid)
        {
            this.pos = pos;
            this.velocity = velocity;
            this.color = color;
            this.lifetime = lifetime;
            this.damage = damage;
            this.shooterGuid = shooterGuid;
        }

        public override GameObject Build()
        {
            var obj = new GameObject();
            obj.AddTag("enemy_projectile");
            obj.AddTag("auto_sync");

            obj.Transform.Position = pos;
            // 3/16 gives 0.1875 world units per side, smaller than the 5/16 used for player shots.
            const float size = 3f/16;
            obj.Transform.Size = Vector2.One * size;
            obj.AddComponent(new TransformSyncer());

            var spriteRenderer = obj.AddComponent(new SpriteRenderer()
            {
                Sprite = "sprites/circle3",
                Layer = .9f,
                Color = color
            });
            obj.AddComponent(new SpriteRendererSyncer(spriteRenderer));

            obj.AddComponent(new RectColliderSyncer(obj.AddComponent(new RectCollider()
            {
                isSolid = false
            })));
            obj.AddComponent(new PhysicsSyncer(obj.AddComponent(new Physics())));
            obj.GetComponent<Physics>().AddTagMask("player");
            obj.GetComponent<Physics>().SetVelocity(velocity);
            // Added after the collider exists, since EnemyProjectile subscribes to this object's
            // Collider when it starts on a client.
            obj.AddComponent(new EnemyProjectile(lifetime, damage, shooterGuid));            

            return obj;
        }
    }
}
