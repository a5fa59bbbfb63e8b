/*
 * Tests that start a headless engine, place objects with colliders, physics, sprites and a camera
 * in the active scene, then advance time through the provider and assert positions, velocities,
 * collected collision partners and recorded draw calls. World gives each test a freshly started
 * game. Put, Mover and Box build and place objects, and Hits subscribes to an object's collider,
 * so it must be called after that collider exists. Distances follow from speed times frames at the
 * provider's default 1/60 second: 5 units per second for 60 ticks is 5 units.
 */
using System.Collections.Generic;
using System.Linq;
using GameShared;
using GameShared.Builders;
using VikingEngine;
using VikingEngine.Network.Components;
using Xunit;

namespace Tests
{
    public class PhysicsCameraTests
    {
        static (TestProvider, Scene) World()
        {
            var provider = TestProvider.Start(() => new TestGame());
            // The setting is static on Physics, so every test sets it again after starting instead
            // of relying on an earlier test; the exact stopping points asserted below are measured
            // with this value.
            Physics.PositionBinarySearchCycles = 4;
            return (provider, Engine.I.Game.GetActiveScene());
        }

        static GameObject Put(Scene scene, GameObject gameObject, float x, float y, params string[] tags)
        {
            gameObject.Transform.Position = new Vector2(x, y);
            foreach (var tag in tags) gameObject.AddTag(tag);
            scene.AddGameObject(gameObject);
            return gameObject;
        }

        static GameObject Mover(Scene scene, float x, float y, Vector2 velocity, bool solid = true)
        {
            var mover = new GameObject();
            mover.AddComponent(new RectCollider { isSolid = solid });
            // AddComponent hands back the added component, so the velocity is set on the new
            // Physics before the object joins the scene.
            mover.AddComponent(new Physics()).SetVelocity(velocity);
            return Put(scene, mover, x, y);
        }

        static List<GameObject> Hits(GameObject gameObject)
        {
            var hits = new List<GameObject>();
            // Each collision event appends the partner object, so one object can appear several
            // times. Only the collider attached at call time is subscribed.
            gameObject.GetComponent<Collider>().OnCollision += c => hits.Add(c.hitCollider.GameObject);
            return hits;
        }

        static GameObject Box(bool solid = false)
        {
            var box = new GameObject();
            // Without a Physics component a box never moves; it is non-solid unless asked
            // otherwise.
            box.AddComponent(new RectCollider { isSolid = solid });
            return box;
        }

        [Fact]
        public void A_player_projectile_hits_an_enemy_and_flies_through_an_untagged_object()
        {
            var (provider, scene) = World();
            var projectile = new PlayerProjectileBuilder(Vector2.Zero, new Vector2(20, 0), Color.White, 1, 5, "alice").Build();
            // With its network components disabled, only local physics drives the projectile.
            foreach (var c in projectile.GetComponents<NetworkComponent>()) c.Enabled = false;
            Put(scene, projectile, 0, 0);
            var untagged = Put(scene, Box(true), 1.5f, 0);
            var enemy = Put(scene, Box(), 3, 0, "enemy");
            var hits = Hits(projectile);
            var enemyHits = Hits(enemy);

            // 15 ticks are a quarter second, so speed 20 carries the projectile 5 units, past the
            // enemy at 3 and the X > 4 check; the solid untagged box at 1.5 must neither stop it
            // nor be reported.
            provider.Tick(15);
            Assert.True(projectile.Transform.Position.X > 4);
            Assert.Contains(enemy, hits);
            Assert.DoesNotContain(untagged, hits);
            Assert.Contains(projectile, enemyHits);
        }

        [Fact]
        public void A_solid_mover_stops_beside_a_tree_and_walks_over_a_heart()
        {
            var (provider, scene) = World();
            var tree = Put(scene, new TreeBuilder().Build(), 2, 0);
            var blocked = Mover(scene, 0, 0, new Vector2(5, 0));
            var heart = Put(scene, new HeartBuilder().Build(), 2, 3);
            var walker = Mover(scene, 0, 3, new Vector2(5, 0));
            var blockedHits = Hits(blocked);
            var walkerHits = Hits(walker);

            // Unblocked, speed 5 for 60 ticks would reach x 5; the tree at x 2 must hold the
            // blocked mover about one unit short of it, while the walker on row y 3 passes through
            // the heart and still gets past 4.
            provider.Tick(60);
            Assert.InRange(blocked.Transform.Position.X, 0.9f, 1f);
            Assert.Contains(tree, blockedHits);
            Assert.True(walker.Transform.Position.X > 4);
            Assert.Contains(heart, walkerHits);
        }

        [Fact]
        public void A_frame_draws_sprites_through_the_camera_in_layer_order_and_skips_hidden_ones()
        {
            var (provider, scene) = World();
            var camera = new CameraBuilder().Build().GetComponent<Camera>();
            camera.Center = new Vector2(10, 10);
            camera.backgroundColor = GameColors.DarkPurple;
            camera.SetActive();
            scene.AddGameObject(camera.GameObject);
            GameObject Sprite(string name, float x, float layer)
            {
                var g = new GameObject();
                g.AddComponent(new SpriteRenderer { Sprite = name, Layer = layer, Color = GameColors.Red });
                return Put(scene, g, x, 10);
            }
            Sprite("top", 11, 0.8f);
            Sprite("bottom", 9, 0.2f);
            // The inactive object and the disabled renderer lie between the other two and must
            // produce no draw call.
            Sprite("inactive", 10, 0.5f).Active = false;
            Sprite("disabled", 10, 0.5f).GetComponent<SpriteRenderer>().Enabled = false;

            provider.Frame();
            Assert.Equal(GameColors.DarkPurple, provider.Cleared);
            // bottom (layer 0.2) must be drawn before top (layer 0.8) although top was added
            // first.
            Assert.Equal(new object[] { "bottom", "top" }, provider.Textures.Select(t => t.texture).ToArray());
            var top = provider.Textures[1];
            // The rectangle implies 54 pixels per world unit: its centre 987+27=1014 lies 54
            // pixels right of the screen centre 960 for a sprite one unit right of the camera, and
            // 513+27=540 matches y 10.
            Assert.Equal((new Rectangle(987, 513, 54, 54), GameColors.Red, 0.8f), (top.destination, top.color, top.layer));

            var point = new Vector2(3.5f, -7.25f);
            Assert.Equal(point, camera.ScreenPosToWorld(camera.WorldPosToScreen(point)));
            // The camera centre maps to the middle of the 1920x1080 viewport.
            Assert.Equal(new Vector2(960, 540), camera.WorldPosToScreen(camera.Center));
        }

        [Fact]
        public void Physics_rules_binary_search_circles_masks_gravity_and_bounce()
        {
            var (provider, scene) = World();
            // Objects from earlier steps stay in the scene, so each step works around its own x
            // (0, 10, 20, 40, 50) to keep them apart.
            Put(scene, Box(true), 2.5f, 0);
            var mover = Mover(scene, 0, 0, new Vector2(120, 0));
            // One tick at speed 120 aims for x 2, which would overlap the solid box at 2.5; the
            // mover must settle at 1.5, one unit before it.
            provider.Tick();
            Assert.Equal(1.5f, mover.Transform.Position.X);

            // The corner box is offset 0.9 on both axes from the two probes at (10, 10): the
            // rectangle must still overlap it and the circle must not.
            var corner = Put(scene, Box(true), 10.9f, 10.9f);
            var rect = Mover(scene, 10, 10, Vector2.Zero, solid: false);
            var round = Mover(scene, 10, 10, Vector2.Zero, solid: false);
            // Hits is called only after this swap, so it subscribes to the circle collider.
            round.RemoveComponent(round.GetComponent<RectCollider>());
            round.AddComponent(new CircleCollider { isSolid = false });
            var rectHits = Hits(rect);
            var roundHits = Hits(round);
            provider.Tick();
            Assert.Contains(corner, rectHits);
            Assert.DoesNotContain(corner, roundHits);

            var masked = Mover(scene, 20, 0, new Vector2(60, 0), solid: false);
            // The mask is lowercase while the tag below is Player, yet a hit is expected; none is
            // expected on the enemy box, although speed 60 for 10 ticks carries the mover 10
            // units, past both.
            masked.GetComponent<Physics>().AddTagMask("player");
            var player = Put(scene, Box(), 21, 0, "Player");
            var other = Put(scene, Box(), 22, 0, "enemy");
            var maskedHits = Hits(masked);
            provider.Tick(10);
            Assert.Contains(player, maskedHits);
            Assert.DoesNotContain(other, maskedHits);

            var falling = Mover(scene, 40, 0, Vector2.Zero, solid: false);
            falling.GetComponent<Physics>().gravityEnabled = true;
            // 60 ticks are one second, so the ranges bracket a speed near 9.8 and a drop near half
            // of that, as for constant downward acceleration along +Y.
            provider.Tick(60);
            Assert.InRange(falling.GetComponent<Physics>().Velocity.Y, 9.7f, 9.9f);
            Assert.InRange(falling.Transform.Position.Y, 4.5f, 5.5f);

            Put(scene, Box(true), 52, 0);
            var ball = Mover(scene, 50, 0, new Vector2(30, 0));
            ball.GetComponent<Physics>().bounciness = 0.5f;
            // Speed 30 for 5 ticks would reach 52.5, into the solid box at 52; with bounciness 0.5
            // the velocity reverses to 30 × 0.5 = 15 the other way.
            provider.Tick(5);
            Assert.Equal(-15f, ball.GetComponent<Physics>().Velocity.X);
            Assert.True(ball.Transform.Position.X < 51);
        }
    }
}
