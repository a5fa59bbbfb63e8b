/*
 * Handles player firing, with a cooldown kept on both client and server. The local client sends a
 * "shoot" request with the mouse direction and its position, then waits only a quarter of the real
 * cooldown. The server checks the position and its own cooldown and spawns the projectile. It then
 * sends the full cooldown back in a "shot" message, which every instance subscribes to in Start.
 * Update counts the cooldown down to zero on every instance, and the value is serialized so new
 * copies start with it.
 */
using Newtonsoft.Json.Linq;
using VikingEngine;
using VikingEngine.Network.Components;
using VikingEngine.UI;

namespace GameShared.Components
{
    public class PlayerShoot : NetworkComponent
    {
        PlayerStats stats;
        private float shootCooldown;

        public override void Start()
        {
            stats = GameObject.GetComponent<PlayerStats>();

            Subscribe("shot", ShotRpc);

            base.Start();
        }

        protected override void ServerStart()
        {
            Subscribe("shoot", ShootRpc);
            base.ServerStart();
        }

        private void ShootRpc(JObject json, float lag)
        {
            var (success, xDir, yDir, actualX, actualY) = JsonHelper.Json.Unmake<float, float, float, float>(json,
                "direction_x",
                "direction_y",
                "position_x",
                "position_y"
            );

            if (!success) return;

            // The raw mouse offset is normalized here, so projectile speed comes only from the
            // weapon.
            var direction = new Vector2(xDir, yDir).Normalized;
            var position = new Vector2(actualX, actualY);
            // A reported position more than 5 units from the server's copy is replaced by the
            // server's; either way it is then moved forward by the player's velocity times the
            // message lag.
            if (Vector2.Distance(position, GameObject.Transform.Position) > 5)
            {
                position = GameObject.Transform.Position;
            }
            position += GameObject.GetComponent<Physics>().Velocity * lag;

            // The server's own cooldown is what limits the fire rate; a request that arrives early
            // is simply dropped.
            if (shootCooldown <= 0)
            {
                var server = Manager as VikingEngine.Network.Manager.NetworkManagerServer;
                server.Instantiate(
                    new GameShared.Builders.PlayerProjectileBuilder(position, direction * stats.Weapon.ProjectileSpeed, stats.Weapon.color, stats.Weapon.ProjectileLifetime, stats.Weapon.Damage, GameObject.Name),
                    GameObject.Scene,
                    Owner
                );

                // For example, a FireRate of 4 gives a 0.25 second cooldown.
                shootCooldown = 1 / stats.Weapon.FireRate;

                Invoke("shot", JsonHelper.Json.Make(
                    "shootCooldown", shootCooldown
                ));
            }
        }

        private void ShotRpc(JObject json, float lag)
        {
            var (success, shootCooldown) = JsonHelper.Json.Unmake<float>(json,
                "shootCooldown"
            );

            if (!success) return;

            // Lag is subtracted so this instance's cooldown ends close to when the server's does.
            this.shootCooldown = shootCooldown - lag;
        }

        public override void Update()
        {
            shootCooldown -= Engine.DeltaTime;
            if (shootCooldown < 0) shootCooldown = 0;

            base.Update();
        }

        protected override void LocalUpdate()
        {
            // Spam shots
            if (Engine.Input.Mouse(MouseKeys.LeftButton) && shootCooldown <= 0 && !UISettings.MouseOverUI)
            {
                var worldMousePos = Camera.ActiveCamera.ScreenPosToWorld(Engine.Input.MousePosition);
                var direction = worldMousePos - GameObject.Transform.Position;
                Invoke("shoot", JsonHelper.Json.Make(
                    "direction_x", direction.X,
                    "direction_y", direction.Y,
                    "position_x", GameObject.Transform.Position.X,
                    "position_y", GameObject.Transform.Position.Y
                ));

                // With a FireRate of 4 the local wait is 0.0625 seconds; the server's "shot" reply
                // then replaces it with the full cooldown minus lag.
                shootCooldown = 1 / stats.Weapon.FireRate * 0.25f; // Predict it, wait shorter
            }

            base.LocalUpdate();
        }

        protected override void DeserializeConstructor(JObject json)
        {
            var (success, shootCooldown) = JsonHelper.Json.Unmake<float>(json,
                "shootCooldown"
            );
            if (success)
            {
                this.shootCooldown = shootCooldown;
            }
        }

        protected override JObject Serialize()
        {
            return JsonHelper.Json.Make(
                "shootCooldown", shootCooldown
            );
        }
    }
}
