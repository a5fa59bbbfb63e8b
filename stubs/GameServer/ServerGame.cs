// Stand-in for the game's server (see Program.cs): logins, chat relay and spawning.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using GameShared;
using GameShared.Components;
using JsonHelper;
using Newtonsoft.Json.Linq;
using VikingEngine;
using VikingEngine.Network.Components;
using VikingEngine.Network.Manager;

namespace GameServer
{
    class ServerGame : SharedGame
    {
        private readonly int port;
        private NetworkManagerServer net;
        // Every name seen this run, with its secret; and who is online now.
        private readonly Dictionary<string, string> secrets = new Dictionary<string, string>();
        private readonly Dictionary<Guid, GameObject> players = new Dictionary<Guid, GameObject>();

        public ServerGame(int port) : base()
        {
            this.port = port;
        }

        public override void OnStart()
        {
            MapGenerator.Generate(worldScene);
            net = new NetworkManagerServer(port, this);
            net.SubscribeFunc("authenticate", Authenticate);
            net.SubscribeFunc("send_message", SendMessage);
            net.SubscribeFunc("RequestPlayerList", RequestPlayerList);
            net.OnConnectionLost += (reason, endpoint, id) => Logout(id);

            net.Instantiate(new Builders.ServerChatBuilder(), worldScene, Guid.Empty);
            var spawner = new GameObject { Name = "EnemySpawner" };
            spawner.AddComponent(new EnemySpawner(net));
            worldScene.AddGameObject(spawner);
            Console.WriteLine($"Server {GAME_VERSION} listening on UDP port {port}");
        }

        private string NameOf(Guid connection) => players.TryGetValue(connection, out var player) ? player.Name : null;

        private void Authenticate(JObject json, IPEndPoint endpoint, Guid sender)
        {
            var (ok, token, version) = json.Unmake<string, string>("token", "version");
            if (!ok || players.ContainsKey(sender)) return;
            var (tokenOk, username, secret) = Json.Make(token).Unmake<string, string>("username", "secret");

            string refusal = null;
            if (version != GAME_VERSION) refusal = $"Wrong version: the server runs {GAME_VERSION}, your game {version}.";
            else if (!tokenOk || string.IsNullOrWhiteSpace(username)) refusal = "Bad login token.";
            else if (secrets.TryGetValue(username, out var known) && known != secret) refusal = "Wrong password.";
            if (refusal != null)
            {
                net.InvokeFunc("exit_reason", Json.Make("exit_reason", refusal), sender);
                net.Kick(sender);
                return;
            }

            secrets[username] = secret;
            foreach (var gameObject in worldScene.GameObjects)
                if (gameObject.AllComponents.Any(c => c is NetworkComponent)) net.Sync(gameObject, sender);
            players[sender] = net.Instantiate(new Builders.PlayerBuilder(username), worldScene, sender);
            Console.WriteLine($"{username} logged in");
        }

        private void Logout(Guid connection)
        {
            if (!players.TryGetValue(connection, out var player)) return;
            players.Remove(connection);
            net.Destroy(player);
            Console.WriteLine($"{player.Name} left");
        }

        private void SendMessage(JObject json, IPEndPoint endpoint, Guid sender)
        {
            var (ok, receiver, message, correlation) = json.Unmake<string, string, Guid>("receiver", "message", "correlation_id");
            string name = NameOf(sender);
            if (!ok || name == null) return;

            MessageResponse response;
            if (receiver == "")
            {
                foreach (var connection in players.Keys)
                    net.InvokeFunc("receive_message", Json.Make("type", "world", "sender", name, "message", message), connection);
                response = MessageResponse.Succeeded;
            }
            else if (receiver == name) response = MessageResponse.CantSendToSelf;
            else if (players.FirstOrDefault(p => p.Value.Name == receiver) is var target && target.Value != null)
            {
                net.InvokeFunc("receive_message", Json.Make("type", "pm", "sender", name, "message", message), target.Key);
                response = MessageResponse.Succeeded;
            }
            else response = secrets.ContainsKey(receiver) ? MessageResponse.RecipientOffline : MessageResponse.RecipientNotFound;

            net.InvokeFunc("send_message_callback", Json.Make("receiver", receiver, "message", message, "correlation_id", correlation, "response", (int)response), sender);
        }

        private void RequestPlayerList(JObject json, IPEndPoint endpoint, Guid sender)
        {
            if (NameOf(sender) == null) return;
            ServerChat.I.SendMessageServer($"Players online: {string.Join(", ", players.Values.Select(p => p.Name))}", MessageType.System, sender);
        }
    }
}
