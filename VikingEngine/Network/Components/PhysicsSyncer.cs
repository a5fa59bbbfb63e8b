/*
 * Mirrors a Physics component's gravity flag, velocity, bounciness and tag mask between peers. An
 * empty object means there is no Physics. A read that succeeds creates the Physics if it is
 * missing, and a read that fails removes the local one.
 */
using Newtonsoft.Json.Linq;

namespace VikingEngine.Network.Components
{
    public class PhysicsSyncer : NetworkComponent
    {
        /// <summary>
        /// May be null, either from the constructor argument or after DeserializeConstructor has
        /// removed it.
        /// </summary>
        Physics physics;

        public PhysicsSyncer(Physics target)
        {
            physics = target;
        }

        protected override JObject Serialize()
        {
            // The empty object carries none of the keys read back in DeserializeConstructor.
            return physics == null ? JsonHelper.Json.Make() : JsonHelper.Json.Make(
                "gravityEnabled", physics.gravityEnabled,
                "Velocity_X", physics.Velocity.X,
                "Velocity_Y", physics.Velocity.Y,
                "bounciness", physics.bounciness,
                "tagMask", physics.TagMask
                );
        }

        protected override void DeserializeConstructor(JObject json)
        {
            var (success, gravityEnabled, velX, velY, bounciness, tagMask) = JsonHelper.Json.Unmake<bool, float, float, float, string[]>(json, "gravityEnabled", "Velocity_X", "Velocity_Y", "bounciness", "tagMask");
            if (success)
            {
                // The component is created on demand, so a receiver built without a Physics gets
                // one from the first full payload.
                if (physics == null) physics = GameObject.AddComponent(new Physics());
                physics.gravityEnabled = gravityEnabled;
                physics.SetVelocity(new Vector2(velX, velY));
                physics.bounciness = bounciness;
                // Clearing first makes the local mask equal the sent list exactly, instead of
                // growing it.
                physics.ClearTagMask();
                foreach (var t in tagMask) physics.AddTagMask(t);
            }
            else
            {
                // A failed read removes the local Physics and drops the reference, so the next
                // successful read builds a new one.
                if(physics != null)
                {
                    GameObject.RemoveComponent(physics);
                    physics = null;
                }
            }
        }
    }
}
