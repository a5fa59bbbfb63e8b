// Stand-in for the game's server (see Program.cs): the networked objects it instantiates.
using GameShared;
using GameShared.Components;
using GameShared.JsonContentLoader;
using System.Linq;
using VikingEngine;
using VikingEngine.Network.Components;
using VikingEngine.Network.Manager;

namespace GameServer.Builders
{
    class ServerChatBuilder : GameObjectBuilder
    {
        public override GameObject Build()
        {
            var gameObject = new GameObject { Name = "ServerChat" };
            gameObject.AddComponent(new ServerChat());
            return gameObject;
        }
    }

    /// <summary>
    /// A player at the spawn point, given the level-1 weapon and armor and full HP by StartingGear.
    /// The sprite renderer comes before PlayerStats, whose armor sets the sprite.
    /// </summary>
    class PlayerBuilder : GameObjectBuilder
    {
        private readonly string username;

        public PlayerBuilder(string username)
        {
            this.username = username;
        }

        public override GameObject Build()
        {
            var gameObject = new GameObject { Name = username };
            gameObject.AddTag("player");
            gameObject.Transform.Position = SharedGame.SpawnPoint;
            gameObject.AddComponent(new TransformSyncer());
            gameObject.AddComponent(new SpriteRendererSyncer(gameObject.AddComponent(new SpriteRenderer { Layer = 0.95f })));
            gameObject.AddComponent(new PhysicsSyncer(gameObject.AddComponent(new Physics())));
            gameObject.AddComponent(new RectColliderSyncer(gameObject.AddComponent(new RectCollider())));
            gameObject.AddComponent(new Player());
            gameObject.AddComponent(new PlayerMovement());
            gameObject.AddComponent(new PlayerStats());
            gameObject.AddComponent(new PlayerShoot());
            gameObject.AddComponent(new NameTag(username, GameColors.White, "", GameColors.White));
            gameObject.AddComponent(new StartingGear());
            return gameObject;
        }
    }

    /// <summary>
    /// Gives the player its gear on its first frame, after PlayerStats has started, so that the
    /// stats' own handlers put it on the name tag; then sends the stats out.
    /// </summary>
    class StartingGear : Component
    {
        public override void Start()
        {
            var stats = GameObject.GetComponent<PlayerStats>();
            stats.WeaponId = JsonContent.Weapons.Values.First(w => w.level == 1).id;
            stats.ArmorId = JsonContent.Armors.Values.First(a => a.level == 1).id;
            stats.Hp = stats.MaxHp;
            ((NetworkManagerServer)stats.Manager).Sync(stats);
        }
    }

    /// <summary>
    /// One enemy of the zone's content at a random tile of the zone.
    /// </summary>
    class EnemyBuilder : GameObjectBuilder
    {
        private readonly EnemyZone zone;

        public EnemyBuilder(EnemyZone zone)
        {
            this.zone = zone;
        }

        public override GameObject Build()
        {
            var content = zone.enemyContent;
            var gameObject = new GameObject { Name = content.name };
            gameObject.AddTag("enemy");
            gameObject.Transform.Position = new Vector2(
                Rng.NextInt((int)zone.Area.X, (int)(zone.Area.X + zone.Area.Width)),
                Rng.NextInt((int)zone.Area.Y, (int)(zone.Area.Y + zone.Area.Height)));
            gameObject.AddComponent(new TransformSyncer());
            gameObject.AddComponent(new SpriteRendererSyncer(gameObject.AddComponent(new SpriteRenderer { Sprite = content.sprite, Color = content.color, Layer = 0.9f })));
            // Not solid: enemies walk by their Transform and must not trap a player they overlap.
            gameObject.AddComponent(new RectColliderSyncer(gameObject.AddComponent(new RectCollider { isSolid = false })));
            gameObject.AddComponent(new EnemyBehavior(zone, content.level, content.Speed, content.WaitTime, content.MaxHP, content.GoldDrop,
                content.Firerate, content.Damage, content.ProjectileLifetime, content.ProjectileSpeed, content.IsBoss));
            gameObject.AddComponent(new NameTag(content.name, GameColors.Red, "", GameColors.White));
            return gameObject;
        }
    }
}
