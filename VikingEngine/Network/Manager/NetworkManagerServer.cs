/*
 * Server side of the UDP network manager. The constructor binds the port, starts a listen thread
 * and subscribes the login and logout handlers. The listen thread matches each datagram's endpoint
 * to a known connection, stamps its lastMessageTime and passes it to HandleDatagram. Login
 * registers a connection in two concurrent maps, one keyed by client id and one by endpoint, and
 * CleanupDisconnectedClient takes it out of both. Each connection keeps the set of components it
 * has been sent; Sync and Desync maintain that set, and DoSendRPCs checks it before RPC traffic
 * goes out.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using VikingEngine.Network.Components;

namespace VikingEngine.Network.Manager
{
    public class NetworkManagerServer : NetworkManager
    {
        public override NetworkManagerType Type { get => NetworkManagerType.Server; }
        /// <summary>
        /// Returns an array snapshot of the values, so callers such as the timeout loop can iterate
        /// while connections are added or removed.
        /// </summary>
        public override Connection[] Connections { get => idConnections.Select(i => i.Value).ToArray(); }
        public const bool LogAllTraffic = false;

        // The listen, timeout and heartbeat threads use the connections as well as the game loop.
        private readonly ConcurrentDictionary<IPEndPoint, Connection> epConnections = new ConcurrentDictionary<IPEndPoint, Connection>();
        private readonly ConcurrentDictionary<Guid, Connection> idConnections = new ConcurrentDictionary<Guid, Connection>();

        /// <summary>
        /// Maps component ID to component for every network component created by Instantiate;
        /// FindNetworkComponent reads from it.
        /// </summary>
        private readonly Dictionary<Guid, NetworkComponent> networkComponents = new Dictionary<Guid, NetworkComponent>();

        private UdpClient udpClient;
        private Thread listenThread;
        private bool listening = false;

        public NetworkManagerServer(int port, VikingGame game) : base(game)
        {
            // Binding the port here makes the constructor throw if it cannot be bound.
            udpClient = new UdpClient(port);
            listenThread = Engine.NewSafeThread(Listen);

            // Set before the thread starts so that the Listen loop does not exit on its first
            // check.
            listening = true;
            listenThread.Start();

            SubscribeFunc("login", Login);
            SubscribeFunc("logout", Logout);
        }

        protected override void SendDatagram(string message, Guid receiver)
        {
            var bytes = Encoding.UTF8.GetBytes(message);
            // Receivers without a connection are skipped silently, and send failures are only
            // logged.
            if (idConnections.TryGetValue(receiver, out Connection connection))
            {
                try
                {
                    udpClient.Send(bytes, bytes.Length, connection.endpoint);
                }
                catch (Exception e)
                {
                    Console.WriteLine($"Caught exception while sending data to {receiver}: {e.Message}.");
                }
            }
        }

        private void Listen()
        {
            while (listening)
            {
                // A fresh endpoint each pass, which Receive fills with the sender's address.
                var sender = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    var data = udpClient.Receive(ref sender);

                    var senderConnection = epConnections.TryGetValue(sender, out Connection known) ? known : null;
                    // An endpoint that has not logged in gets a new random id for every datagram,
                    // so its messages cannot be tied together by id.
                    var senderID = senderConnection != null ? senderConnection.id : Guid.NewGuid();

                    // Only known connections are stamped; this timestamp is what the timeout
                    // thread compares against.
                    if (senderConnection != null)
                        senderConnection.lastMessageTime = DateTime.Now;

                    HandleDatagram(data, sender, senderID);
                }
                catch (Exception e)
                {
                    // Errors are logged and the loop carries on; once CloseConnection has cleared
                    // listening and closed the socket, the resulting exception ends it.
                    Console.WriteLine($"Caught exception while listening: {e.Message}. Sender was: {sender}");
                }
            }
        }

        private void Login(JObject data, IPEndPoint endpoint, Guid sender)
        {
            // The connection takes the client_id from the payload, not the senderID that Listen
            // passed in.
            var (success, clientId) = JsonHelper.Json.Unmake<Guid>(data, "client_id");
            if (success)
            {
                var conn = new Connection(clientId, endpoint);
                // A repeated login, whose answer was lost, gets a new connection and a new answer.
                idConnections[clientId] = conn;
                epConnections[endpoint] = conn;
                // The reply carries the server's own id back to the new client.
                InvokeFunc("login", JsonHelper.Json.Make("server_id", id), clientId);

                NewConnectionLoggedIn(endpoint, clientId);
            }


        }

        /// <summary>
        /// Instantiates a GameObject and synchronizes it to all clients
        /// </summary>
        /// <param name="builder">The builder to use</param>
        /// <param name="scene">The scene to add the gameobject to</param>
        /// <param name="receivers">The clients to synchronize to</param>
        public GameObject Instantiate(GameObjectBuilder builder, Scene scene, Guid defaultOwner, params Guid[] receivers)
        {
            // Network components get the manager and owner through reflection because those fields
            // have no setters; this is what makes Initialized true.
            var gameObject = builder.Build();
            foreach (var c in gameObject.AllComponents)
            {
                if (c is NetworkComponent networkComponent)
                {
                    //Set private _manager to server this
                    typeof(NetworkComponent).GetField("_manager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(networkComponent, this);
                    //Set private _owner to defaultOwner
                    typeof(NetworkComponent).GetField("_owner", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(networkComponent, defaultOwner);
                    // Dictionary.Add throws if a component ID is already registered.
                    networkComponents.Add(networkComponent.ID, networkComponent);
                }
            }
            // The object joins the scene before it is serialized and sent.
            scene.AddGameObject(gameObject);
            Sync(gameObject, receivers);
            return gameObject;
        }

        /// <summary>
        /// Destroys a GameObject and all of its NetworkComponents
        /// </summary>
        /// <param name="gameObject">The GameObject to destroy</param>
        /// <param name="receivers">The clients to destroy on</param>
        public void Destroy(GameObject gameObject, params Guid[] receivers)
        {
            // The null-conditional call lets an object that is not in any scene still be
            // unregistered and desynced.
            gameObject.Scene?.RemoveGameObject(gameObject);

            foreach(var c in gameObject.AllComponents)
            {
                if (c is NetworkComponent networkComponent)
                {
                    networkComponents.Remove(networkComponent.ID);
                }
            }

            Desync(gameObject, receivers);
        }


        /// <summary>
        /// Ensures that the provided Game Objects state is synchronized to the specified receivers
        /// </summary>
        /// <param name="gameObject">The target GameObject</param>
        /// <param name="receivers">The receivers to synchronize to</param>
        public void Sync(GameObject gameObject, params Guid[] receivers)
        {
            // An empty receiver list means sending to the base class's full Receivers list.
            if (receivers.Length < 1) receivers = Receivers;

            // An object with no network component is neither tracked nor sent.
            var hasNetComponent = false;
            foreach(var c in gameObject.AllComponents)
            {
                if (c is NetworkComponent networkComponent)
                {
                    hasNetComponent = true;
                    foreach (var r in receivers)
                    {
                        // A receiver that has timed out or logged out is skipped.
                        if (!idConnections.TryGetValue(r, out Connection connection) || connection.components.Contains(networkComponent)) continue;
                        connection.components.Add(networkComponent);
                    }
                }
            }

            if (!hasNetComponent)
                return;

            // The whole object is serialized once and sent to every receiver, including those that
            // already held its components.
            var json = GameObjectSerializer.Serialize(gameObject);
            InvokeFunc("gameobject_sync", json, receivers);
        }

        /// <summary>
        /// Sends one component's state alone, recording it per receiver in the same way as the
        /// object overload.
        /// </summary>
        public void Sync(NetworkComponent component, params Guid[] receivers)
        {
            if (receivers.Length < 1) receivers = Receivers;

            foreach (var r in receivers)
            {
                if (!idConnections.TryGetValue(r, out Connection connection) || connection.components.Contains(component)) continue;
                connection.components.Add(component);
            }

            var json = component.SerializeComponent();
            InvokeFunc("component_sync", json, receivers);
        }

        /// <summary>
        /// Desynchronizes a GameObject to the given receivers (tells them to destroy it)
        /// </summary>
        /// <param name="gameObject">The gameObject to Desync</param>
        /// <param name="receivers">The clients to Desync from</param>
        public void Desync(GameObject gameObject, params Guid[] receivers)
        {
            if (receivers.Length < 1) receivers = Receivers;

            foreach(var c in gameObject.AllComponents)
            {
                if (c is NetworkComponent networkComponent)
                {
                    foreach (var r in receivers)
                    {
                        // Each receiver forgets the object's components, so DoSendRPCs stops
                        // routing their RPCs to that receiver.
                        if (idConnections.TryGetValue(r, out Connection connection)) connection.components.Remove(networkComponent);
                    }
                }
            }

            // Only the object's id is sent; the receiver uses it to find what to destroy.
            var json = JsonHelper.Json.Make("id", gameObject.ID);
            InvokeFunc("gameobject_desync", json, receivers);
        }

        public void Kick(Guid clientId)
        {
            CleanupDisconnectedClient("Kicked by the server", clientId);
        }

        protected override NetworkComponent FindNetworkComponent(Guid id)
        {
            return !networkComponents.ContainsKey(id) ? null : networkComponents[id];
        }

        protected override bool DoSendRPCs(Guid receiver, Guid component)
        {
            // An RPC is sent to a receiver only if that receiver is connected and has been synced
            // the component.
            return !idConnections.TryGetValue(receiver, out Connection connection) ? false : connection.components.Any(c => c.ID == component);
        }

        public override void CleanupDisconnectedClient(string reason, Guid clientId)
        {
            // Only the thread that takes the connection out reports it lost.
            if (!idConnections.TryRemove(clientId, out Connection connection)) return;
            // The endpoint entry comes from the removed connection, so both maps drop the same
            // client.
            epConnections.TryRemove(connection.endpoint, out _);

            ConnectionLost(reason, connection.endpoint, clientId);
        }

        protected override void CloseConnection()
        {
            // Each client is told to log out before the socket closes.
            foreach (var c in Receivers)
            {
                InvokeFunc("logout", JsonHelper.Json.Make(), c);
            }
            listening = false;
            // Closing the socket ends the listen thread's Receive and frees the port.
            udpClient.Close();
        }

        private void Logout(JObject data, IPEndPoint endpoint, Guid senderId)
        {
            CleanupDisconnectedClient("Client closed.", senderId);
        }
    }
}
