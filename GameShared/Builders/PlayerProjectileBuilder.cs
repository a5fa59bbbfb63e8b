/*
 * Builds the networked object for a player's shot. It follows the enemy projectile builder but
 * uses a larger circle, an "enemy" physics mask and the shooter's name instead of a Guid.
 * Transform, sprite, collider and physics each get a syncer that wraps the component just added.
 * The PlayerProjectile component, which carries lifetime and damage, comes last.
 */
using GameShared.Components;
using VikingEngine;
using VikingEngine.Network.Components;

namespace GameShared.Builders
{
    class PlayerProjectileBuilder : GameObjectBuilder
    {
        private Vector2 pos;
        private Vector2 velocity;
        private Color color;
        private float lifetime;
        private int damage;
        private string shooterName;

        public PlayerProjectileBuilder(Vector2 pos, Vector2 velocity, Color color, float lifetime, int damage, string shooterName)
        {
            this.pos = pos;
            this.velocity = velocity;
            this.color = color;
            this.lifetime = lifetime;
            this.damage = damage;
            this.shooterName = shooterName;
        }

        public override GameObject Build()
        {
            var obj = new GameObject();
            obj.AddTag("projectile");
            obj.AddTag("auto_sync");

            obj.Transform.Position = pos;
            // 5/16 is 0.3125 world units per side.
            const float size = 5/16f;
            obj.Transform.Size = Vector2.One * size;
            obj.AddComponent(new TransformSyncer());

            var spriteRenderer = obj.AddComponent(new SpriteRenderer()
            {
                Sprite = "sprites/circle5",
                Layer = .9f,
                Color = color
            });
            obj.AddComponent(new SpriteRendererSyncer(spriteRenderer));

            obj.AddComponent(new RectColliderSyncer(obj.AddComponent(new RectCollider()
            {
                isSolid = false
            })));
            obj.AddComponent(new PhysicsSyncer(obj.AddComponent(new Physics())));
            // The mask is "enemy" here, where the enemy projectile builder sets "player".
            obj.GetComponent<Physics>().AddTagMask("enemy");
            obj.GetComponent<Physics>().SetVelocity(velocity);
            // Comes after the collider because PlayerProjectile hooks that collider when it starts
            // on the local client.
            obj.AddComponent(new PlayerProjectile(lifetime, damage, shooterName));

            return obj;
        }
    }
}
