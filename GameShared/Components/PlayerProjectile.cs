/*
 * Component for a player's shot. On the shooter's own client it plays the shoot sound. On the
 * first collision with an object that has EnemyBehavior, it asks the server to apply the hit. The
 * server checks the claim, damages the enemy in the shooter's name and destroys the projectile.
 * The server also counts down the lifetime and destroys the shot when it runs out. Lifetime,
 * damage and owner name are serialized under the keys read back in DeserializeConstructor.
 */
using GameShared.JsonContentLoader;
using Newtonsoft.Json.Linq;
using System;
using VikingEngine;
using VikingEngine.Network.Components;

namespace GameShared.Components
{
    class PlayerProjectile : NetworkComponent
    {
        private float lifetime;
        private int damage;
        private string ownerName = "";


        public PlayerProjectile(float lifetime, int damage, string ownerName)
        {
            this.lifetime = lifetime;
            this.damage = damage;
            this.ownerName = ownerName;
        }

        bool hasHit = false;

        protected override void LocalStart()
        {
            SoundPlayer.Play("sound/shoot");

            GameObject.GetComponent<Collider>().OnCollision += PlayerProjectile_OnCollision_Local;

            base.LocalStart();
        }

        protected override void ServerStart()
        {
            // The handler for the "ServerHit" message, which the local collision handler sends, is
            // registered only in the server start.
            Subscribe("ServerHit", ServerHit);

            base.ServerStart();
        }

        private void PlayerProjectile_OnCollision_Local(Collision obj)
        {
            if (hasHit) return;

            var enemy = obj.hitCollider.GameObject.GetComponent<EnemyBehavior>();
            if (enemy != null)
            {
                // Set before the message is sent, so later collisions with the same enemy or
                // others send nothing.
                hasHit = true;

                Invoke("ServerHit", JsonHelper.Json.Make(
                    "id", enemy.GameObject.ID
                ));
            }
        }

        private void ServerHit(JObject json, float lag)
        {
            var (success, enemyGuid) = JsonHelper.Json.Unmake<Guid>(json,
                "id"
            );
            if (!success) return;

            // The enemy must still exist and lie within 10 units of the projectile as the server
            // sees it; squared distances are compared, so the check is against 100.
            float tolerance = 10f;
            var enemy = GameObject.Scene?.FindObjectById(enemyGuid)?.GetComponent<EnemyBehavior>();
            if (enemy != null && Vector2.DistanceSqr(enemy.GameObject.Transform.Position, GameObject.Transform.Position) < tolerance * tolerance)
            {
                enemy.TakeDamage(damage, ownerName);
                (Manager as VikingEngine.Network.Manager.NetworkManagerServer).Destroy(GameObject);
            }
        }

        protected override void ServerUpdate()
        {
            lifetime -= Engine.DeltaTime;
            if (lifetime <= 0)
            {
                (Manager as VikingEngine.Network.Manager.NetworkManagerServer).Destroy(GameObject);
            }

            base.ServerUpdate();
        }

        protected override void DeserializeConstructor(JObject json)
        {
            var (success, lifetime, damage, ownerName) = JsonHelper.Json.Unmake<float, int, string>(json,
                "lifetime",
                "damage",
                "ownerName"
            );
            if (success)
            {
                this.lifetime = lifetime;
                this.damage = damage;
                this.ownerName = ownerName;
            }
        }


        protected override JObject Serialize()
        {
            return JsonHelper.Json.Make(
                "lifetime", lifetime,
                "damage", damage,
                "ownerName", ownerName
            );
        }
    }
}
