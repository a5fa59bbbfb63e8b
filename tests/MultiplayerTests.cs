/*
 * Runs a real game server and a windowed-style client game in one engine over loopback, then
 * drives the client through its own chat commands, keys and mouse to check login, chat, movement,
 * combat, respawn, shops and disconnects end to end. Realm builds both sides, and every Step ticks
 * the engine for the server scene and then updates the client scene. Tests read the client side
 * and reach the server side through OnServer and Net. The shared ServerChat.I static is parked at
 * null while the client starts, and put back to the server's instance after the client's copy has
 * run a few frames. Bare extra clients from Other stand in for further players.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Client;
using Client.Components;
using GameServer;
using GameShared;
using GameShared.Components;
using GameShared.JsonContentLoader;
using JsonHelper;
using Newtonsoft.Json.Linq;
using VikingEngine;
using VikingEngine.Network.Manager;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The server stand-in and a ClientGame in one engine over loopback: the server's scene is
    /// the engine's, the client's is updated after it every frame. ServerChat.I is one static, so
    /// once the client's copy has started and its chat has found it, I goes back to the server's.
    /// </summary>
    class Realm : IDisposable
    {
        /// <summary>
        /// Owns the engine and the input, text and frame hooks that the tests drive and read.
        /// </summary>
        public readonly TestProvider provider;
        public readonly ServerGame server;
        public readonly ClientGame client;
        public readonly ChatHandler chat;
        /// <summary>
        /// Each Realm takes its own free UDP port, so the server and any clients in one test don't
        /// collide with a previous test's sockets.
        /// </summary>
        public readonly int port = Loopback.FreePort();
        public readonly Camera camera;
        /// <summary>
        /// The server's ServerChat, kept aside so Step can restore ServerChat.I to it once the
        /// client's copy has been found.
        /// </summary>
        private ServerChat serverChat;
        /// <summary>
        /// Counts Steps during which ServerChat.I held a ServerChat other than the server's; it
        /// stops growing once the server's is restored, and Login waits for it to pass 2.
        /// </summary>
        private int chatFrames;
        /// <summary>
        /// Bare clients made by Other, kept so Dispose can close their sockets.
        /// </summary>
        private readonly List<NetworkManagerClient> others = new List<NetworkManagerClient>();

        public Realm()
        {
            // Clears the static ClientGame.Net through reflection, so a connection left from an
            // earlier test can't be mistaken for this one's.
            typeof(ClientGame).GetProperty("Net").SetValue(null, null);
            ServerChat.I = null;
            // The server game is built inside the engine's start, so the engine's active game is
            // the server and its scene is the one the engine ticks.
            provider = TestProvider.Start(() => new ServerGame(port));
            server = (ServerGame)Engine.I.Game;
            // One tick lets the server scene start, which sets ServerChat.I to the server's chat;
            // it is saved and cleared before the client is built.
            provider.Tick();
            serverChat = ServerChat.I;
            ServerChat.I = null;
            client = new ClientGame();
            ClientScene = client.GetActiveScene();
            // The client scene gets a camera of its own, so UI draws and WorldPosToScreen work
            // against it.
            camera = new CameraBuilder().Build().GetComponent<Camera>();
            camera.SetActive();
            ClientScene.AddGameObject(camera.GameObject);
            // Expects exactly one object named CHATHANDLER in the client scene; Single throws if
            // there are none or several.
            chat = ClientScene.GameObjects.Single(g => g.Name == "CHATHANDLER").GetComponent<ChatHandler>();
            // One Step lets the client scene start its objects before any test sends commands.
            Step();
        }

        public Scene ServerScene => server.GetActiveScene();
        public Scene ClientScene { get; }
        /// <summary>
        /// Finds the server's network manager through the first ServerChat in the server scene;
        /// throws if the server scene has none.
        /// </summary>
        public NetworkManagerServer Net => (NetworkManagerServer)ServerScene.GameObjects.Select(g => g.GetComponent<ServerChat>()).First(c => c != null).Manager;

        /// <summary>
        /// Advances one frame on both sides: the engine tick for the server, then the client
        /// scene's Update, then the ServerChat.I hand-back check.
        /// </summary>
        public void Step()
        {
            provider.Tick();
            ClientScene.Update();
            if (ServerChat.I != null && ServerChat.I != serverChat && ++chatFrames > 2) ServerChat.I = serverChat;
        }

        /// <summary>
        /// Polls on the wall clock, not in game frames: each pass Steps, then tests the condition,
        /// then sleeps 2 ms so UDP datagrams can arrive. Returns false when the time runs out; with
        /// seconds at 0 or less it returns false without stepping.
        /// </summary>
        public bool Until(Func<bool> condition, double seconds = 5)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Step();
                if (condition()) return true;
                System.Threading.Thread.Sleep(2);
            }
            return false;
        }

        /// <summary>
        /// Counts gameSeconds as 60 Steps each, so Wait(1.5) runs 90 Steps with a 1 ms sleep after
        /// each.
        /// </summary>
        public void Wait(double gameSeconds) { for (int i = 0; i < gameSeconds * 60; i++) { Step(); System.Threading.Thread.Sleep(1); } }

        /// <summary>
        /// Logs in through the client's own chat commands and waits for the local player.
        /// </summary>
        public PlayerStats Login(string name, string password = "pw")
        {
            // Both lines go through the chat's command handling, exactly as a player would type
            // them; the connect targets this realm's port.
            chat.TriggerCommand($"/login {name} {password}");
            chat.TriggerCommand($"/connect 127.0.0.1:{port}");
            // The player's gear comes in a sync of its own, a frame after the player.
            Assert.True(Until(() => Player.Local?.GameObject.Scene == ClientScene && Player.Local.GameObject.Name == name && chatFrames > 2
                && Player.Local.GameObject.GetComponent<PlayerStats>().Hp > 0));
            // Returns the client-side stats; the server's copy is reached with OnServer.
            return Player.Local.GameObject.GetComponent<PlayerStats>();
        }

        /// <summary>
        /// Replicated objects keep the same ID on both sides, so this finds the server's
        /// counterpart; the lookup gives null if the server has no such object.
        /// </summary>
        public GameObject OnServer(GameObject clientObject) => ServerScene.FindObjectById(clientObject.ID);

        /// <summary>
        /// A second player without a window: a bare client that authenticates and collects what
        /// it is sent.
        /// </summary>
        public NetworkManagerClient Other(string name, string password, List<string> received, string version = SharedGame.GAME_VERSION)
        {
            // A TestGame gives the bare client a scene of its own to receive objects into, apart
            // from the client game under test.
            var game = new TestGame();
            var other = new NetworkManagerClient("127.0.0.1", port, game);
            others.Add(other);
            // The token is itself a JSON object sent as a string inside the outer object; it is
            // sent to the id of each new connection, which is the server.
            other.OnNewConnection += (ep, id) => other.InvokeFunc("authenticate",
                Json.Make("token", Json.Make("username", name, "secret", password).ToString(), "version", version), id);
            // Each chat message is recorded as "type sender: message", for example "pm alice:
            // psst", so a test can compare whole lines.
            other.SubscribeFunc("receive_message", (json, ep, id) => received.Add($"{json["type"]} {json["sender"]}: {json["message"]}"));
            // Recorded as "exit" plus the reason text, which lets tests match on StartsWith.
            other.SubscribeFunc("exit_reason", (json, ep, id) => received.Add($"exit {json["exit_reason"]}"));
            return other;
        }

        /// <summary>
        /// Calls the provider's Frame, then draws the client UI into it and joins every recorded
        /// text with no separator, so assertions search substrings across chat lines.
        /// </summary>
        public string ChatText()
        {
            provider.Frame();
            ClientScene.DrawUI(provider);
            return string.Concat(provider.Texts.Select(t => t.text));
        }

        /// <summary>
        /// Closes the client game's connection first (it may already be null after a disconnect),
        /// then the bare clients, then the server's manager found through Net.
        /// </summary>
        public void Dispose()
        {
            ClientGame.Net?.Close();
            foreach (var other in others) other.Close();
            Net.Close();
        }
    }

    public class MultiplayerTests
    {
        [Fact]
        public void Login_and_connect_spawn_the_player_with_the_welcome_line()
        {
            using var realm = new Realm();
            var stats = realm.Login("alice");
            // A fresh login spawns at the shared spawn point with starting gear dagger and leather
            // and 100 Hp.
            Assert.Equal(SharedGame.SpawnPoint, stats.GameObject.Transform.Position);
            Assert.Equal(("dagger", "leather", 100), (stats.WeaponId, stats.ArmorId, stats.Hp));
            var tag = stats.GameObject.GetComponent<NameTag>();
            // Reads NameTag's non-public fields by name, so a renamed field breaks this test.
            object TagField(string name) => typeof(NameTag).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tag);
            // The tag text updates after the stats arrive, so it is polled until it shows the
            // name, Hp, and level line.
            Assert.True(realm.Until(() => ((VikingEngine.UI.Elements.UIText)TagField("uiText")).Text == "alice (100 HP)\nlvl 1:1"));
            Assert.Equal("sprites/weapons/dagger", ((VikingEngine.UI.Elements.UIImage)TagField("uiIcon")).ImageName);
            Assert.True(stats.GameObject.HasTag("local_player"));
            // A NameTag built with an icon serializes the icon sprite and color under "data", with
            // the color as its HexRGBA string.
            var iconTag = new NameTag("bob", GameColors.White, "sprites/weapons/bow", GameColors.Red).SerializeComponent()["data"];
            Assert.Equal(("sprites/weapons/bow", GameColors.Red.HexRGBA), ((string)iconTag["IconSprite"], (string)iconTag["IconColor"]));
            Assert.True(realm.Until(() => realm.ChatText().Contains("Welcome to Realm of the Mad Lad (version vSA1.1.1)!")));
            // After login the static ClientGame.Net stays set with a live server connection.
            Assert.NotNull(ClientGame.Net.ServerConnection);
        }

        [Fact]
        public void World_chat_private_messages_and_the_player_list()
        {
            using var realm = new Realm();
            realm.Login("alice");
            var bobGot = new List<string>();
            var bob = realm.Other("bob", "pw", bobGot);
            var carol = realm.Other("carol", "pw", new List<string>());
            // Waits until the server counts three players, the windowed client and both bare ones,
            // then closes one of them so it is a known but offline recipient.
            Assert.True(realm.Until(() => realm.ServerScene.FindObjectsByTag("player").Length == 3));
            carol.Close();
            Assert.True(realm.Until(() => realm.ServerScene.FindObjectsByTag("player").Length == 2));

            var input = realm.chat.GameObject.GetComponent<ChatClientHandler>();
            // A line starting with "@name" is sent as a private message to that name.
            input.ParseAndSendMessage("hello all");
            input.ParseAndSendMessage("@bob psst");
            realm.chat.TriggerCommand("/pm alice me");
            realm.chat.TriggerCommand("/pm nobody x");
            realm.chat.TriggerCommand("/pm carol x");
            realm.chat.TriggerCommand("/players");
            // The player list is answered last, so once it shows, the earlier replies are expected
            // to be on screen as well.
            Assert.True(realm.Until(() => realm.ChatText().Contains("Players online: alice, bob")));
            var text = realm.ChatText();
            Assert.Contains("[alice]: hello all", text);
            Assert.Contains("To [bob]: psst", text);
            Assert.Contains("Can't send pm to yourself.", text);
            Assert.Contains("Recipient 'nobody' not found.", text);
            Assert.Contains("Recipient 'carol' isn't online and won't receive your message.", text);
            // The bare client gets only the world line and the one private message; the refused
            // /pm lines never reach it.
            Assert.Equal(new[] { "world alice: hello all", "pm alice: psst" }, bobGot);
        }

        [Fact]
        public void WASD_moves_the_player_on_both_sides_until_a_tree_blocks_it_and_pos_and_tp_work()
        {
            using var realm = new Realm();
            var player = realm.Login("alice").GameObject;
            // Generates the map into the client scene too, so the client's movement runs against
            // the same map content.
            MapGenerator.Generate(realm.ClientScene);
            realm.chat.TriggerCommand("/tp 56 31");
            realm.provider.input.Held.Add(Keys.S);
            // Holds S for 90 Steps, then releases it.
            realm.Wait(1.5);
            realm.provider.input.Held.Clear();
            // Waits until the server's copy of the player stands exactly where the client's does,
            // so both sides agree on the final spot.
            Assert.True(realm.Until(() => realm.OnServer(player).Transform.Position == player.Transform.Position));
            Assert.Equal(56, player.Transform.Position.X);
            // The player stops with Y just under 33; /pos reports it as 33.
            Assert.InRange(player.Transform.Position.Y, 32.9f, 33f);
            realm.chat.TriggerCommand("/pos");
            Assert.Contains("Your current position is X: 56, Y: 33", realm.ChatText());
        }

        [Fact]
        public void Shots_hurt_an_enemy_kill_it_and_pay_its_attacker()
        {
            using var realm = new Realm();
            var stats = realm.Login("alice");
            // Picks the last zone whose enemy content id is "slime" and takes the first enemy it
            // holds on the server side.
            var slimeZone = MapGenerator.GetZones().Last(z => z.enemyContent.id == "slime");
            var slime = slimeZone.GetEnemies().First();
            var serverPlayer = realm.OnServer(stats.GameObject);
            var gold = new List<int>();
            // Records every gold value the client stats report, so the first positive one can be
            // checked against the slime's drop.
            stats.OnGoldChange += g => gold.Add(g);
            // The left button stays down for the whole loop, so shots keep firing while the player
            // is moved.
            realm.provider.input.LeftDown = true;
            bool dead = realm.Until(() =>
            {
                // Stand beside the slime and aim at it, as a player would.
                var target = realm.ClientScene.FindObjectById(slime.GameObject.ID);
                // The client copy is gone once the slime is destroyed; the loop ends only when the
                // server object has also left its scene.
                if (target == null) return slime.GameObject.Scene == null;
                var spot = target.Transform.Position + Vector2.Up * 2;
                // Both copies of the player are moved each Step, so the client and server agree on
                // where the shots start.
                stats.GameObject.Transform.Position = spot;
                serverPlayer.Transform.Position = spot;
                realm.camera.Center = spot;
                // Hp is refilled on both sides every Step, so the slime can't kill the player
                // during the up to 20 seconds this loop may run.
                stats.Hp = serverPlayer.GetComponent<PlayerStats>().Hp = 100;
                // Converts the slime's world position to screen space with the client camera,
                // which is how the client aims at the mouse.
                realm.provider.input.Mouse_ = realm.camera.WorldPosToScreen(target.Transform.Position);
                return false;
            }, 20);
            realm.provider.input.LeftDown = false;
            Assert.True(dead);
            Assert.True(realm.Until(() => stats.Gold > 0));
            // Shots still in flight may finish off another slime later; the first pay is this one's.
            Assert.Equal(JsonContent.Enemies["slime"].GoldDrop, gold.First(g => g > 0));
        }

        [Fact]
        public void Killme_respawns_with_half_the_gold_and_a_heart_heals()
        {
            using var realm = new Realm();
            var stats = realm.Login("alice");
            // Stats are changed on the server and pushed with Net.Sync, so the client sees what
            // the server decided.
            var serverStats = realm.OnServer(stats.GameObject).GetComponent<PlayerStats>();
            serverStats.Gold = 7;
            serverStats.Hp = 40;
            realm.Net.Sync(serverStats);
            Assert.True(realm.Until(() => stats.Hp == 40));

            realm.chat.TriggerCommand("/tp 47 31");
            // Holding D from this teleport is expected to reach a healing pickup that raises Hp
            // from 40 back to 100.
            realm.provider.input.Held.Add(Keys.D);
            Assert.True(realm.Until(() => stats.Hp == 100));
            realm.provider.input.Held.Clear();
            Assert.True(realm.Until(() => realm.ChatText().Contains("Your health is fully restored.")));
            // Lets the server's answer to the stop arrive first, as it does while a player types.
            realm.Wait(0.5);

            realm.chat.TriggerCommand("/killme");
            // Dying with 7 gold loses 4 and leaves 3: the loss rounds the half up.
            Assert.True(realm.Until(() => stats.Gold == 3));
            Assert.True(realm.Until(() => realm.ChatText().Contains("alice has died.")));
            Assert.Contains("You lost 4 gold (half of what you had).", realm.ChatText());
            // The server moves the player back to spawn at once, while the client copy follows
            // only after a later sync, hence the wait on the client side.
            Assert.Equal(SharedGame.SpawnPoint, realm.OnServer(stats.GameObject).Transform.Position);
            Assert.True(realm.Until(() => stats.GameObject.Transform.Position == SharedGame.SpawnPoint));
        }

        [Fact]
        public void A_merchant_refuses_too_little_gold_sells_the_item_and_offers_the_enchanted_one()
        {
            using var realm = new Realm();
            var stats = realm.Login("alice");
            MapGenerator.Generate(realm.ClientScene);
            var npcs = realm.ClientScene.FindObjectsByTag("npc");
            // Each merchant's item arrives after the map is generated, so the test waits until
            // every NPC has one before choosing merchants by item id.
            Assert.True(realm.Until(() => npcs.All(n => n.GetComponent<NPCBehaviour>().Item != null)));
            var chainSeller = npcs.First(n => n.GetComponent<NPCBehaviour>().Item.id == "chain");
            var leatherSeller = npcs.First(n => n.GetComponent<NPCBehaviour>().Item.id == "leather");
            var serverStats = realm.OnServer(stats.GameObject).GetComponent<PlayerStats>();

            // Stands one unit along Vector2.Down from the merchant on both sides and presses E for
            // a single Step, which opens or refreshes its shop.
            void Visit(GameObject npc)
            {
                var spot = npc.Transform.Position + Vector2.Down;
                stats.GameObject.Transform.Position = spot;
                realm.OnServer(stats.GameObject).Transform.Position = spot;
                realm.provider.input.Pressed.Add(Keys.E);
                realm.Step();
            }
            // Clicks the open shop's button where it is drawn, as a player would. Server and client
            // share this engine, so each merchant's shop stands in both scenes; the open one is used.
            void Click(GameObject npc, string button)
            {
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                // Matches the NPCBehaviour by reference to the visited merchant's Item, then reads
                // each match's non-public shop field and takes the first enabled one.
                var shop = realm.ServerScene.GameObjects.Concat(realm.ClientScene.GameObjects)
                    .Select(g => g.GetComponent<NPCBehaviour>()).Where(b => b?.Item == npc.GetComponent<NPCBehaviour>().Item)
                    .Select(b => (UIShop)typeof(NPCBehaviour).GetField("shop", flags).GetValue(b)).First(s => s.Enabled);
                // Reads the named button from the shop's non-public fields and clicks the centre
                // of its ScreenRect for one Step.
                var rect = ((VikingEngine.UI.Elements.UIButton)typeof(UIShop).GetField(button, flags).GetValue(shop)).ScreenRect;
                realm.provider.input.Mouse_ = rect.Position + rect.Size / 2;
                realm.provider.input.LeftDown = true;
                realm.Step();
                realm.provider.input.LeftDown = false;
            }
            Visit(chainSeller);
            // With the starting gold, the chain merchant's offer is refused.
            Assert.Contains("Can't afford", realm.ChatText());

            serverStats.Gold = 60;
            realm.Net.Sync(serverStats);
            // Each purchase below costs 10 in this data, so gold goes 60, 50, 40, 30, 20, then 10.
            Assert.True(realm.Until(() => stats.Gold == 60));
            // With the Short Bow and Leather Armor, the dagger is offered and sold at the bow's level.
            var bowSeller = npcs.First(n => n.GetComponent<NPCBehaviour>().Item.id == "bow");
            Visit(bowSeller);
            Click(bowSeller, "buyButton");
            Assert.True(realm.Until(() => stats.WeaponId == "bow" && stats.Gold == 50));
            var daggerSeller = npcs.First(n => n.GetComponent<NPCBehaviour>().Item.id == "dagger");
            Visit(daggerSeller);
            Click(daggerSeller, "enchantedBuyButton");
            // An enchanted purchase gets a composite id of the bought item, "@enchanted_from@",
            // and the item it replaced.
            Assert.True(realm.Until(() => stats.WeaponId == "dagger@enchanted_from@bow"));
            Assert.Equal((40, 2), (stats.Gold, stats.Weapon.level));

            Visit(chainSeller);
            Click(chainSeller, "buyButton");
            Assert.True(realm.Until(() => stats.ArmorId == "chain"));
            Assert.Equal(30, stats.Gold);
            Assert.True(realm.Until(() => realm.ChatText().Contains("You bought Chain Mail from")));
            Assert.Contains("Chain Mail", realm.ChatText());

            // E twice, then one click: one offer on the panel, one charge.
            Visit(leatherSeller);
            Visit(leatherSeller);
            Assert.Contains("Buy as lvl 2", realm.ChatText());
            Click(leatherSeller, "enchantedBuyButton");
            Assert.True(realm.Until(() => stats.ArmorId == "leather@enchanted_from@chain"));
            realm.Wait(0.5);
            // The enchanted leather takes the chain's level, which gives 200 MaxHp.
            Assert.Equal((20, 200), (stats.Gold, stats.MaxHp));

            // Enchanting the enchanted armor again keeps the level it was sold at.
            Visit(leatherSeller);
            Click(leatherSeller, "enchantedBuyButton");
            Assert.True(realm.Until(() => stats.Gold == 10));
            Assert.Equal(("leather@enchanted_from@chain", 200), (stats.ArmorId, stats.MaxHp));

            // With no armor the panel opens with no enchanted offer, and an enchanted buy is refused.
            serverStats.ArmorId = "";
            realm.Net.Sync(serverStats);
            Assert.True(realm.Until(() => stats.Armor == null));
            Visit(leatherSeller);
            Assert.DoesNotContain("Buy as lvl", realm.ChatText());
            // No enchanted button is shown, so the buy is asked for directly; the server leaves
            // both gold and armor as they were.
            stats.LocalBuy(leatherSeller.GetComponent<NPCBehaviour>(), true);
            realm.Wait(0.5);
            Assert.Equal((10, ""), (stats.Gold, stats.ArmorId));
        }

        [Fact]
        public void A_wrong_password_or_version_gets_the_exit_reason_and_a_stopped_server_the_disconnect_lines()
        {
            using var realm = new Realm();
            var got = new List<string>();
            // The first bare client is accepted and becomes the only player, which is why the
            // later local login with "pw" is refused as a wrong password.
            realm.Other("alice", "other", got);
            // A mismatched version is refused with an exit reason, and it gives the only line
            // recorded.
            realm.Other("bob", "pw", got, version: "v0");
            Assert.True(realm.Until(() => got.Count == 1 && realm.ServerScene.FindObjectsByTag("player").Length == 1));
            Assert.StartsWith("exit Wrong version", got[0]);

            realm.chat.TriggerCommand("/login alice pw");
            realm.chat.TriggerCommand($"/connect 127.0.0.1:{realm.port}");
            Assert.True(realm.Until(() => realm.ChatText().Contains("Wrong password.")));
            Assert.Contains("You have been disconnected from the server", realm.ChatText());
            // A refused login tears the client connection down, leaving ClientGame.Net null.
            Assert.Null(ClientGame.Net);
        }

        [Fact]
        public void Stopping_the_server_shows_the_disconnect_lines()
        {
            using var realm = new Realm();
            realm.Login("alice");
            // Closes the server's manager directly; the client is expected to report the
            // interruption and drop its connection.
            realm.Net.Close();
            Assert.True(realm.Until(() => realm.ChatText().Contains("Your connection to the server was interrupted: Server closed.")));
            Assert.Null(ClientGame.Net);
        }
    }
}
