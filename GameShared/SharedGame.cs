/*
 * The constructor stores the instance in I, sets the physics search cycles, creates the world
 * scene, makes it active and adds a SoundPlayerBuilder to it. EnemyZone later adds its debug
 * objects to the active scene. The class also holds boss kill state and the spawn point.
 */
using VikingEngine;
using GameShared.Builders;

namespace GameShared
{
    public class SharedGame : VikingGame
    {
		public const string GAME_VERSION = "vSA1.1.1";

		protected Scene worldScene;
		protected GameObject camera;

        public static SharedGame I { get; private set; }

        // Boss kill
        public bool bossKilled = false;
        public float bossKillTime = float.MinValue; // in seconds

        public SharedGame () : base ()
        {
            I = this;

            Physics.PositionBinarySearchCycles = 4;

            worldScene = new Scene("world");
            worldScene.ChunkSize = 10; // used for optimization (how objects get put into buckets)
            SetActiveScene(worldScene);

            worldScene.AddGameObject(new SoundPlayerBuilder());
        }

        public override void OnStart()
        {

        }

        public override void OnClosing()
        {

        }

        public static Vector2 SpawnPoint = new Vector2(50, 30);
    }
}
