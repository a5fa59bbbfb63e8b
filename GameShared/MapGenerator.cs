/*
 * Builds the world from PNG layers in the Maps folder next to the entry assembly: each layer's
 * visible pixels become positions, and each kind of object has its own builder. Generate runs
 * under a fixed Rng seed, so random sprite picks repeat each run as long as the call order and
 * images stay the same. Road must run before Water, which reads the road list to place bridges.
 * Grass runs last because it only fills cells that no earlier object holds. Enemy pixels are
 * grouped into EnemyZone rectangles, which GetZones returns.
 */
using GameShared.Builders;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SixLabors.ImageSharp.PixelFormats;
using VikingEngine;
using Engine = VikingEngine.Engine;

namespace GameShared
{
    public static class MapGenerator
    {
        /// <summary>
        /// Filled by EnemyZone() and never cleared here, so a second Generate adds to the zones of
        /// the first.
        /// </summary>
        private static readonly List<EnemyZone> enemyZones = new List<EnemyZone>();
        /// <summary>
        /// Grows to the widest and tallest layer image that LoopMap has read, and never shrinks.
        /// </summary>
        private static Vector2 Size { get; set; } = Vector2.Zero;
        public static Rectangle Bounds => new Rectangle(Vector2.Zero, Size);
        private static Scene worldScene;

        public static void Generate(Scene scene)
        {
            worldScene = scene;
            Rng.SetSeed(123);

            // First the road to place the bridges
            Road();

            // Now iterate the rest
            Npc();
            Tree();
            EnemyZone();
            Building();
            Water();
            Grass();

            // The parameterless SetSeed moves Rng off the fixed map seed once generation is done.
            Rng.SetSeed();
        }

        /// <summary>
        /// Kept after Road() so that Water() can look up road pixels.
        /// </summary>
        private static List<Vector2> road;
        private static void Road()
        {
            road = new List<Vector2>();
            LoopMap("road", (position, color) =>
            {
                road.Add(position);
            });

            // Build
            var tileBuilder = new RoadTileBuilder(road);
            foreach (var position in road)
            {
                var tile = tileBuilder.Build(position);
                if (tile != null) worldScene.AddGameObject(tile);
            }
        }

        private static void Npc()
        {
            var builder = new NPCBuilder();
            var heartBuilder = new HeartBuilder();

            LoopMap("npc", (position, color) =>
            {
                // Only pixels of exactly this colour, compared by HexRGBA string, become hearts;
                // any other visible pixel becomes an NPC.
                if (color.HexRGBA != new Color(200, 100, 150).HexRGBA)
				{
                    var gameObject = builder.Build();
                    gameObject.Transform.Position = position;
                    worldScene.AddGameObject(gameObject);
                }
				else
				{
                    var gameObject = heartBuilder.Build();
                    gameObject.Transform.Position = position;
                    worldScene.AddGameObject(gameObject);
                }
            });
        }
        private static void Tree()
        {
            var builder = new TreeBuilder();
            LoopMap("tree", (position, color) =>
            {
                var gameObject = builder.Build();
                gameObject.Transform.Position = position;
                worldScene.AddGameObject(gameObject);
            });
        }

        private static void EnemyZone()
        {
            var all = new List<Vector2>();
            LoopMap("enemy", (position, color) =>
            {
                all.Add(position);
            });

            // Flood fill: each pass starts from the first remaining enemy pixel and collects every
            // pixel joined to it through up, down, left or right neighbours. It removes them from
            // all, so the outer loop ends.
            while (all.Count > 0)
            {
                List<Vector2> currentZone = new List<Vector2>();
                Stack<Vector2> pixelsToCheck = new Stack<Vector2>();

                pixelsToCheck.Push(all[0]);

                while (pixelsToCheck.Count > 0)
                {
                    var item = pixelsToCheck.Pop();

                    // Skips neighbours that are not enemy pixels or were already taken; Contains
                    // scans the whole list each time.
                    if (!all.Contains(item)) continue;

                    all.Remove(item);
                    currentZone.Add(item);

                    pixelsToCheck.Push(item + Vector2.Up);
                    pixelsToCheck.Push(item + Vector2.Down);
                    pixelsToCheck.Push(item + Vector2.Right);
                    pixelsToCheck.Push(item + Vector2.Left);
                }

                var maxX = int.MinValue;
                var minX = int.MaxValue;
                var maxY = int.MinValue;
                var minY = int.MaxValue;
                
                foreach (var item in currentZone)
                {
                    maxX = (int)Mathf.Max(item.X, maxX);
                    minX = (int)Mathf.Min(item.X, minX);

                    maxY = (int)Mathf.Max(item.Y, maxY);
                    minY = (int)Mathf.Min(item.Y, minY);
                }

                // The bounds are inclusive, hence the +1: pixels with X from 3 to 7 give width 5.
                // An L-shaped group gets its full bounding box, including cells outside the group.
                var rectangle = new Rectangle(minX, minY, maxX - minX + 1, maxY - minY + 1);

                enemyZones.Add(new EnemyZone(rectangle));
            }
        }

        private static void Building()
        {
            var all = new List<Vector2>();
            LoopMap("building", (position, color) =>
            {
                all.Add(position);
            });

            // Build
            var buildingTileBuilder = new BuildingTileBuilder(all);
            foreach (var position in all)
            {
                var tile = buildingTileBuilder.Build(position);
                if (tile != null) worldScene.AddGameObject(tile);
            }
        }

        private static void Grass()
        {
            var positions = new Dictionary<Vector2, bool>();

            // Every object already placed counts as occupied, including EnemyZone debug objects
            // and anything SharedGame added.
            foreach(var gameObject in worldScene.GameObjects)
			{
                if (!positions.ContainsKey(gameObject.Transform.Position))
                    positions.Add(gameObject.Transform.Position, true);
			}

            var builder = new GrassBuilder();

            // The grass grid is a fixed 270 by 115 cells and does not follow Size.
            for (int x = 0; x < 270; x++)
			{
                for (int y = 0; y < 115; y++)
				{
                    // About 5 cells in 100 get a grass roll, before occupied cells are skipped.
                    if(Rng.NextInt(0,100) < 5)
					{
                        var position = new Vector2(x, y);
                        if (positions.ContainsKey(position)) continue;

                        var gameObject = builder.Build();
                        gameObject.Transform.Position = position;
                        worldScene.AddGameObject(gameObject);
                    }
				}
			}
        }

        private static void Water()
        {
            var all = new List<Vector2>();
            LoopMap("water", (position, color) =>
            {
                all.Add(position);
            });

            // road must already hold the road pixels, which Road() sets earlier in Generate.
            var waterTileBuilder = new WaterTileBuilder(all, road);
            foreach (var position in all)
            {
                // The list is empty when no pattern fits the pixel.
                var tiles = waterTileBuilder.Build(position);
                foreach (var tile in tiles) worldScene.AddGameObject(tile);
            }
        }

        private static void LoopMap(string layer, Action<Vector2, Color> callback)
        {
            var dllFile = new FileInfo(Assembly.GetEntryAssembly().Location);
            // Loads Maps/{layer}.png under the entry assembly's directory; Load throws if the file
            // is missing.
            using (var image = SixLabors.ImageSharp.Image.Load<Rgba32>($"{dllFile.Directory.FullName}/Maps/{layer}.png"))
            {
                if (image.Width > Size.X) Size = new Vector2(image.Width, Size.Y);
                if (image.Height > Size.Y) Size = new Vector2(Size.X, image.Height);

                // Rows are outer and columns inner, so callbacks and the lists built from them run
                // row by row, left to right; the door rule in BuildingTileBuilder depends on this
                // order.
                for (int y = 0; y < image.Height; y++)
                {
                    var row = image.GetPixelRowSpan(y);

                    for (int x = 0; x < row.Length; x++)
                    {
                        var pixel = row[x];
                        var color = new Color(pixel.R, pixel.G, pixel.B, pixel.A);

                        // Because we're looping the entire map, we want to skip empty pixels
                        if (color.a == 0) continue;

                        callback(new Vector2(x, y), color);
                    }
                }
            }
        }

        public static EnemyZone[] GetZones()
        {
            // Returns a copy, so callers cannot change the stored list.
            return enemyZones.ToArray();
        }
    }
}
