/*
 * Component for an enemy shot. The server counts down its lifetime and destroys it when it runs
 * out. Each client listens for collisions, and when the target is its own local player it reports
 * the hit through PlayerStats.LocalHit, whose server side reads Damage and ShooterGuid from here.
 * Lifetime, damage and shooter id are serialized, so instances created from the network start with
 * the same values.
 */
using GameShared.Components;
using GameShared.JsonContentLoader;
using Newtonsoft.Json.Linq;
using System;
using VikingEngine;
using VikingEngine.Network.Components;

namespace GameShared.Components.Enemy
{
    public class EnemyProjectile : NetworkComponent
    {
        private float lifetime;
        public int Damage { get; private set; }
        public Guid ShooterGuid{ get; private set; }

        public EnemyProjectile(float lifetime, int damage, Guid shooterGuid)
        {
            this.lifetime = lifetime;
            Damage = damage;
            ShooterGuid = shooterGuid;
        }

        bool hasHit = false;

        protected override void RemoteStart()
        {
            // The shoot sound plays only when the projectile spawns within 50 units of the active
            // camera.
            if (Vector2.Distance(GameObject.Transform.Position, Camera.ActiveCamera.GameObject.Transform.Position) < 50)
                SoundPlayer.Play("sound/shoot");

            GameObject.GetComponent<Collider>().OnCollision += ProjectileHit_Remote;

            base.RemoteStart();
        }

        protected override void ServerStart()
        {
            base.ServerStart();
        }

        private void ProjectileHit_Remote(Collision obj)
        {
            if (hasHit) return;

            var stats = obj.hitCollider.GameObject.GetComponent<PlayerStats>();
            // Only the client that controls the hit player reports, so each hit is sent by one
            // client and not by every client that sees it.
            if (stats != null && (stats.Context == ConnectionContext.Local))
            {
                // Set before reporting, so collisions on later frames send nothing more.
                hasHit = true;
                stats.LocalHit(this);
            }
        }

        protected override void ServerUpdate()
        {
            // This remaining time is what Serialize writes, so a copy made later starts with only
            // the time that is left.
            lifetime -= Engine.DeltaTime;
            if (lifetime <= 0)
            {
                (Manager as VikingEngine.Network.Manager.NetworkManagerServer).Destroy(GameObject);
            }

            base.ServerUpdate();
        }

        protected override void DeserializeConstructor(JObject json)
        {
            var (success, lifetime, damage, shooter) = JsonHelper.Json.Unmake<float, int, Guid>(json,
                "lifetime",
                "damage",
                "shooter"
            );
            if (success)
            {
                this.lifetime = lifetime;
                Damage = damage;
                ShooterGuid = shooter;
            }
        }

        protected override JObject Serialize()
        {
            return JsonHelper.Json.Make(
                "lifetime", lifetime,
                "damage", Damage,
                "shooter", ShooterGuid
            );
        }
    }
}
