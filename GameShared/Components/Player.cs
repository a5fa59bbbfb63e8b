/*
 * Marks a player object and exposes the locally controlled one through Local, which is set when
 * this peer starts its own player; it carries no synced state.
 */
using Newtonsoft.Json.Linq;
using VikingEngine.Network.Components;

namespace GameShared.Components
{
    public class Player : NetworkComponent
    {
        public static Player Local { get; private set; }

        protected override void LocalStart()
        {
            Local = this;
            base.LocalStart();
        }

        protected override JObject Serialize()
        {
            return new JObject();
        }

        protected override void DeserializeConstructor(JObject json)
        {

        }
    }
}
