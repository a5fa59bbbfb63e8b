/*
 * Tests of shared game code: map generation, the JSON content tables and stats derived from them,
 * enchanted item ids, tile patterns and the private CSV reader. SpriteOf and At let the map test
 * find an object by exact position and sprite prefix, At giving null when nothing matches. Tests
 * that touch scenes or components start a TestGame on TestProvider first; the content tests read
 * JsonContent directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameShared;
using GameShared.Components;
using GameShared.JsonContentLoader;
using Newtonsoft.Json.Linq;
using VikingEngine;
using Xunit;

namespace Tests
{
    public class GameSharedTests
    {
        /// <summary>
        /// An object without a SpriteRenderer gives "", so StartsWith never matches a non-empty
        /// prefix.
        /// </summary>
        static string SpriteOf(GameObject g) => g.GetComponent<SpriteRenderer>()?.Sprite ?? "";
        static GameObject At(Scene scene, float x, float y, string sprite) =>
            scene.GameObjects.FirstOrDefault(g => g.Transform.Position == new Vector2(x, y) && SpriteOf(g).StartsWith(sprite));

        [Fact]
        public void MapGenerator_builds_tiles_npcs_hearts_and_enemy_zones_from_the_maps()
        {
            TestProvider.Start(() => new TestGame());
            var scene = Engine.I.Game.GetActiveScene();
            // Counting zones first lets Skip at the end look only at zones added by this Generate
            // call.
            int zonesBefore = MapGenerator.GetZones().Length;
            MapGenerator.Generate(scene);

            Assert.Equal(new Rectangle(0, 0, 80, 50), MapGenerator.Bounds);
            Assert.Equal("road/road 14", SpriteOf(At(scene, 10, 32, "road")));
            Assert.Equal("road/road 6", SpriteOf(At(scene, 40, 32, "road")));
            Assert.Equal("road/road 8", SpriteOf(At(scene, 66, 32, "road")));
            Assert.Equal("road/road 13", SpriteOf(At(scene, 66, 40, "road")));
            // Where the road meets water at (35,32) the tile is water without a Collider, while
            // water at (35,20) has one.
            var bridge = At(scene, 35, 32, "water");
            Assert.Equal("water/water 15", SpriteOf(bridge));
            Assert.Null(bridge.GetComponent<Collider>());
            Assert.NotNull(At(scene, 35, 20, "water/water 5").GetComponent<Collider>());
            // Trees carry a RectCollider.
            Assert.NotNull(At(scene, 44, 27, "sprites/tree/tree").GetComponent<RectCollider>());
            Assert.Equal("building/building 5", SpriteOf(At(scene, 59, 23, "building")));
            Assert.Equal("building/building 6", SpriteOf(At(scene, 61, 25, "building")));
            // Scans x 58 to 64 along y 25 for the building's bottom row.
            var bottomRow = Enumerable.Range(58, 7).Select(x => SpriteOf(At(scene, x, 25, "building"))).ToArray();
            Assert.Contains("building/building 6", bottomRow);
            // No grass tile shares its position with a road tile.
            Assert.All(scene.GameObjects.Where(g => SpriteOf(g).StartsWith("grass")), g => Assert.Null(At(scene, g.Transform.Position.X, g.Transform.Position.Y, "road")));

            var npcs = scene.FindObjectsByTag("npc");
            // Four NPCs, each with a NameTagNonNetwork; one stands at (44,28), just below the tree
            // checked at (44,27).
            Assert.Equal(4, npcs.Length);
            Assert.All(npcs, n => Assert.NotNull(n.GetComponent<NameTagNonNetwork>()));
            Assert.Contains(npcs, n => n.Transform.Position == new Vector2(44, 28));
            Assert.Equal(new Vector2(48, 31), scene.FindObjectsByTag("healing_heart").Single().Transform.Position);

            var zones = MapGenerator.GetZones().Skip(zonesBefore).Select(z => z.Area).ToArray();
            // Zones are sorted by X then Y, so the check does not depend on the order they were
            // generated in.
            Assert.Equal(new[] { new Rectangle(56, 38, 4, 3), new Rectangle(56, 44, 4, 3), new Rectangle(62, 42, 4, 3), new Rectangle(70, 36, 4, 3) },
                zones.OrderBy(z => z.X).ThenBy(z => z.Y).ToArray());
            Assert.True(MapGenerator.Bounds.Contains(SharedGame.SpawnPoint));
        }

        [Fact]
        public void JsonContent_loads_every_file_and_stats_follow_the_balance_rows()
        {
            // Assert.Equal on key collections checks order too, so armors load as leather then
            // chain.
            Assert.Equal(new[] { "leather", "chain" }, JsonContent.Armors.Keys);
            Assert.Equal(4, JsonContent.Npcs.Count);
            Assert.Equal(new[] { 1, 2, 15 }, JsonContent.LevelBalance.Keys);

            var dagger = JsonContent.Weapons["dagger"];
            Assert.Equal((5, 4, 2.5f, 0), (dagger.Price, dagger.Damage, dagger.FireRate, dagger.LevelRequirement));
            var bow = JsonContent.Weapons["bow"];
            Assert.Equal((10, 5, WeaponContent.WeaponType.ranged), (bow.Price, bow.Damage, bow.type));
            Assert.Equal(200, JsonContent.Armors["chain"].MaxHP);
            Assert.Equal(Color.FromHex("9aa3ad"), JsonContent.Armors["chain"].color);

            var slime = JsonContent.Enemies["slime"];
            Assert.Equal((3.2f, 9, 30, 11, false), (slime.Speed, slime.Damage, slime.MaxHP, slime.GoldDrop, slime.IsBoss));
            Assert.True(JsonContent.Enemies["king"].IsBoss);
        }

        [Fact]
        public void Enchanted_items_join_their_ids_and_parse_back_and_PlayerStats_accepts_both()
        {
            TestProvider.Start(() => new TestGame());
            var chain = JsonContent.Armors["chain"];
            var enchanted = chain.Enchanted(JsonContent.Armors["leather"]);
            // Enchanted joins the base id, "@enchanted_from@" and the source id, prefixes the name
            // with "Enchanted" and sets level 1.
            Assert.Equal("chain@enchanted_from@leather", enchanted.id);
            Assert.Equal(("Enchanted Chain Mail", 1), (enchanted.name, enchanted.level));
            // ParseEnchanted rebuilds the same item, and gives null for an unknown source, for an
            // id without the separator, and for a weapon id naming an armor as source.
            var parsed = ArmorContent.ParseEnchanted(enchanted.id);
            Assert.Equal((enchanted.id, enchanted.name, 1), (parsed.id, parsed.name, parsed.level));
            Assert.Null(ArmorContent.ParseEnchanted("chain@enchanted_from@nothing"));
            Assert.Null(ArmorContent.ParseEnchanted("chain"));
            Assert.Null(WeaponContent.ParseEnchanted("dagger@enchanted_from@chain"));

            var player = new GameObject();
            player.AddComponent(new SpriteRenderer());
            var stats = player.AddComponent(new PlayerStats());
            int changes = 0;
            stats.OnEquipmentChange += () => changes++;
            // WeaponId accepts an enchanted id as well as a plain one.
            stats.WeaponId = "bow@enchanted_from@dagger";
            Assert.Equal(("Enchanted Short Bow", 1), (stats.Weapon.name, stats.Weapon.level));
            // Chain sets the player's sprite and MaxHp 200; an unknown id leaves Armor null and
            // MaxHp at 100; the three assignments raise OnEquipmentChange twice.
            stats.ArmorId = "chain";
            Assert.Equal("sprites/player/chain", player.GetComponent<SpriteRenderer>().Sprite);
            Assert.Equal(200, stats.MaxHp);
            stats.ArmorId = "nothing";
            Assert.Null(stats.Armor);
            Assert.Equal((100, 2), (stats.MaxHp, changes));
        }

        [Fact]
        public void Tile_patterns_level_cap_gold_rounding_and_csv_cells()
        {
            // Activator builds a Tile from nine ints; the list holds the tile itself and
            // neighbours at (1,0) and (0,1).
            var tile = (Tile)Activator.CreateInstance(typeof(Tile), 1, 2, 0, 2, 1, 2, 1, 2, 0);
            var corner = new List<Vector2> { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1) };
            Assert.True(tile.Check(corner, Vector2.Zero));
            // Adding (0,-1) makes the same pattern fail, and the tile alone fails too.
            Assert.False(tile.Check(corner.Append(new Vector2(0, -1)).ToList(), Vector2.Zero));
            Assert.False(tile.Check(new List<Vector2> { Vector2.Zero }, Vector2.Zero));

            // Expects LevelRequirement 10 for a weapon whose last constructor argument is 15, but
            // only when the king's level is above 10; otherwise the expression yields -1 and the
            // assertion fails.
            Assert.Equal(10, JsonContent.Enemies["king"].level > 10 ? new WeaponContent("x", "x", "", Color.White, WeaponContent.WeaponType.ranged, 15).LevelRequirement : -1);
            Assert.Equal(0, JsonContent.Weapons["dagger"].LevelRequirement);
            // At level 1 a fast enemy is expected to drop 12 gold and a tank 10.
            Assert.Equal(12, new EnemyContent("x", "x", "", Color.White, EnemyContent.EnemyType.fast, 1).GoldDrop);
            Assert.Equal(10, new EnemyContent("x", "x", "", Color.White, EnemyContent.EnemyType.tank, 1).GoldDrop);

            // CsvToKeyedJson is private and static, hence the reflection flags.
            var csv = typeof(JsonContent).GetMethod("CsvToKeyedJson", BindingFlags.NonPublic | BindingFlags.Static);
            // Tab-separated text: the first row gives the column names, the first column keys each
            // row, and the row ends in CRLF.
            var json = (JObject)csv.Invoke(null, new object[] { "id\tn\tb\ts\te\r\nrow\t1.5\ttrue\ttext\t1e5\n\n", "\t" });
            var row = (JObject)json["row"];
            // "1.5" becomes a Float and "true" a Boolean, while "text" and "1e5" stay strings.
            Assert.Equal((JTokenType.Float, JTokenType.Boolean, JTokenType.String, JTokenType.String), (row["n"].Type, row["b"].Type, row["s"].Type, row["e"].Type));
            // The blank trailing lines add no rows, leaving only "row".
            Assert.Single(json.Properties());
        }
    }
}
