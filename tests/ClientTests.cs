/*
 * Client-side tests that build a ClientGame on TestProvider and drive it only through simulated
 * keys, mouse state and ticks, reading results back from the drawn text. Client() clears the
 * static Net and Player.Local, lets the provider create the game, ticks once and fetches the
 * ChatHandler from the single CHATHANDLER object. AddHud adds a UIManager for tests that need the
 * gold counter or the Logout button. Press gives each key its own tick, and Screen draws one frame
 * and joins every drawn text piece into one string. ChatRespectingInput.ChatMode is static, and
 * the chat test sets it directly before running a line.
 */
using System.Linq;
using Client;
using Client.Components;
using Client.Modules;
using Client.UI;
using GameShared;
using GameShared.Components;
using VikingEngine;
using VikingEngine.UI;
using Xunit;

namespace Tests
{
    public class ClientTests
    {
        /// <summary>
        /// A ClientGame on the test screen, with no connection left from another test.
        /// </summary>
        static (TestProvider, ClientGame, ChatHandler) Client()
        {
            // Both are static properties, so null is passed as the target; the local player is
            // cleared as well as the connection.
            typeof(ClientGame).GetProperty("Net").SetValue(null, null);
            typeof(Player).GetProperty("Local").SetValue(null, null);
            ClientGame game = null;
            // The factory assigns to the captured local, so the helper gets the very instance the
            // provider builds.
            var provider = TestProvider.Start(() => game = new ClientGame(), runOnStart: false);
            // One tick runs before the search; Single throws unless exactly one object is named
            // CHATHANDLER.
            provider.Tick();
            var chat = game.GetActiveScene().GameObjects.Single(g => g.Name == "CHATHANDLER").GetComponent<ChatHandler>();
            return (provider, game, chat);
        }

        static void AddHud(ClientGame game)
        {
            var ui = new GameObject { Name = "UIManager" };
            ui.AddComponent(new UIManager());
            game.GetActiveScene().AddGameObject(ui);
        }

        static string Screen(TestProvider provider)
        {
            provider.Frame();
            // Pieces are joined with no separator, so an assertion can span neighbouring elements,
            // as "Gold: 100gLogout" does below.
            return string.Concat(provider.Texts.Select(t => t.text));
        }

        static void Press(TestProvider provider, params Keys[] keys)
        {
            foreach (var key in keys)
            {
                // Each key is added and then ticked alone, so a sequence reaches the game one key
                // per frame and in order; held modifiers go through input.Held instead.
                provider.input.Pressed.Add(key);
                provider.Tick();
            }
        }

        [Fact]
        public void The_loading_screen_covers_everything_and_counts_up()
        {
            var (provider, game, chat) = Client();
            var loading = new UILoading();
            game.GetActiveScene().AddUIElement(loading);
            loading.SetProgress(57);
            // Spaces are stripped so the check does not depend on how the percentage is spaced; a
            // progress of 150 is expected to show as 100%.
            Assert.Contains("Loading57%", Screen(provider).Replace(" ", ""));
            loading.SetProgress(150);
            Assert.Contains("Loading100%", Screen(provider).Replace(" ", ""));
            // The loading screen is expected to span the whole canvas and to draw above the chat
            // window.
            Assert.Equal(UISettings.CanvasResolution, loading.CanvasSize);
            Assert.True(loading.LayerDepth > chat.ChatWindow.LayerDepth);
        }

        [Fact]
        public void Chat_input_types_with_shift_capslock_altgr_and_backspace_masks_the_password_and_runs_the_line()
        {
            var (provider, game, chat) = Client();
            Press(provider, Keys.Enter);
            Assert.True(ChatRespectingInput.ChatMode);

            // Shift held over D7 is expected to type the slash of "/login"; after x and Back, the
            // password "pw" shows as two asterisks.
            provider.input.Held.Add(Keys.LeftShift);
            Press(provider, Keys.D7);
            provider.input.Held.Clear();
            Press(provider, Keys.L, Keys.O, Keys.G, Keys.I, Keys.N, Keys.Space, Keys.A, Keys.L, Keys.Space, Keys.P, Keys.W, Keys.X, Keys.Back);
            Assert.Contains("/login al **_", Screen(provider));

            // Escape leaves chat mode, and the unsent line is no longer drawn.
            Press(provider, Keys.Escape);
            Assert.False(ChatRespectingInput.ChatMode);
            Assert.DoesNotContain("/login", Screen(provider));

            Press(provider, Keys.Enter, Keys.CapsLock, Keys.H, Keys.CapsLock, Keys.I);
            // With Control and Right Alt held, D2 is expected to type "@" and A to add nothing.
            provider.input.Held.UnionWith(new[] { Keys.LeftControl, Keys.RightAlt });
            Press(provider, Keys.D2, Keys.A);
            provider.input.Held.Clear();
            Assert.Contains("Hi@_", Screen(provider));

            // ChatMode and the input text are set directly; Enter then runs "/clear", which leaves
            // chat mode and empties the input.
            ChatRespectingInput.ChatMode = true;
            var input = chat.GameObject.GetComponent<ChatInput>();
            input.CurrentText = "/clear";
            Press(provider, Keys.Enter);
            Assert.False(ChatRespectingInput.ChatMode);
            Assert.Equal("", input.CurrentText);
        }

        [Fact]
        public void Local_commands_answer_in_the_chat()
        {
            var (provider, game, chat) = Client();
            // TriggerCommand runs a command without typing it; each answer is read from the next
            // drawn frame.
            chat.TriggerCommand("/help");
            Assert.Contains("How to play:", Screen(provider));
            chat.TriggerCommand("/commands");
            Assert.Contains("Commands: /login, /connect, /ql, /help", Screen(provider));
            chat.TriggerCommand("/nothing");
            Assert.Contains("Unknown command /nothing", Screen(provider));
            // After "/clear" the earlier "Unknown command" line is no longer drawn.
            chat.TriggerCommand("/clear");
            Assert.DoesNotContain("Unknown", Screen(provider));

            // Connecting before a login only asks for one, and "/login" with a single argument
            // gets the usage line.
            chat.TriggerCommand("/connect localhost:1");
            Assert.Contains("Please login using /login [username] [password]", Screen(provider));
            chat.TriggerCommand("/login alice");
            Assert.Contains("Correct usage is: /login [username] [password]", Screen(provider));
            chat.TriggerCommand("/login alice secret");
            Assert.Contains("Done! Try connecting using /connect [host name]:[port]", Screen(provider));
            chat.TriggerCommand("/clear");
            // A port that is not a number or is missing gets the usage line; 99999 is a number but
            // out of range, and the chat shows an exception text naming the 'port' parameter.
            chat.TriggerCommand("/connect localhost:port");
            Assert.Contains("Correct usage is: /connect [host name]:[port]", Screen(provider));
            chat.TriggerCommand("/connect localhost");
            Assert.Contains("Correct usage is: /connect [host name]:[port]", Screen(provider));
            chat.TriggerCommand("/connect localhost:99999");
            Assert.Contains("(Parameter 'port')", Screen(provider));

            // Before a connection and a player: nothing is sent or moved, and a message that
            // reaches a chat not yet started is not shown.
            chat.TriggerCommand("/players");
            chat.TriggerCommand("/pos");
            chat.TriggerCommand("/killme");
            chat.TriggerCommand("/tp 1 2");
            chat.GameObject.GetComponent<ChatClientHandler>().ParseAndSendMessage("hi");
            new ChatHandlerBuilder().Build();
            ChatModule.ReceiveWorld("bob", "early");
            Assert.Contains("[bob]: early", Screen(provider));
            // Net is still null after every command above, so none of them opened a connection.
            Assert.Null(ClientGame.Net);
        }

        [Fact]
        public void The_gold_counter_counts_to_the_new_gold_and_back_to_where_it_rested()
        {
            var (provider, game, chat) = Client();
            AddHud(game);
            var player = new GameObject();
            player.AddTag("local_player");
            var stats = player.AddComponent(new PlayerStats { Enabled = false });
            game.GetActiveScene().AddGameObject(player);
            provider.Tick();
            // Gold 100 and two ticks give the resting value; after a jump to 180 and 60 ticks the
            // counter is expected mid-way at 120 with the +80 gain beside it.
            stats.Gold = 100;
            provider.Tick(2);
            stats.Gold = 180;
            provider.Tick(60);
            Assert.Contains("Gold: 120g+80g", Screen(provider));
            // Dropping back to 100 and waiting 300 ticks leaves a plain "100g", directly followed
            // by the Logout text.
            stats.Gold = 100;
            provider.Tick(300);
            Assert.Contains("Gold: 100gLogout", Screen(provider));
        }

        [Fact]
        public void M_and_N_toggle_music_and_sound_with_a_notice()
        {
            var (provider, game, chat) = Client();
            Press(provider, Keys.M);
            // Each toggle is expected to show a notice naming its key.
            Assert.Contains("Music toggled! (Press M)", Screen(provider));
            Press(provider, Keys.N);
            Assert.Contains("Sound toggled! (Press N)", Screen(provider));
        }

        [Fact]
        public void The_logout_button_closes_the_game()
        {
            var (provider, game, chat) = Client();
            AddHud(game);
            provider.Tick();
            Assert.Contains("Logout", Screen(provider));
            // The test expects this point to lie on the Logout button; the button stays held for
            // two ticks before Exited is checked.
            provider.input.Mouse_ = new Vector2(1790, 1020);
            provider.input.LeftDown = true;
            provider.Tick(2);
            provider.input.LeftDown = false;
            Assert.True(provider.Exited);
        }
    }
}
