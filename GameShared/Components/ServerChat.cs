using Newtonsoft.Json.Linq;
using System;
using VikingEngine.Network.Components;

namespace GameShared.Components
{
    public class ServerChat : NetworkComponent
    {
        public static ServerChat I;
        public event Action<string, MessageType> MessageReceived;

        public override void Start()
        {
            I = this;
            Subscribe("receive", Receive);
            base.Start();
        }

        public void SendMessageServer(string message, MessageType type, params Guid[] receivers)
        {
            // The type travels as an int and is cast back on receipt, so both ends need the same
            // MessageType order. PlayerStats passes its owner as the sole receiver for private
            // notices and passes none for death announcements.
            Invoke("receive", JsonHelper.Json.Make(
                "message", message,
                "type", (int)type
            ), receivers);
        }

        private void Receive(JObject json, float lag)
        {
            var (success, message, type) = JsonHelper.Json.Unmake<string, int>(json,
                "message",
                "type"
            );
            if (success)
            {
                MessageReceived?.Invoke(message, (MessageType)type);
            }
        }

        protected override void DeserializeConstructor(JObject json)
        {
        }

        protected override JObject Serialize()
        {
            return JsonHelper.Json.Make();
        }
    }
}
