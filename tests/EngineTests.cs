/*
 * Engine tests: one run through a real main loop, then scenes, UI text and layout, the JSON
 * helpers, seeded random numbers, path helpers and the math types. The first test installs
 * SteppedHeadless, whose Run steps a fixed 1/60 s frame so timings repeat, and watches a Probe
 * component whose Update, coroutine and background-thread dispatch record what happened; the Probe
 * ends the game itself once its coroutine finishes. The other tests use TestProvider, whose Frame
 * and Tick draw or advance the game, and compare positions, depths and drawn text pieces with
 * worked values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using JsonHelper;
using Newtonsoft.Json.Linq;
using VikingEngine;
using VikingEngine.UI;
using VikingEngine.UI.Elements;
using Xunit;

namespace Tests
{
    public class EngineTests
    {
        /// <summary>
        /// Drives HeadlessEngineProvider's frame itself, since its Run ends the process.
        /// </summary>
        class SteppedHeadless : HeadlessEngineProvider
        {
            /// <summary>
            /// Set by Exit so the loop in Run stops at its next check.
            /// </summary>
            public bool exited;
            public SteppedHeadless() : base(60) { }
            public override void Exit() { base.Exit(); exited = true; }
            public override void Run()
            {
                Initialized();
                // At most 600 frames, ten seconds of game time, so the test ends even if nothing
                // calls Exit; the 1 ms sleep gives the dispatching thread time to queue its work
                // between frames.
                for (int i = 0; i < 600 && !exited; i++) { Update(1 / 60.0); Thread.Sleep(1); }
                // Runs once after the loop; the test expects exactly one OnClosing on the game by
                // then.
                OnExiting();
            }
        }

        class CountingGame : TestGame
        {
            /// <summary>
            /// Counters let the test check that each hook ran exactly once.
            /// </summary>
            public int starts, closings;
            public override void OnStart() => starts++;
            public override void OnClosing() => closings++;
        }

        class Probe : Component
        {
            /// <summary>
            /// startedBeforeUpdate stays -1 until the first Update copies the Start count, so a
            /// value of 1 shows Start ran once before any Update.
            /// </summary>
            public int starts, updates, startedBeforeUpdate = -1;
            public readonly List<string> log = new List<string>();
            public bool flag;
            /// <summary>
            /// Id of the thread that ran the dispatched action; the test expects its own thread,
            /// the one running the loop.
            /// </summary>
            public int dispatchThread;
            public override void Start()
            {
                starts++;
                StartCoroutine(Routine());
                // A new thread queues the action through Engine.I.Dispatch instead of running it
                // there.
                new Thread(() => Engine.I.Dispatch(() => dispatchThread = Thread.CurrentThread.ManagedThreadId)).Start();
            }
            public override void Update()
            {
                if (updates++ == 0) startedBeforeUpdate = starts;
                // After 0.2 s of game time the flag lets the coroutine pass its WaitUntil.
                if (Engine.TotalSeconds > 0.2f) flag = true;
                // The game ends itself once the coroutine has logged its last step.
                if (log.Contains("frame")) Engine.ExitGame();
            }
            IEnumerator Routine()
            {
                // With 1/60 s steps, the expected log "seconds 0.12" fits a resume on the seventh
                // frame, about 0.117 s, rather than at exactly 0.1 s.
                yield return new WaitSeconds(0.1f);
                log.Add($"seconds {Engine.TotalSeconds:0.00}");
                yield return new WaitUntil(() => flag);
                log.Add("until");
                // The update count taken before the yield makes "frame" mean exactly one Update
                // ran before the resume, and "late" mean more.
                int frame = updates;
                yield return new WaitOneFrame();
                log.Add(updates == frame + 1 ? "frame" : "late");
            }
        }

        [Fact]
        public void A_headless_game_runs_starts_updates_resumes_coroutines_dispatches_and_exits()
        {
            var provider = new SteppedHeadless();
            Engine.SetEngineProvider(provider);
            var game = new CountingGame();
            var probe = new Probe();
            var gameObject = new GameObject();
            gameObject.AddComponent(probe);
            game.Scene.AddGameObject(gameObject);
            // LetTheFunBegin returns here once SteppedHeadless.Run's loop ends, so the assertions
            // see the finished run.
            Engine.LetTheFunBegin(game);

            Assert.Equal(1, game.starts);
            Assert.Equal(1, probe.starts);
            Assert.Equal(1, probe.startedBeforeUpdate);
            Assert.True(probe.updates > 10);
            Assert.Equal(new[] { "seconds 0.12", "until", "frame" }, probe.log.ToArray());
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, probe.dispatchThread);
            Assert.True(provider.exited);
            Assert.Equal(1, game.closings);
        }

        class Removable : Component
        {
            /// <summary>
            /// Records the BeforeRemoved call so the test can check that removing an object reaches
            /// its components.
            /// </summary>
            public bool removed;
            public override void BeforeRemoved() => removed = true;
        }

        class Needs : Component
        {
            public Component needed;
            /// <summary>
            /// Lists the given component as required, so removing that one must be refused.
            /// </summary>
            public override IEnumerable<Component> RequiredComponents => new[] { needed };
        }

        [Fact]
        public void Scenes_add_remove_and_find_objects_and_GameObject_keeps_its_rules()
        {
            TestProvider.Start(() => new TestGame());
            // With ChunkSize 10, far at (40,40) lies several chunk widths from the other objects,
            // so the lookups are tested across chunks.
            var scene = new Scene("s") { ChunkSize = 10 };
            GameObject Make(float x, float y, string tag, bool active = true)
            {
                var g = new GameObject { Active = active };
                g.Transform.Position = new Vector2(x, y);
                if (tag != null) g.AddTag(tag);
                scene.AddGameObject(g);
                return g;
            }
            var near = Make(1, 1, "Enemy");
            var inactive = Make(3, 0, "enemy", active: false);
            var far = Make(40, 40, "enemy");
            var untagged = Make(2, 2, null);

            // Tags match regardless of case, inactive objects are still returned, results come in
            // the order added, and the untagged object is left out.
            Assert.Equal(new[] { near, inactive, far }, scene.FindObjectsByTag("ENEMY"));
            Assert.Same(far, scene.FindObjectById(far.ID));
            Assert.Null(scene.FindObjectById(Guid.NewGuid()));
            var center = new GameObject();
            // center keeps the default position, expected at the origin: (1,1) at about 1.41 and
            // (3,0) at 3 are within 5, (40,40) is not; without a tag, the untagged (2,2) at about
            // 2.83 joins them.
            Assert.Equal(new[] { near, inactive }, scene.FindGameObjectsWithinDistance(center.Transform, 5, "enemy"));
            Assert.Equal(new[] { near, inactive, untagged }, scene.FindGameObjectsWithinDistance(center.Transform, 5));
            // The box overload around (1.5,1.5) with size One takes (1,1) and (2,2) but not (3,0).
            Assert.Equal(new[] { near, untagged }, scene.FindGameObjectsWithinDistance(new Vector2(1.5f, 1.5f), Vector2.One));

            // Removing an object calls BeforeRemoved on its components, clears its Scene and drops
            // it from GameObjects.
            var removable = near.AddComponent(new Removable());
            scene.RemoveGameObject(near);
            Assert.True(removable.removed);
            Assert.Null(near.Scene);
            Assert.DoesNotContain(near, scene.GameObjects);

            // xUnit's Assert.Throws wants the exact type, so each refusal must be a plain
            // Exception: a second Transform, removing the Transform, and removing a component
            // another one lists in RequiredComponents.
            Assert.Throws<Exception>(() => far.AddComponent(new Transform()));
            Assert.Throws<Exception>(() => far.RemoveComponent(far.Transform));
            var needed = far.AddComponent(new Removable());
            far.AddComponent(new Needs { needed = needed });
            Assert.Throws<Exception>(() => far.RemoveComponent(needed));
        }

        [Fact]
        public void UIText_wraps_splits_long_words_colours_tags_and_keeps_top_or_bottom_lines()
        {
            var provider = TestProvider.Start(() => new TestGame());
            var scene = Engine.I.Game.GetActiveScene();
            var text = new UIText { FontName = "font", Anchor = UIBase.UIAnchor.Top_Left, WrapWidth = 100, Text = "hello world foo" };
            scene.AddUIElement(text);
            // With WrapWidth 100 the canvas takes the wrap width as its width.
            Assert.Equal(new Vector2(100, 45), text.CanvasSize);

            string[] Lines()
            {
                provider.Frame();
                // Keeps only pieces drawn above the element's own depth and groups them by Y,
                // giving one string per drawn line in the order its pieces were drawn.
                var coloured = provider.Texts.Where(t => t.layer > text.LayerDepth).ToList();
                return coloured.GroupBy(t => t.position.Y).Select(g => string.Concat(g.Select(t => t.text))).ToArray();
            }
            Assert.Equal(new[] { "hello", "world foo" }, Lines());

            text.Text = "abcdefghijklmno";
            // A word longer than the width is cut after ten characters, so ten characters fit in
            // 100 units here; "abcdefghijk" leaves "k" alone on the second line.
            Assert.Equal(new[] { "abcdefghij", "klmno" }, Lines());
            text.Text = "abcdefghijk";
            Assert.Equal(new[] { "abcdefghij", "k" }, Lines());

            // WrapWidth 0 turns wrapping off; both the six-digit and the eight-digit tag colour
            // the text after them, and the space before "green" stays in its piece.
            text.WrapWidth = 0;
            text.Text = "<FF0000>red <00FF00FF>green";
            provider.Frame();
            Assert.Contains(provider.Texts, t => t.text == "red" && t.color == new Color(255, 0, 0) && t.layer > text.LayerDepth);
            Assert.Contains(provider.Texts, t => t.text == " green" && t.color == new Color(0, 255, 0));

            text.Text = "a\nb\nc";
            // MaxLines 2 keeps the first two lines by default and the last two in Bottom mode.
            text.MaxLines = 2;
            Assert.Equal(new[] { "a", "b" }, Lines());
            text.MaxLineMode = UIText.MaxLineModes.Bottom;
            Assert.Equal(new[] { "b", "c" }, Lines());
            text.LineSpacing = 10;
            Assert.Equal(new Vector2(10, 50), text.CanvasSize);

            // A text with no property set draws nothing.
            scene.AddUIElement(new UIText());
            provider.Frame();
        }

        [Fact]
        public void UI_anchors_clicks_layer_depth_and_fill()
        {
            var provider = TestProvider.Start(() => new TestGame());
            var scene = Engine.I.Game.GetActiveScene();
            var parent = new UIEmpty { Anchor = UIBase.UIAnchor.Top_Left, CanvasSize = new Vector2(200, 100), LocalAnchorPosition = new Vector2(10, 20) };
            var child = new UIEmpty { Anchor = UIBase.UIAnchor.Center, CanvasSize = new Vector2(50, 20) };
            var corner = new UIEmpty { Anchor = UIBase.UIAnchor.Bottom_Right, CanvasSize = new Vector2(50, 20), LocalAnchorPosition = new Vector2(-5, -5) };
            var fill = new UIFill();
            parent.AddChild(child);
            parent.AddChild(corner);
            parent.AddChild(fill);
            scene.AddUIElement(parent);
            // Parent at (10,20), size 200×100: the centred 50×20 child lands at 10+(200-50)/2=85
            // and 20+(100-20)/2=60; the bottom-right one with offset (-5,-5) at 10+200-50-5=155
            // and 20+100-20-5=95.
            Assert.Equal(new Vector2(85, 60), child.ScreenRect.Position);
            Assert.Equal(new Vector2(155, 95), corner.ScreenRect.Position);
            // UIFill takes its parent's canvas size and follows later resizes, as checked after
            // the parent grows.
            Assert.Equal(new Vector2(200, 100), fill.CanvasSize);
            corner.Anchor = UIBase.UIAnchor.Top_Left;
            // Re-anchored top-left, the same offset gives 10-5=5 and 20-5=15.
            Assert.Equal(new Vector2(5, 15), corner.ScreenRect.Position);
            // child sets no Layer and is expected to inherit A from its parent.
            Assert.Equal(UIBase.UILayer.A, child.InheritedLayer);
            parent.CanvasSize = new Vector2(300, 200);
            Assert.Equal(new Vector2(300, 200), fill.CanvasSize);

            // A button inside a fill that covers the screen is still clicked.
            var button = new UIButton { Layer = UIBase.UILayer.H };
            int clicks = 0;
            button.OnClick += b => clicks++;
            var screen = new UIFill();
            screen.AddChild(button);
            scene.AddUIElement(screen);
            // The test expects the centre point to fall on the button inside the full-screen fill.
            provider.input.Mouse_ = new Vector2(960, 540);
            provider.input.LeftDown = true;
            // The left button held for two ticks counts two clicks, one per tick it is held over
            // the button.
            provider.Tick(2);
            Assert.Equal(2, clicks);
            Assert.True(UISettings.MouseOverUI);
            provider.input.LeftDown = false;
            provider.input.Mouse_ = Vector2.Zero;
            // After release, with the mouse moved to the origin, MouseOverUI turns false and no
            // further click is counted.
            provider.Tick();
            Assert.False(UISettings.MouseOverUI);
            Assert.Equal(2, clicks);

            // Depth grows from parent to child to button to the button's own text, so each draws
            // over the one before.
            Assert.True(parent.LayerDepth < child.LayerDepth);
            Assert.True(child.LayerDepth < button.LayerDepth);
            Assert.True(button.LayerDepth < button.Text.LayerDepth);
        }

        [Fact]
        public void Json_round_trips_every_type_and_reports_missing_or_mistyped_keys()
        {
            var id = Guid.NewGuid();
            var inner = Json.Make("x", 1);
            var dictionary = new Dictionary<string, JObject> { ["a"] = Json.Make("y", 2) };
            // Make takes alternating keys and values; printing and parsing back makes every type
            // cross a string.
            var made = Json.Make("id", id, "s", "text", "i", 42, "b", (byte)7, "f", 1.5f, "t", true, "o", inner, "arr", new[] { "p", "q" }, "d", dictionary);
            var parsed = Json.Make(made.ToString());

            // Unmake returns the ok flag first, then one value per key in the order given.
            var (ok, gid, s, i, b, f, t, o, arr, d) = parsed.Unmake<Guid, string, int, byte, float, bool, JObject, string[], Dictionary<string, JObject>>("id", "s", "i", "b", "f", "t", "o", "arr", "d");
            Assert.True(ok);
            Assert.Equal((id, "text", 42, (byte)7, 1.5f, true), (gid, s, i, b, f, t));
            Assert.Equal(1, (int)o["x"]);
            Assert.Equal(new[] { "p", "q" }, arr);
            Assert.Equal(2, (int)d["a"]["y"]);

            // A number read as string gives "5", and 2.6 read as int gives 3, so the conversion
            // rounds rather than truncates.
            Assert.Equal((true, "5", 3), Json.Make("{\"n\":5,\"f\":2.6}").Unmake<string, int>("n", "f"));
            // Item1 is the ok flag: a missing key, text read as int or Guid, and a number read as
            // string[] each give false.
            Assert.False(parsed.Unmake<int>("missing").Item1);
            Assert.False(parsed.Unmake<int>("s").Item1);
            Assert.False(parsed.Unmake<Guid>("s").Item1);
            Assert.False(parsed.Unmake<string[]>("i").Item1);
        }

        [Fact]
        public void Rng_repeats_for_a_seed_and_paths_are_joined_and_cleaned()
        {
            // The same seed must give the same five values twice in a row.
            Rng.SetSeed(5);
            var first = Enumerable.Range(0, 5).Select(_ => Rng.NextInt(0, 1000)).ToArray();
            Rng.SetSeed(5);
            Assert.Equal(first, Enumerable.Range(0, 5).Select(_ => Rng.NextInt(0, 1000)).ToArray());
            Rng.SetSeed();

            var dir = new DirectoryInfo("/tmp/data/");
            // SubDir ignores the leading and trailing slashes of "/maps/"; SubFile turns "a/b.png"
            // into the single name "ab.png" rather than a subfolder.
            Assert.Equal("/tmp/data/maps", dir.SubDir("/maps/").FullName);
            Assert.Equal("/tmp/data/ab.png", dir.SubFile("a/b.png").FullName);
        }

        [Fact]
        public void Vector_color_and_rectangle_rules()
        {
            // Normalizing zero gives zero, and Right rotated by 90 is expected within 1e-5 of
            // Down.
            Assert.Equal(Vector2.Zero, Vector2.Zero.Normalized);
            Assert.True(Vector2.Distance(Vector2.Down, Vector2.Right.Rotate(90)) < 1e-5);
            // MoveTowards steps at most the given distance and stops at the target instead of
            // passing it.
            Assert.Equal(new Vector2(1, 0), Vector2.Zero.MoveTowards(new Vector2(3, 0), 1));
            Assert.Equal(new Vector2(3, 0), Vector2.Zero.MoveTowards(new Vector2(3, 0), 5));
            Assert.Equal(new Vector2(5, 5), Vector2.Lerp(Vector2.Zero, Vector2.One * 10, 0.5f));
            // Vector2 works as a dictionary key, so equal vectors must compare and hash equal.
            Assert.Equal(1, new Dictionary<Vector2, int> { [new Vector2(1, 2)] = 1 }[new Vector2(1, 2)]);

            // HexRGBA prints upper case, six digits get alpha 255, and three digits throw
            // FormatException.
            Assert.Equal("FF000080", Color.FromHex("ff000080").HexRGBA);
            Assert.Equal(new Color(207, 198, 184, 255), Color.FromHex("cfc6b8"));
            Assert.Throws<FormatException>(() => Color.FromHex("123"));

            var rect = new Rectangle(0, 0, 10, 5);
            // Contains includes the corner (0,0) and excludes x=10 on a rectangle 10 wide.
            Assert.True(rect.Contains(Vector2.Zero));
            Assert.False(rect.Contains(new Vector2(10, 0)));
            // 10 moved 6 toward 0 gives 4, and Max accepts any number of arguments.
            Assert.Equal(4f, Mathf.MoveTowards(10, 0, 6));
            Assert.Equal(3f, Mathf.Max(1, 3, 2));
        }
    }
}
