/*
 * Base for both network roles. It routes JSON datagrams of the form {f, data} to handlers
 * registered by name, wraps component RPCs in an rpc message, and owns the heartbeat and timeout
 * helpers. Subclasses supply the transport, the connection list and component lookup, and call
 * HandleDatagram for each received datagram. Handlers then run on the game loop through
 * Engine.I.Dispatch, not on the receiving thread.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using VikingEngine.Network.Components;

namespace VikingEngine.Network.Manager
{
    public abstract class NetworkManager
    {
        public enum NetworkManagerType
        {
            Client,
            Server
        }

        public delegate void NetworkFunc(JObject json, IPEndPoint endpoint, Guid sender);

        public delegate void OnNewConnectionHandler(IPEndPoint endpoint, Guid otherId);

        public event OnNewConnectionHandler OnNewConnection;

        public delegate void OnConnectionLostHandler(string reason, IPEndPoint endpoint, Guid otherId);

        public event OnConnectionLostHandler OnConnectionLost;

        public readonly VikingGame game;
        public readonly Guid id = Guid.NewGuid();

        private Dictionary<string, NetworkFunc> networkFuncs = new Dictionary<string, NetworkFunc>();
        private Heartbeat heartbeat;
        private TimeOut timeout;

        public abstract NetworkManagerType Type { get; }
        /// <summary>
        /// A null connection, as a client has before login, maps to Guid.Empty.
        /// </summary>
        public Guid[] Receivers { get { return Connections.Select(c => c?.id ?? Guid.Empty).ToArray(); } }

        public abstract Connection[] Connections { get; }

        public NetworkManager(VikingGame game) {
            this.game = game;
            SubscribeFunc("rpc", RpcFunc);

            heartbeat = new Heartbeat(this);
            timeout = new TimeOut(this);
        }

        protected abstract void SendDatagram(string message, Guid receiver);
        protected abstract NetworkComponent FindNetworkComponent(Guid id);
        protected abstract bool DoSendRPCs(Guid receiver, Guid component);
        public abstract void CleanupDisconnectedClient(string reason, Guid clientId);
        protected abstract void CloseConnection();

        public void Close()
        {
            // The subclass closes its transport first, and only then are the helper threads
            // stopped.
            CloseConnection();
            this.heartbeat.Stop();
            this.timeout.Stop();
        }

        public void SubscribeFunc(string name, NetworkFunc func)
        {
            // Names must be unique, because Dictionary.Add throws if a name is subscribed twice.
            this.networkFuncs.Add(name, func);
        }

        public Connection GetConnection(Guid guid)
        {
            return Connections.FirstOrDefault(c => c.id == guid);
        }

        public void InvokeRPC(string functionName, Guid componentId, JObject dataJson, Guid[] receivers)
        {
            var json = JsonHelper.Json.Make("component_id", componentId, "f", functionName, "data", dataJson);
            // An empty receiver list means every connection. The list is then narrowed to the
            // peers for which the subclass allows RPCs on this component.
            if (receivers.Length < 1) receivers = Receivers;
            receivers = receivers.Where(r => DoSendRPCs(r, componentId)).ToArray();
            InvokeFunc("rpc", json, receivers);
        }

        public void InvokeFunc(string functionName, JObject data, params Guid[] receivers)
        {
            var json = JsonHelper.Json.Make("f", functionName, "data", data);
            foreach (Guid receiver in receivers)
            {
                // Each receiver gets the same compact JSON text as its own datagram.
                SendDatagram(json.ToString(Newtonsoft.Json.Formatting.None), receiver);
            }
        }

        protected void HandleDatagram(byte[] bytes, IPEndPoint endpoint, Guid senderId)
        {
            // Bytes are decoded as UTF-8 text. A message without f and data, or with an
            // unsubscribed name, is dropped.
            JObject json = JsonHelper.Json.Make(Encoding.UTF8.GetString(bytes));
            var (success, function, data) = JsonHelper.Json.Unmake<string, JObject>(json, "f", "data");
            if (success)
            {
                if (networkFuncs.ContainsKey(function))
                {
                    // Parsing happens on the receiving thread, while the handler runs later on the
                    // game loop.
                    Engine.I.Dispatch(() =>
                    {
                        networkFuncs[function](data, endpoint, senderId);
                    });
                }
            }
        }

        protected void NewConnectionLoggedIn(IPEndPoint endpoint, Guid otherId)
        {
            OnNewConnection?.Invoke(endpoint, otherId);
        }

        protected void ConnectionLost(string reason, IPEndPoint endpoint, Guid otherId)
        {
            // The listen and timeout threads lose connections too; handlers run on the game loop.
            Engine.I.Dispatch(() => OnConnectionLost?.Invoke(reason, endpoint, otherId));
        }
        private void RpcFunc(JObject data, IPEndPoint endpoint, Guid sender)
        {
            (bool success, Guid componentId, string function, JObject rpcData) = JsonHelper.Json.Unmake<Guid, string, JObject>(data, "component_id", "f", "data");
            if (success)
            {
                NetworkComponent comp = FindNetworkComponent(componentId);
                // RPCs for components whose object is not in a scene are dropped. The connection
                // passed is null when the sender is unknown.
                if (comp != null && comp.GameObject.Scene != null) comp.RpcReceive(function, rpcData, GetConnection(sender));
            }
        }
    }
}
