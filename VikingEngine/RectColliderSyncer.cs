/*
 * Mirrors one rectangle collider's solidity across the network. Serialization writes isSolid only
 * while a collider is attached, and deserialization reads a missing isSolid as removal, adding or
 * removing the collider to match.
 */
using Newtonsoft.Json.Linq;

namespace VikingEngine
{
    public class RectColliderSyncer : VikingEngine.Network.Components.NetworkComponent
    {
        private RectCollider rectCollider;

        public RectColliderSyncer(RectCollider target)
        {
            this.rectCollider = target;
        }

        protected override JObject Serialize()
        {
            if (rectCollider == null) return JsonHelper.Json.Make();
            else return JsonHelper.Json.Make("isSolid", rectCollider.isSolid);
        }

        protected override void DeserializeConstructor(JObject json)
        {
            (bool success, bool isSolid) = JsonHelper.Json.Unmake<bool>(json, "isSolid");
            if (success)
            {
                // The field is null when no collider is attached, or when the syncer was created
                // without this constructor, as GameObjectSerializer does for components it adds.
                if (rectCollider == null) rectCollider = GameObject.AddComponent<RectCollider>(new RectCollider());
                rectCollider.isSolid = isSolid;
            }
            else if (rectCollider != null)
            {
                GameObject.RemoveComponent(rectCollider);
                rectCollider = null;
            }
        }
    }
}
