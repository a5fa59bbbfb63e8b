/*
 * Runs the client. The constructor creates the chat object and its slash commands, and OnStart
 * sets up the window, camera, UI, map and a timed loading screen. /login stores a username and a
 * hashed password; /connect then builds the static Net client and subscribes the server's exit,
 * message and send-callback functions. Each new connection is sent an authenticate request with
 * those credentials and GAME_VERSION. Incoming chat and send results go to ChatModule. A lost
 * connection or an exit_reason call writes the reason into the chat, and SoftExit drops Net and
 * clears the scene except for the chat object.
 */
using Client.Components;
using Client.Modules;
using Client.UI;
using GameShared;
using GameShared.Components;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net;
using VikingEngine;
using VikingEngine.MonoGame;
using VikingEngine.Network.Components;
using VikingEngine.Network.Manager;
using VikingEngine.UI;
using JsonHelper;

namespace Client
{
	public class ClientGame : SharedGame
	{
		UILoading loadingUI;
		ChatHandler chatHandler;

		string username;
		string secret;
		/// <summary>
		/// Set only once a client has been built, and never cleared, so after the first successful
		/// connect every later /connect is refused.
		/// </summary>
		bool connected = false;

		/// <summary>
		/// Static so that CameraMovement and ChatModule can reach it as ClientGame.Net. It is null
		/// before /connect and after SoftExit.
		/// </summary>
		public static NetworkManagerClient Net { get; private set; }

		public ClientGame() : base()
		{
			ChatRespectingInput.Setup();
			StartChat();
		}

		private void Net_OnNewConnection(IPEndPoint endpoint, Guid otherId)
		{
			// The credential object is sent as a string nested under "token", next to the version,
			// and only to the connection that just opened.
			var authToken = Json.Make("username", username, "secret", secret);
			Net.InvokeFunc("authenticate",
				Json.Make(
					"token", authToken.ToString(),
					"version", GAME_VERSION
					), otherId);
		}

		private void StartChat()
		{
			chatHandler = new ChatHandlerBuilder().Build().GetComponent<ChatHandler>();
			// SoftExit matches this name to keep the chat object when it clears the scene.
			chatHandler.GameObject.Name = "CHATHANDLER";

			chatHandler.AddCommand("login", Login);
			chatHandler.AddCommand("connect", Connect);
			chatHandler.AddCommand("ql", delegate (ChatHandler chat, string command, string args)
			{
                // "/ql bob" becomes login args "bob test", so the user is "bob" with password
                // "test". It then connects to the fixed host and port below.
                Login(chat, "/login", args + " test");
                Connect(chat, "/connect", "localhost:12537");
			});
			chatHandler.AddCommand("help", ChatHelp);
			chatHandler.AddCommand("pos", ChatPos);
			chatHandler.AddCommand("commands", ChatCommands);
			chatHandler.AddCommand("players", (ChatHandler chat, string command, string args) => {
				// Nothing is asked before /connect or after a disconnect, while Net is null.
				Net?.InvokeFunc("RequestPlayerList", Json.Make(), Net.Receivers);
			});
			chatHandler.AddCommand("killme", (ChatHandler chat, string command, string args) => {
				Player.Local?.GameObject.GetComponent<PlayerStats>().LocalKillMe();
			});
			chatHandler.AddCommand("clear", (ChatHandler chat, string command, string args) => {
				chatHandler.Clear();
			});
			chatHandler.AddCommand("pm", (ChatHandler chat, string command, string args) =>
			{
				string[] split = args.Split(' ');
				if (split.Length < 2)
				{
					chatHandler.AddMessage("Wrong usage: /pm username message...", MessageType.PM);
					return;
				}

				string receiver = split[0];
				// The remaining words are joined again with single spaces, so args "bob hi there"
				// sends "hi there" to "bob".
				string message = string.Join(' ', split.Skip(1));

				ChatModule.SendPrivate(receiver, message, chatHandler.GameObject.GetComponent<ChatClientHandler>().PMCallback);

			});

			SoundPlayer.OnMuteMusic += delegate
			{
				chatHandler.AddMessage("Music toggled! (Press M)", MessageType.System);
			};
			SoundPlayer.OnMuteSound += delegate
            {
                chatHandler.AddMessage("Sound toggled! (Press N)", MessageType.System);
            };

			chatHandler.AddCommand("tp", (ChatHandler chat, string command, string args) =>
			{
				// Needs two numeric arguments and a local player; otherwise nothing moves.
				string[] split = args.Split(' ');
				if (Player.Local == null || split.Length < 2 || !float.TryParse(split[0], out float x) || !float.TryParse(split[1], out float y)) return;
				Player.Local.GameObject.Transform.Position = new Vector2(x, y);
			});

			worldScene.AddGameObject(chatHandler.GameObject);
		}

		void Login(ChatHandler chat, string command, string args) {
			// Net is null until /connect succeeds and again after SoftExit, so after a disconnect
			// /login is accepted again.
			if (Net != null)
			{
				chat.AddMessage("You're already logged in!", MessageType.PM);
				return;
			}

			var split = args.Split(' ');
			if (split.Length < 2)
			{
				chat.AddMessage("Correct usage is: /login [username] [password]", MessageType.PM);
				return;
			}

			username = split[0];

			// Only the CalculateSHA512 result is kept, never the typed password.
			secret = split[1].CalculateSHA512();

			chat.AddMessage("Done! Try connecting using /connect [host name]:[port]", MessageType.Success);

		}

		void Connect(ChatHandler chat, string command, string args) {
			if (connected)
			{
				chat.AddMessage("You can't connect again. Please restart the game.", MessageType.PM);
				return;
			}
			if (username == null || secret == null)
			{
				chat.AddMessage("Please login using /login [username] [password]", MessageType.PM);
				return;
			}

			// "host:port" splits on ':', so an IPv6 literal would not parse here, and a
			// non-numeric port gets the usage line.
			string[] split = args.Split(':');
			if (split.Length < 2 || !int.TryParse(split[1], out int port))
			{
				chat.AddMessage("Correct usage is: /connect [host name]:[port]", MessageType.PM);
				return;
			}

			// A host that can't be found or a port out of range is told in the chat.
			try { Net = new NetworkManagerClient(split[0], port, this); }
			catch (Exception e) when (e is System.Net.Sockets.SocketException || e is ArgumentException)
			{
				chat.AddMessage(e.Message, MessageType.PM);
				return;
			}
			// Handlers are attached only after construction succeeded. connected is set last, so a
			// failed attempt can be retried.
			Net.OnConnectionLost += Net_OnConnectionLost;
			Net.OnNewConnection += Net_OnNewConnection;

			Net.SubscribeFunc("exit_reason", ExitReason);
			Net.SubscribeFunc("receive_message", ReceiveMessage);
			Net.SubscribeFunc("send_message_callback", SendMessageCallback);

			connected = true;
		}

		private void SendMessageCallback(JObject json, IPEndPoint endpoint, Guid otherId)
		{
			(bool ok, string receiver, string message, Guid correlator, int res) = json.Unmake<string, string, Guid, int>("receiver", "message", "correlation_id", "response");

			// The reply is dropped when Unmake reports ok as false. Otherwise the numeric response
			// is cast to MessageResponse and matched to its pending callback by correlation id.
			if (!ok) return;

			ChatModule.Callback(correlator, receiver, message, (MessageResponse)res);
		}

		void ReceiveMessage(JObject json, IPEndPoint endpoint, Guid otherId)
		{
			(bool ok, string type, string sender, string message) = json.Unmake<string, string, string>("type", "sender", "message");

			if (!ok) return;

			// Any type other than "world" or "pm" is ignored.
			if (type == "world")
			{
				ChatModule.ReceiveWorld(sender, message);
			}
			else if (type == "pm")
			{
				ChatModule.ReceivePrivate(sender, message);
			}
		}

		void Net_OnConnectionLost(string reason, IPEndPoint endpoint, Guid otherId)
		{
			WriteExitReason("Your connection to the server was interrupted: " + reason);
			SoftExit();
		}

		void SoftExit()
		{
			// Net is closed and set to null first, so commands that use Net?., such as /players,
			// do nothing afterwards.
			Net?.Close();
			Net = null;

			// Reset scene
			var scene = GetActiveScene();
			foreach (var obj in scene.GameObjects)
			{
				if (obj.Name == "CHATHANDLER") continue;
				scene.RemoveGameObject(obj);
			}
		}

		void WriteExitReason(string reason)
		{
			// The log is cleared first, so the disconnect notice and the reason are the only lines
			// left.
			chatHandler.Clear();
			chatHandler.AddMessage("You have been disconnected from the server", MessageType.PM);
			chatHandler.AddMessage(reason, MessageType.PM);
		}

		void ExitReason(JObject json, IPEndPoint endpoint, Guid otherId)
		{
			(bool ok, string reason) = json.Unmake<string>("exit_reason");
			if (!ok) return;

			WriteExitReason(reason);
			SoftExit();
		}
		public override void OnClosing()
		{
			// Closes any open connection when the window shuts; this is a no-op if the client
			// never connected.
			Net?.Close();

			base.OnClosing();
		}

		public override void OnStart()
		{
			VikingEngineGame.SetWindowSize(1280, 720);
			UISettings.ReferenceFontSize = 67;
			VikingEngineGame.useRenderTarget = true;
			// Drawing goes to a 1920x1080 target, while the window starts at 1280x720 and can be
			// resized.
			VikingEngineGame.RenderTargetSize = new Vector2(1920, 1080);
			VikingEngineGame.AllowUserResize(true);
			VikingEngineGame.I.GameWindow.Title = $"Realm Of The Mad Lad (version {GAME_VERSION})";

			var cameraBuilder = new CameraBuilder();
			GameObject cameraObject = cameraBuilder.Build();
			cameraObject.AddComponent(new CameraMovement(worldScene));
			Camera cameraInst = cameraObject.GetComponent<Camera>();
			// Vector2.One * 20 / 2 is (10, 10), so the 20-unit-high view starts centered on that
			// point.
			cameraInst.Center = Vector2.One * 20 / 2;
			cameraInst.backgroundColor = GameColors.DarkPurple;
			cameraInst.Height = 20;
			cameraInst.SetActive();
			worldScene.AddGameObject(cameraInst.GameObject);

			var uiObject = new GameObject
			{
				Name = "UIManager"
			};
			uiObject.AddComponent(new UIManager());
			worldScene.AddGameObject(uiObject);

			MapGenerator.Generate(worldScene);

			loadingUI = new UILoading();
			worldScene.AddUIElement(loadingUI);
			// The progress is driven only by a timer: 100 steps of 1500 / 100 = 15 ms each, about
			// 1.5 s, showing 1% to 100%. After 100 ms more the screen hides and this thread writes
			// the welcome lines.
			Engine.NewSafeThread(new Action(() =>
			{
				int loadingTicks = 1500;
				for (var i = 0; i < 100; i++)
				{
					loadingUI.SetProgress(i + 1);
					System.Threading.Thread.Sleep(loadingTicks / 100);
				}

				System.Threading.Thread.Sleep(100);
				loadingUI.Enabled = false;
				chatHandler.AddMessage("Welcome to Realm of the Mad Lad!", MessageType.System);
				chatHandler.AddMessage("To connect, type the commands:", MessageType.System);
				chatHandler.AddMessage("/login [login] [password]", MessageType.System);
				chatHandler.AddMessage("/connect [host name]:[port] (default port is 12537)", MessageType.System);

			})).Start();
		}

		void ChatHelp(ChatHandler chat, string command, string args)
		{
			var helpText = @"
How to play:

-Press W,A,S,D To move! M and N to mute.
-Type @username or /pm username to PM a person.
-Left click to shoot.
-Press E to interact with NPCs.
-Type /commands to list all commands.
-Earn gold by killing enemies.
-Buy equipment by talking to NPCs.";
			chat.AddMessage(helpText, MessageType.System);
		}

		void ChatPos(ChatHandler chat, string command, string args)
		{
			if (Player.Local == null) return;
			// "{0:0}" rounds to whole numbers, so an X of 12.6 shows as 13.
			string text = string.Format("Your current position is X: {0:0}, Y: {1:0}", Player.Local.GameObject.Transform.Position.X, Player.Local.GameObject.Transform.Position.Y);
			chat.AddMessage(text, MessageType.System);
		}

		void ChatCommands(ChatHandler chat, string command, string args)
		{
			// Each registered command name gets a leading slash, as in "Commands: /login,
			// /connect".
			string text = $"Commands: {string.Join(", ", chat.Commands.Select(c => $"/{c}"))}";
			chat.AddMessage(text, MessageType.System);
		}
	}
}
