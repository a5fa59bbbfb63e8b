/*
 * Describes one rectangular enemy area found by MapGenerator. Each zone takes enemy content in
 * turn from a fixed shuffled list, gets a rising ID, and adds a red debug rectangle to the active
 * scene that stays hidden until Debug is set. Enemies register through AddEnemy and RemoveEnemy,
 * and MaxEnemiesInZone scales with the area.
 */
using GameShared.Components;
using GameShared.JsonContentLoader;
using System.Collections.Generic;
using System.Linq;
using VikingEngine;

namespace GameShared
{
    public class EnemyZone
    {
        private const int minEnemyCount = 1;
        private const int maxEnemyCount = 4;

        public bool _debug;
        public int ID { get; private set; }
        /// <summary>
        /// Shared by all zones, so IDs start at 1 and rise by one per zone.
        /// </summary>
        private static int nextID;

        public bool Debug
        {
            get
            {
                return _debug;
            }
            set
            {
                _debug = value;

                if (_debug)
                {
                    debugSpriteRenderer.Enabled = true;
                }
                else
                {
                    debugSpriteRenderer.Enabled = false;
                }
            }
        }
        private readonly SpriteRenderer debugSpriteRenderer;
        private List<EnemyBehavior> enemies = new List<EnemyBehavior>();

        public Rectangle Area { get; private set; }
        public int PowerLevel { get; private set; }
        public readonly EnemyContent enemyContent;

        /// <summary>
        /// Shared by all zones, so content cycles: with 3 entries, zones 1 to 4 get entries 0, 1,
        /// 2, 0.
        /// </summary>
        private static int enemyContentIndex;
        public static int EnemyContentIndex => enemyContentIndex;

        private static EnemyContent[] _enemyContents;
        private static EnemyContent[] EnemyContents
        {
            get
            {
                if (_enemyContents == null)
                {
                    // A fixed seed gives the same shuffled order every run, with one random key
                    // per entry. An empty content set makes the constructor's modulo throw.
                    var random = new System.Random(11512);

                    _enemyContents = JsonContent.Enemies.Values.OrderBy(i => random.NextDouble()).ToArray();
                }
                
                return _enemyContents;
            }
        }

        public EnemyZone(Rectangle area)
        {
            enemyContent = EnemyContents[enemyContentIndex++%EnemyContents.Length];

            ID = ++nextID;
            Area = area;

            // Create GameObject for debugging
            var debugObj = new VikingEngine.GameObject();
            debugObj.Transform.Size = new Vector2(Area.Width, Area.Height);
            // Centres the rectangle on the area's tiles: X = 10 and Width = 4 give 10 + 2 - 0.5 =
            // 11.5, midway between tiles 10 and 13.
            debugObj.Transform.Position = new Vector2(Area.X + (Area.Width / 2f) - 0.5f, Area.Y + (Area.Height / 2f) - 0.5f);
            debugSpriteRenderer = new VikingEngine.SpriteRenderer()
            {
                Sprite = "white",
                Color = new VikingEngine.Color((byte)System.Math.Min(255, 150 + 20 * ID), 0, 0),
            };


            debugObj.AddComponent(debugSpriteRenderer);
            // Runs after the renderer exists, because the setter touches it; the rectangle starts
            // hidden.
            Debug = false;

            VikingEngine.Engine.I.Game.GetActiveScene().AddGameObject(debugObj);
        }
        public void AddEnemy(EnemyBehavior enemy) {
            enemies.Add(enemy);
        }
        public void RemoveEnemy(EnemyBehavior enemy) {
            enemies.Remove(enemy);
        }

        public EnemyBehavior[] GetEnemies()
        {
            // Returns a copy, so callers can add or remove enemies while looping over it.
            return enemies.ToArray();
        }
        public int EnemiesInZone()
        {
            return enemies.Count;
        }
        public int MaxEnemiesInZone()
        {
            // The square root of the area, halved and rounded up: 4 by 9 tiles gives sqrt(36) = 6,
            // so 3.
            return (int)Mathf.Ceiling(Mathf.Sqrt(Area.Size.X * Area.Size.Y) / 2f);
        }
        public override string ToString()
        {
            return this.Area.ToString();
        }
    }
}
