/*
 * Moves the player from WASD input, using client-side prediction and server correction. The owning
 * client applies a new velocity at once and sends it, with its position, through set_velocity. The
 * server clamps the position and rebroadcasts the authoritative pair, which other peers apply with
 * lag compensation. The server also restores full health when the player touches a healing heart.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using VikingEngine;
using VikingEngine.Network.Components;
using Json = JsonHelper.Json;

namespace GameShared.Components
{
    public class PlayerMovement : NetworkComponent
    {
        /// <summary>
        /// Serialized under the key speed; every received direction is rescaled to this length.
        /// </summary>
        float default_speed = 5f;
        Vector2 desiredVelocity;

        Physics Physics => GameObject.GetComponent<Physics>();
        PlayerStats Stats => GameObject.GetComponent<PlayerStats>();

        public override void Start()
        {
            Subscribe("set_velocity", SetVelocityRPC);
            base.Start();
        }

        protected override void LocalStart()
        {
            // Only the owning client subscribes to the heal sound.
            Subscribe("HealSoundClient", HealSoundClient);
            base.LocalStart();
        }

        protected override void ServerStart()
        {
            // The collision handler is attached only on the server, so healing is decided there.
            GameObject.GetComponent<Collider>().OnCollision += ServerOnCollision;
            base.ServerStart();
        }

        void ServerOnCollision(Collision obj)
        {
            // Heals only when below max, so touching a heart at full health does nothing and sends
            // no message.
            if (obj.hitCollider.GameObject.HasTag("healing_heart") && Stats.Hp < Stats.MaxHp)
            {
                Stats.Hp = Stats.MaxHp;
                (Manager as VikingEngine.Network.Manager.NetworkManagerServer).Sync(Stats);
                Invoke("HealSoundClient", Json.Make());
                Stats.ServerSendMessage("Your health is fully restored.", MessageType.Gameplay);
            }
        }

        void HealSoundClient(JObject json, float lag)
        {
            SoundPlayer.Play("sound/heal");
        }

        void SetVelocityRPC(JObject json, float lag)
        {
            var (success, velocity_x, velocity_y, position_x, position_y) = Json.Unmake<float, float, float, float>(json, "velocity_x", "velocity_y", "position_x", "position_y");
            if (!success)
                return;

            // The direction is normalized and rescaled, so the sender cannot choose its speed: (3,
            // 4) and (30, 40) both become (0.6, 0.8) times 5, i.e. (3, 4).
            Vector2 velocity = new Vector2(velocity_x, velocity_y).Normalized * default_speed;
            Vector2 position = new Vector2(position_x, position_y);

            switch (this.Context)
            {
                case ConnectionContext.Server:
                    // A reported position more than 10 units from the server's own (squared
                    // distance over 100) is ignored, and one outside the map bounds is replaced
                    // with the spawn point.
                    if ((position - GameObject.Transform.Position).MagnitudeSqr > 100)
                        position = GameObject.Transform.Position;
                    if (!MapGenerator.Bounds.Contains(position))
                        position = SharedGame.SpawnPoint;

                    SetVelocity(velocity, position);
                    // Rebroadcasts the server's resulting velocity and position as the
                    // authoritative state.
                    Invoke("set_velocity", JsonHelper.Json.Make(
                        "velocity_x", desiredVelocity.X,
                        "velocity_y", desiredVelocity.Y,
                        "position_x", GameObject.Transform.Position.X,
                        "position_y", GameObject.Transform.Position.Y));
                    break;
                case ConnectionContext.Local:
                    // The owner keeps its own prediction unless the server position is over 100
                    // units away or the echoed velocity is near zero, so a stop always takes the
                    // server's position.
                    if (Vector2.Distance(position, GameObject.Transform.Position) > 100 || velocity.MagnitudeSqr < .01f)
                    {
                        SetVelocity(velocity, position);
                    }
                    break;
                case ConnectionContext.Remote:
                    // Within 1 unit, the remote copy keeps its own position, advanced by velocity
                    // times lag, instead of snapping; farther off, it snaps to the sent position.
                    if ((position - GameObject.Transform.Position).MagnitudeSqr < 1)
                        position = GameObject.Transform.Position + velocity * lag;
                    SetVelocity(velocity, position);
                    break;
            }
        }

        protected override void LocalUpdate()
        {
            var velocity = Vector2.Zero;
            if (ChatRespectingInput.Key(Keys.W)) velocity += Vector2.Up;
            if (ChatRespectingInput.Key(Keys.A)) velocity += Vector2.Left;
            if (ChatRespectingInput.Key(Keys.S)) velocity += Vector2.Down;
            if (ChatRespectingInput.Key(Keys.D)) velocity += Vector2.Right;

            velocity = velocity.Normalized;


            // Sends only when the input direction differs from the current physics direction, so
            // RPCs go out on changes such as pressing or releasing a key.
            if (velocity != Physics.Velocity.Normalized)
            {
                SetVelocity(velocity * default_speed, GameObject.Transform.Position);
                Invoke("set_velocity", JsonHelper.Json.Make(
                    "velocity_x", desiredVelocity.X,
                    "velocity_y", desiredVelocity.Y,
                    "position_x", GameObject.Transform.Position.X,
                    "position_y", GameObject.Transform.Position.Y));
            }
            base.LocalUpdate();
        }
        /// <summary>
        /// Sets the position, physics velocity and desiredVelocity together; desiredVelocity is
        /// what gets sent and serialized.
        /// </summary>
        public void SetVelocity(Vector2 velocity, Vector2 position)
        {
            GameObject.Transform.Position = position;
            Physics.SetVelocity(velocity);
            desiredVelocity = velocity;
        }


        /// <summary>
        /// Speed and desired velocity are restored for new clients; if parsing fails, the defaults
        /// stay.
        /// </summary>
        protected override void DeserializeConstructor(JObject json)
        {
            var (success, speed, desiredVelocity_x, desiredVelocity_y) = Json.Unmake<float, float, float>(json,
                "speed",
                "desiredVelocity_x",
                "desiredVelocity_y");
            if (!success)
                return;

            this.default_speed = speed;
            this.desiredVelocity = new Vector2(desiredVelocity_x, desiredVelocity_y);
        }

        protected override JObject Serialize()
        {
            return Json.Make(
                "speed", default_speed,
                "desiredVelocity_x", desiredVelocity.X,
                "desiredVelocity_y", desiredVelocity.Y);
        }
    }
}
