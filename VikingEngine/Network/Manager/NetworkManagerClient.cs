/*
 * Runs the client side over a single UDP socket connected to one server. The constructor starts a
 * listen thread and sends login, and the server's login reply creates the server connection.
 * Object sync, component sync and desync messages maintain an index from component ID to network
 * component, which RPCs use to find their targets. Loss of the socket, a server logout or Close
 * each stop the listen loop through the shared listening flag.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using VikingEngine.Network.Components;

namespace VikingEngine.Network.Manager
{
    public class NetworkManagerClient : NetworkManager
    {
        private UdpClient udpClient;
        private Thread listenThread;
        private bool listening;

        private Connection serverConnection;

        public Guid ServerId { get { return serverConnection?.id ?? Guid.Empty; } }
        public Connection ServerConnection { get => serverConnection; }
        public override NetworkManagerType Type { get => NetworkManagerType.Client; }
        /// <summary>
        /// Holds just the server connection, which is null until login succeeds.
        /// </summary>
        public override Connection[] Connections { get => new Connection[] { serverConnection}; }

        /// <summary>
        /// Indexes network components of synced objects. It is touched only inside actions running
        /// on the game loop.
        /// </summary>
        private readonly Dictionary<Guid, NetworkComponent> networkComponents = new Dictionary<Guid, NetworkComponent>();

        public NetworkManagerClient(string host, int port, VikingGame game) : base(game)
        {
            udpClient = new UdpClient();
            udpClient.Connect(host, port);

            listenThread = Engine.NewSafeThread(Listen);
            listening = true;
            listenThread.Start();

            SubscribeFunc("login", Login);
            SubscribeFunc("gameobject_sync", GameObjectSync);
            SubscribeFunc("component_sync", ComponentSync);
            SubscribeFunc("gameobject_desync", GameObjectDesync);
            SubscribeFunc("logout", Logout);

            // Before login, ServerId is Guid.Empty, so this message is addressed to Guid.Empty and
            // still passes SendDatagram's check.
            InvokeFunc("login", JsonHelper.Json.Make("client_id", this.id), ServerId);
        }

        protected override void SendDatagram(string message, Guid receiver)
        {
            // Messages to any other receiver are dropped, since the socket reaches only the
            // server.
            if (receiver == ServerId) Send(message);
        }

        private void Send(string message)
        {
            // Once the connection is cleaned up the socket is gone; sending would clean up again.
            if (!listening) return;
            try {
                byte[] bytes = Encoding.UTF8.GetBytes(message);
                udpClient.Send(bytes, bytes.Length);
            } catch (Exception ex)
            {
                // Only socket and disposal errors end the connection; other send errors are
                // ignored.
                if (ex is ObjectDisposedException || ex is SocketException)
                {
                    CleanupDisconnectedClient("Exception occurred while sending data: " + ex.Message, ServerId);
                }
            }
        }

        private void Listen()
        {
            while (listening)
            {
                IPEndPoint endpoint = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    byte[] result = udpClient.Receive(ref endpoint);
                    // Every datagram refreshes the server's last-message time. Before login there
                    // is no connection to refresh.
                    if (serverConnection != null) serverConnection.lastMessageTime = DateTime.Now;
                    HandleDatagram(result, endpoint, ServerId);
                }
                catch (Exception ex)
                {
                    // Checking listening stops the Receive failure caused by disposing the socket
                    // during cleanup from starting another cleanup.
                    if (listening && (ex is ObjectDisposedException || ex is SocketException))
                    {
                        CleanupDisconnectedClient("Exception occurred while receiving data: " + ex.Message, ServerId);
                    }
                }
            }
        }

        private void Login(JObject data, IPEndPoint endpoint, Guid senderId)
        {
            (bool success, Guid serverId) = JsonHelper.Json.Unmake<Guid>(data, "server_id");
            if (success)
            {
                // The endpoint comes from the reply's source address, and the server's id comes
                // from its payload.
                serverConnection = new Connection(serverId, endpoint);
                NewConnectionLoggedIn(endpoint, serverId);
            }
        }

        private void GameObjectSync(JObject data, IPEndPoint endpoint, Guid senderId)
        {
            (bool success, Guid gameObjectId) = JsonHelper.Json.Unmake<Guid>(data, "id");
            if (success)
            {
                Engine.I.Dispatch(() => {
                    // An object with this ID in any scene is updated in place; otherwise a fresh
                    // object is built from the data.
                    GameObject gameObject = game.Scenes.SelectMany(s => s.GameObjects).FirstOrDefault(g => g.ID == gameObjectId) ?? new GameObject();
                    // Its components leave the index before deserializing, because Deserialize may
                    // remove some. Those that remain or are added are indexed again afterwards.
                    foreach (Component comp in gameObject.AllComponents)
                    {
                        if (comp is NetworkComponent networkComp)
                        {
                            networkComponents.Remove(networkComp.ID);
                        }
                    }
                    gameObject.Deserialize(data, this);
                    foreach (Component comp in gameObject.AllComponents)
                    {
                        if (comp is NetworkComponent networkComp)
                        {
                            // Removing first keeps Add from throwing if the ID is already in the
                            // index.
                            if (networkComponents.ContainsKey(networkComp.ID)) networkComponents.Remove(networkComp.ID);
                            networkComponents.Add(networkComp.ID, networkComp);
                        }
                    }
                });
            }
        }
        private void ComponentSync(JObject data, IPEndPoint endpoint, Guid senderId)
        {
            (bool success, Guid componentId) = JsonHelper.Json.Unmake<Guid>(data, "id");
            // Looked up when dispatched, after the object syncs received before it have run.
            if (success)
            {
                Engine.I.Dispatch(() =>
                {
                    if (networkComponents.ContainsKey(componentId))
                    {
                        NetworkComponent comp = networkComponents[componentId];
                        comp.DeserializeComponent(data);
                    }
                });
            }
        }

        private void GameObjectDesync(JObject data, IPEndPoint endpoint, Guid senderId)
        {
            (bool success, Guid gameObjectId) = JsonHelper.Json.Unmake<Guid>(data, "id");
            if (success)
            {
                Engine.I.Dispatch(() => {
                    var gameObject = game.Scenes.SelectMany(s => s.GameObjects).FirstOrDefault(g => g.ID == gameObjectId);
                    if (gameObject == null) return;

                    // The object's components are unindexed before it leaves its scene, so later
                    // RPCs and component syncs for them are dropped.
                    foreach (Component comp in gameObject.AllComponents)
                    {
                        if (comp is NetworkComponent networkComp)
                        {
                            networkComponents.Remove(networkComp.ID);
                        }
                    }
                    if (gameObject != null)
                    {
                        gameObject.Scene.RemoveGameObject(gameObject);
                    }
                });
            }
        }

        protected override NetworkComponent FindNetworkComponent(Guid id)
        {
            if (!networkComponents.ContainsKey(id)) return null;
            else return networkComponents[id];
        }
        protected override bool DoSendRPCs(Guid receiver, Guid component)
        {
            return true;
        }

        public override void CleanupDisconnectedClient(string reason, Guid clientId)
        {
            // Lost peers other than the server are ignored, since a client has only the server.
            if (clientId == ServerId)
            {
                // The flag is cleared before disposal, so the listen thread's resulting exception
                // and any later Send do not clean up again.
                listening = false;
                try { 
                    udpClient.Dispose();
                } catch (SocketException) { }
                // Before login there is no endpoint, so IPAddress.None with port 0 is reported
                // instead.
                ConnectionLost(reason, serverConnection?.endpoint ?? new IPEndPoint(IPAddress.None, 0), ServerId);
            }
        }
        private void Logout(JObject data, IPEndPoint endpoint, Guid senderId)
        {
            if (serverConnection == null) return;
            // Clearing the flag first makes Send skip the logout that CloseConnection would
            // otherwise send back to the server.
            listening = false;
            CleanupDisconnectedClient("Server closed.", serverConnection.id);
            this.Close();
        }
        protected override void CloseConnection()
        {
            // The logout goes out while listening is still set, so Send does not skip it.
            InvokeFunc("logout", JsonHelper.Json.Make(), ServerId);
            listening = false;
            // Disposing the socket ends the listen thread's Receive, where Abort is not supported.
            udpClient.Dispose();
            try
            {
                listenThread.Abort();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
