/*
 * Mirrors one circle collider's solidity across the network. Serialization writes isSolid only
 * while a collider is attached, and deserialization reads a missing isSolid as removal, adding or
 * removing the collider to match.
 */
using Newtonsoft.Json.Linq;

namespace VikingEngine.Network
{
    public class CircleColliderSyncer : VikingEngine.Network.Components.NetworkComponent
    {
        private CircleCollider circleCollider;

        public CircleColliderSyncer(CircleCollider target)
        {
            this.circleCollider = target;
        }

        protected override JObject Serialize()
        {
            if (circleCollider == null) return JsonHelper.Json.Make();
            else return JsonHelper.Json.Make("isSolid", circleCollider.isSolid);
        }

        protected override void DeserializeConstructor(JObject json)
        {
            (bool success, bool isSolid) = JsonHelper.Json.Unmake<bool>(json, "isSolid");
            if (success)
            {
                // The field is null when no collider is attached, or when the syncer was created
                // without this constructor, as GameObjectSerializer does for components it adds.
                if (circleCollider == null) circleCollider = GameObject.AddComponent<CircleCollider>(new CircleCollider());
                circleCollider.isSolid = isSolid;
            }
            else if (circleCollider != null)
            {
                GameObject.RemoveComponent(circleCollider);
                circleCollider = null;
            }
        }
    }
}
