/*
 * Checks the engine's UDP networking with bare test games: a Loopback runs a server manager in the
 * engine and one or more client managers on a free local port. Its Until ticks the engine and
 * updates every client scene each frame, so replicated objects, syncs and RPCs show up on the
 * client side. SyncedBuilder makes one object that carries each syncer type with distinctive
 * values, and Echo records a "say" RPC on whichever side it runs. The tests cover login,
 * replication, RPC ownership, ping, logout, kicking and malformed input, sending raw datagrams
 * through UdpClient where the managers' own paths can't produce them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using JsonHelper;
using Newtonsoft.Json.Linq;
using VikingEngine;
using VikingEngine.Network;
using VikingEngine.Network.Components;
using VikingEngine.Network.Manager;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A server game and a client game in one engine, over UDP on 127.0.0.1 at a free port.
    /// </summary>
    class Loopback : IDisposable
    {
        /// <summary>
        /// Holds the engine; serverGame is set from within the provider's start, which is why it
        /// isn't readonly.
        /// </summary>
        public readonly TestProvider provider;
        public TestGame serverGame;
        /// <summary>
        /// Every client game, in connection order; index 0 is the one made by the constructor.
        /// </summary>
        public readonly List<TestGame> clientGames = new List<TestGame>();
        public readonly NetworkManagerServer server;
        public readonly NetworkManagerClient client;
        public readonly int port = FreePort();

        /// <summary>
        /// Binds a UDP socket to port 0 so the system picks a free port, reads it, and releases it
        /// on dispose for the managers to bind.
        /// </summary>
        public static int FreePort()
        {
            using var socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            return ((IPEndPoint)socket.Client.LocalEndPoint).Port;
        }

        public Loopback(Func<TestGame> makeServerGame = null)
        {
            // The lambda both builds the game and stores it, so the server manager below can be
            // given the same game the engine runs.
            provider = TestProvider.Start(() => serverGame = (makeServerGame ?? (() => new TestGame()))());
            server = new NetworkManagerServer(port, serverGame);
            client = Connect(new TestGame());
        }

        /// <summary>
        /// Registers the game before connecting, so Until updates its scene from the first frame.
        /// </summary>
        public NetworkManagerClient Connect(TestGame game)
        {
            clientGames.Add(game);
            return new NetworkManagerClient("127.0.0.1", port, game);
        }

        /// <summary>
        /// Frames, for the server's scene and the clients', until the condition holds.
        /// </summary>
        public bool Until(Func<bool> condition, double seconds = 5) =>
            provider.TickUntil(condition, seconds, () => { foreach (var g in clientGames) g.Scene.Update(); });

        public void Dispose()
        {
            // Closes the first client before the server; clients added through Connect are not
            // closed here.
            client.Close();
            server.Close();
        }
    }

    /// <summary>
    /// Records the RPCs it receives and sends its own on request.
    /// </summary>
    class Echo : NetworkComponent
    {
        // Copies made on a client skip field initializers, so the list is made in Start.
        public List<string> received;
        public override void Start()
        {
            received = new List<string>();
            Subscribe("say", (json, lag) => received.Add((string)json["text"]));
            base.Start();
        }
        /// <summary>
        /// With no receivers given, the test expects the RPC to go to the other side of the
        /// connection.
        /// </summary>
        public void Say(string text, params Guid[] receivers) => Invoke("say", Json.Make("text", text), receivers);
        /// <summary>
        /// Echo carries no state of its own, so it serializes as an empty object.
        /// </summary>
        protected override JObject Serialize() => Json.Make();
        protected override void DeserializeConstructor(JObject json) { }
    }

    class SyncedBuilder : GameObjectBuilder
    {
        /// <summary>
        /// Each value here differs from its default, so the client copy's checks show that every
        /// syncer carried its data across.
        /// </summary>
        public override GameObject Build()
        {
            var g = new GameObject { Name = "crate" };
            g.AddTag("loot");
            g.Transform.Position = new Vector2(3, 4);
            g.Transform.Size = new Vector2(2, 1);
            g.AddComponent(new TransformSyncer());
            // The SpriteRendererSyncer wraps the renderer added in the same expression, so both
            // are on the object and the syncer knows which to send.
            g.AddComponent(new SpriteRendererSyncer(g.AddComponent(new SpriteRenderer { Sprite = "box", Color = new Color(1, 2, 3, 4), Layer = 0.3f })));
            var physics = g.AddComponent(new Physics { bounciness = 0.5f });
            physics.AddTagMask("player");
            g.AddComponent(new PhysicsSyncer(physics));
            g.AddComponent(new RectColliderSyncer(g.AddComponent(new RectCollider { isSolid = false })));
            g.AddComponent(new Echo());
            return g;
        }
    }

    public class NetworkTests
    {
        /// <summary>
        /// Looks up a replicated object by its ID in one client game's scene; gives null until it
        /// arrives or after it is destroyed.
        /// </summary>
        static GameObject OnClient(Loopback net, Guid id, int game = 0) => net.clientGames[game].Scene.FindObjectById(id);

        [Fact]
        public void Login_reaches_the_server_and_both_sides_see_the_other()
        {
            var serverSaw = new List<Guid>();
            using var net = new Loopback();
            Guid clientSaw = Guid.Empty;
            net.server.OnNewConnection += (ep, id) => serverSaw.Add(id);
            net.client.OnNewConnection += (ep, id) => clientSaw = id;
            Assert.True(net.Until(() => net.client.ServerConnection != null));
            // Each side's new-connection event reports the other side's id.
            Assert.Equal(net.server.id, clientSaw);
            Assert.Equal(new[] { net.client.id }, serverSaw);
            Assert.Equal(new[] { net.client.id }, net.server.Receivers);

            // A login sent again, as when its answer was lost, is answered again.
            using var raw = new UdpClient();
            raw.Connect("127.0.0.1", net.port);
            var login = Encoding.UTF8.GetBytes(Json.Make("f", "login", "data", Json.Make("client_id", Guid.NewGuid())).ToString());
            raw.Send(login, login.Length);
            raw.Send(login, login.Length);
            var answers = new List<string>();
            Assert.True(net.Until(() =>
            {
                IPEndPoint from = null;
                while (raw.Available > 0) answers.Add(Encoding.UTF8.GetString(raw.Receive(ref from)));
                return answers.Count(a => a.Contains("\"login\"")) == 2;
            }));
        }

        [Fact]
        public void Instantiate_sync_and_destroy_reach_the_client()
        {
            using var net = new Loopback();
            Assert.True(net.Until(() => net.client.ServerConnection != null));
            // The server makes the object with the client as its owner; the client copy is
            // expected to carry the same ID and owner.
            var crate = net.server.Instantiate(new SyncedBuilder(), net.serverGame.Scene, net.client.id);
            Assert.True(net.Until(() => OnClient(net, crate.ID) != null));

            var copy = OnClient(net, crate.ID);
            Assert.Equal(("crate", "loot", new Vector2(3, 4), new Vector2(2, 1)), (copy.Name, copy.Tags.Single(), copy.Transform.Position, copy.Transform.Size));
            var sprite = copy.GetComponent<SpriteRenderer>();
            Assert.Equal(("box", new Color(1, 2, 3, 4), 0.3f), (sprite.Sprite, sprite.Color, sprite.Layer));
            var physics = copy.GetComponent<Physics>();
            Assert.Equal((0.5f, "player"), (physics.bounciness, physics.TagMask.Single()));
            Assert.False(copy.GetComponent<RectCollider>().isSolid);
            Assert.Equal(net.client.id, copy.GetComponent<Echo>().Owner);

            crate.GetComponent<SpriteRenderer>().Color = new Color(9, 9, 9);
            // Changing the server's sprite reaches the client only after an explicit Sync of its
            // syncer.
            net.server.Sync(crate.GetComponent<SpriteRendererSyncer>());
            Assert.True(net.Until(() => sprite.Color == new Color(9, 9, 9)));

            // A component's sync received before its object's sync has run is applied after it.
            var next = net.server.Instantiate(new SyncedBuilder(), net.serverGame.Scene, net.client.id);
            next.GetComponent<SpriteRenderer>().Color = new Color(7, 7, 7);
            net.server.Sync(next.GetComponent<SpriteRendererSyncer>());
            // The sleep lets both datagrams queue up, so the component sync may be handled before
            // its object exists; the 1-second limit expects the queued sync to be applied once the
            // object arrives.
            System.Threading.Thread.Sleep(200);
            Assert.True(net.Until(() => OnClient(net, next.ID)?.GetComponent<SpriteRenderer>().Color == new Color(7, 7, 7), 1));

            net.server.Destroy(crate);
            Assert.True(net.Until(() => OnClient(net, crate.ID) == null));
            // Destroying on the server also clears the server object's scene.
            Assert.Null(crate.Scene);
        }

        [Fact]
        public void RPCs_from_the_owner_reach_the_server_others_are_dropped_and_server_RPCs_reach_the_client()
        {
            using var net = new Loopback();
            // A second client that doesn't own the crate; its RPCs on the crate must not reach the
            // server.
            var stranger = net.Connect(new TestGame());
            Assert.True(net.Until(() => net.client.ServerConnection != null && stranger.ServerConnection != null));
            var crate = net.server.Instantiate(new SyncedBuilder(), net.serverGame.Scene, net.client.id);
            Assert.True(net.Until(() => OnClient(net, crate.ID, 0) != null && OnClient(net, crate.ID, 1) != null));
            var serverEcho = crate.GetComponent<Echo>();
            var ownEcho = OnClient(net, crate.ID, 0).GetComponent<Echo>();
            var strangerEcho = OnClient(net, crate.ID, 1).GetComponent<Echo>();
            // Waits for Start to have run on all three copies, since received is made there.
            Assert.True(net.Until(() => ownEcho.received != null && strangerEcho.received != null && serverEcho.received != null));

            strangerEcho.Say("from stranger");
            ownEcho.Say("from owner");
            Assert.True(net.Until(() => serverEcho.received.Contains("from owner")));
            // Steps for 0.3 s with a condition that never holds, giving the stranger's RPC time to
            // arrive if it weren't dropped.
            net.Until(() => false, 0.3);
            Assert.DoesNotContain("from stranger", serverEcho.received);

            // The server's RPC reaches every client copy, owner or not.
            serverEcho.Say("from server");
            Assert.True(net.Until(() => ownEcho.received.Contains("from server") && strangerEcho.received.Contains("from server")));
        }

        [Fact]
        public void A_heartbeat_acknowledgement_sets_the_ping()
        {
            using var net = new Loopback();
            Assert.True(net.Until(() => net.client.ServerConnection != null));
            int? reported = null;
            net.client.ServerConnection.OnPingUpdated += ms => reported = ms;
            // The first ping report can take several heartbeats, hence the 8-second limit; the
            // reported value must equal PingMS.
            Assert.True(net.Until(() => reported != null, 8));
            Assert.True(net.client.ServerConnection.Ping > 0);
            Assert.Equal(net.client.ServerConnection.PingMS, reported);
            // The server side measures its own ping to the client as well.
            Assert.True(net.Until(() => net.server.GetConnection(net.client.id).Ping > 0, 2));
        }

        [Fact]
        public void Logout_on_either_side_ends_the_connection_on_the_other()
        {
            using var net = new Loopback();
            var second = net.Connect(new TestGame());
            Assert.True(net.Until(() => net.client.ServerConnection != null && second.ServerConnection != null));
            var lost = new List<(string, Guid)>();
            net.server.OnConnectionLost += (reason, ep, id) => lost.Add((reason, id));
            string clientReason = null;
            second.OnConnectionLost += (reason, ep, id) => clientReason = reason;

            net.client.Close();
            Assert.True(net.Until(() => lost.Count == 1));
            // A client that closes tells the server, which reports "Client closed." with that
            // client's id.
            Assert.Equal(("Client closed.", net.client.id), lost[0]);

            // An object made for a client that has left still reaches the others.
            var crate = net.server.Instantiate(new SyncedBuilder(), net.serverGame.Scene, second.id, net.client.id, second.id);
            Assert.True(net.Until(() => OnClient(net, crate.ID, 1) != null));

            net.server.Close();
            Assert.True(net.Until(() => clientReason != null));
            Assert.Equal("Server closed.", clientReason);
            // The port is free again.
            new UdpClient(net.port).Dispose();
        }

        [Fact]
        public void A_kicked_client_is_dropped_and_then_times_out()
        {
            using var net = new Loopback();
            Assert.True(net.Until(() => net.client.ServerConnection != null));
            string serverReason = null, clientReason = null;
            net.server.OnConnectionLost += (reason, ep, id) => serverReason = reason;
            net.client.OnConnectionLost += (reason, ep, id) => clientReason = reason;

            // Kicking drops the connection on the server at once; the client isn't told and only
            // notices when its server goes silent.
            net.server.Kick(net.client.id);
            Assert.True(net.Until(() => serverReason != null));
            Assert.Equal("Kicked by the server", serverReason);
            Assert.Empty(net.server.Connections);
            // The client reports "Timed out." only after its timeout runs out, hence the 25-second
            // limit.
            Assert.True(net.Until(() => clientReason != null, 25));
            Assert.Equal("Timed out.", clientReason);
        }

        [Fact]
        public void Bad_messages_unknown_functions_and_unknown_component_types_are_ignored()
        {
            using var net = new Loopback();
            Assert.True(net.Until(() => net.client.ServerConnection != null));
            using (var raw = new UdpClient())
            {
                // Four malformed inputs: text that isn't JSON, an unknown function, a login whose
                // client_id isn't a GUID, and a message with no "f"; none may add or break a
                // connection.
                foreach (var text in new[] { "not json", "{\"f\":\"no_such_function\",\"data\":{}}", "{\"f\":\"login\",\"data\":{\"client_id\":\"oops\"}}", "{\"data\":{}}" })
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    raw.Send(bytes, bytes.Length, "127.0.0.1", net.port);
                }
            }
            net.Until(() => false, 0.3);
            Assert.Single(net.server.Connections);

            var id = Guid.NewGuid();
            // One component names a type that doesn't exist; the other is a real TransformSyncer
            // with the transform values inside its nested data.
            var components = new Dictionary<string, JObject>
            {
                [Guid.NewGuid().ToString()] = Json.Make("type", "No.Such.Component, Nowhere", "data", Json.Make()),
                [Guid.NewGuid().ToString()] = Json.Make("type", typeof(TransformSyncer).AssemblyQualifiedName, "data",
                    Json.Make("id", Guid.NewGuid(), "owner", Guid.Empty, "enabled", true, "data", Json.Make("Position_x", 1f, "Position_y", 2f, "Rotation", 0f, "Size_x", 1f, "Size_y", 1f))),
            };
            // Sends a hand-built object sync straight from the server, as the manager would for an
            // instantiated object.
            net.server.InvokeFunc("gameobject_sync", Json.Make("id", id, "name", "odd", "tags", new string[0], "active", true, "scene_name", "world", "components", Json.Make(components)), net.client.id);
            Assert.True(net.Until(() => OnClient(net, id) != null));
            var odd = OnClient(net, id);
            Assert.Equal(new Vector2(1, 2), odd.Transform.Position);
            // The object still arrives with its transform set; the count of two shows that the
            // unknown component type was skipped rather than stopping the sync.
            Assert.Equal(2, odd.AllComponents.Length);
        }
    }
}
