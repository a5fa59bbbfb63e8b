/*
 * Runs an enemy that wanders a zone, shoots at players who have hit it, heals when left alone and
 * pays out gold when it dies. The server picks random target points in ServerUpdate and broadcasts
 * them through the set_target_position RPC. Each peer's Update then moves the enemy toward that
 * same point. TakeDamage records attackers by name; ServerShootCoroutine aims only at those names,
 * and HealCoroutine forgets them once health is full. Kill removes the enemy from its zone before
 * destroying it over the network.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using VikingEngine;
using VikingEngine.Network;
using VikingEngine.Network.Components;
using VikingEngine.Network.Manager;
using Json = JsonHelper.Json;

namespace GameShared.Components
{
    public class EnemyBehavior : NetworkComponent
    {
        private float waitTime;
        private float speed;
        private int HP;
        private int maxHP;
		private int goldReward;
        private int level;
        private float firerate;
        private int damage;
        private float projectileLifetime;
        private float projectileSpeed;
		private bool isBoss;
        /// <summary>
        /// Percentage rounded up, so 1 HP out of 300 shows as 1% rather than 0%.
        /// </summary>
        private string HPString => Mathf.Ceiling((float)this.HP / this.maxHP * 100).ToString() + "%";
        public int Level => this.level;
        public int Damage => this.damage;
        readonly EnemyZone zone;
        float nextTargetUpdateTime;
        Vector2 targetPosition;
        /// <summary>
        /// Names of players that have hit this enemy; it is both the shooting target filter and the
        /// payout list on death, and TakeDamage keeps duplicates out.
        /// </summary>
        List<string> playersWhoDamagedMe = new List<string>();
        float lastHitTime = 0f;
        /// <summary>
        /// Also registers the enemy with its zone, which ServerUpdate checks so it does not pick
        /// another enemy's target point; maxHP is taken from the starting HP.
        /// </summary>
        public EnemyBehavior(EnemyZone zone, int level, float speed, float waitTime, int HP, int goldReward, float firerate, int damage, float projectileLifetime, float projectileSpeed, bool isBoss)
        {
            this.level = level;
            this.speed = speed;
            this.waitTime = waitTime;
            this.HP = HP;
            this.maxHP = HP;
			this.goldReward = goldReward;
            this.firerate = firerate;
            this.damage = damage;
            this.projectileLifetime = projectileLifetime;
            this.projectileSpeed = projectileSpeed;
			this.isBoss = isBoss;
            this.zone = zone;
            zone.AddEnemy(this);
        }

        GameObject GetClosestPlayer()
        {
            // Search radius equals projectile speed times lifetime, the distance a shot travels
            // before expiring; for example 2 seconds at 5 units per second gives 10 units.
            IEnumerable<GameObject> players = GameObject.Scene.FindGameObjectsWithinDistance(GameObject.Transform, projectileLifetime * projectileSpeed, "player");
            // Only players who have damaged this enemy are candidates, so it does not fire at
            // anyone who has not attacked it.
            players = players.Where(p => playersWhoDamagedMe.Contains(p.Name));
            return players.OrderBy(p => Vector2.DistanceSqr(GameObject.Transform.Position, p.Transform.Position)).FirstOrDefault();
        }

        IEnumerator ServerShootCoroutine()
        {
            while (true)
            {
                GameObject closestPlayer = null;
                // The lambda stores the found player in closestPlayer as a side effect, so the
                // shot below uses the player from the check that succeeded.
                yield return new WaitUntil(() => (closestPlayer = GetClosestPlayer()) != null);
                var normal = closestPlayer.Transform.Position - GameObject.Transform.Position;
                normal = normal.Normalized;
                (Manager as NetworkManagerServer).Instantiate(new Builders.EnemyProjectileBuilder(GameObject.Transform.Position, normal * projectileSpeed, GameObject.GetComponent<SpriteRenderer>().Color, projectileLifetime, damage, GameObject.ID), GameObject.Scene, Owner);
                // The delay between shots is the reciprocal of firerate; a firerate of 2 fires
                // every 0.5 seconds.
                yield return new WaitSeconds(1 / firerate);
            }
        }

        IEnumerator HealCoroutine()
        {
            while (true)
            {
                yield return new WaitUntil(() => HP < maxHP && Engine.TotalSeconds - lastHitTime > 10); // Wait until the enemy health is below max health AND the enemy has not been hit at all in the past 10 seconds
                // Heals a tenth of maxHP per tick, e.g. 5 HP for a maxHP of 50, every 3 seconds
                // while the wait condition holds.
                HP += (int)Mathf.Round(maxHP * 0.1f);
                // Clamped because the step can overshoot; with maxHP 50 and HP 48, one tick would
                // give 53.
                if (HP >= maxHP)
                {
                    HP = maxHP;
                    playersWhoDamagedMe.Clear(); // Forget the attackers once fully healed
                }

                (Manager as NetworkManagerServer).Sync(this);
                UpdateNametagServer();
                yield return new WaitSeconds(3);
            }
        }

        /// <summary>
        /// Drops a player from the attacker list so the shoot coroutine stops targeting them; a
        /// name that is absent is ignored.
        /// </summary>
        public void KilledPlayer(string name)
        {
            playersWhoDamagedMe.Remove(name);
        }

        protected override void ServerStart()
        {
            // Both coroutines run only on the server; clients see their effects through spawned
            // projectiles, syncs and nametag updates.
            StartCoroutine(ServerShootCoroutine());
            StartCoroutine(HealCoroutine());
            base.ServerStart();
        }

        public override void Start()
        {
            targetPosition = GameObject.Transform.Position;
            // Start runs on every peer, so each peer subscribes to target updates and to the hit
            // sound.
            Subscribe("set_target_position", SetTargetPositionRPC);
            Subscribe("TakeDamageClient", TakeDamageClient);
            base.Start();
        }

        public override void Update()
        {
            // Every peer moves the enemy toward the shared target by at most speed times frame
            // time per frame.
            GameObject.Transform.Position = GameObject.Transform.Position.MoveTowards(targetPosition, Engine.DeltaTime * speed);
            base.Update();
        }

        /// <summary>
        /// Applies a hit on the server: it tells peers to play the hit sound, records the attacker
        /// and restarts the 10 second window that blocks healing.
        /// </summary>
        public void TakeDamage(int dmg, string playerName)
        {
            Invoke("TakeDamageClient", Json.Make());
            if (!playersWhoDamagedMe.Contains(playerName))
            {
                playersWhoDamagedMe.Add(playerName);
            }
            lastHitTime = Engine.TotalSeconds;

            // A hit never takes HP below 1; the enemy dies only when a later hit lands at 1 HP.
            // With 5 HP, a 10 damage hit leaves 1 HP, and the next hit of 1 or more kills.
            if (HP <= 1 && dmg >= 1)
            {
                var networkServer = (Manager as NetworkManagerServer);

                // Only attackers still in the scene with a PlayerStats component share the reward.
                var players = GameObject.Scene.FindObjectsByTag("player").Where(go => playersWhoDamagedMe.Contains(go.Name) && go.GetComponent<PlayerStats>() != null).Select(go => go.GetComponent<PlayerStats>()).ToList();
                if (players.Count > 0)
                {
                    // Gold is split evenly and rounded down, e.g. 10 gold over 3 players gives 3
                    // each; once the boss has fallen, each share is doubled to 6.
                    var rewardPerPlayer = (int)Mathf.Floor(goldReward / (float)players.Count);
					if (SharedGame.I.bossKilled) {
						rewardPerPlayer *= 2;
					}
                    foreach (var player in players)
                    {
                        player.Gold += rewardPerPlayer;
                        networkServer.Sync(player);
                    }
                }

                // Rewards are paid before Kill, so the boss's own kill is paid at the rate in
                // effect before its death flag is raised.
                Kill();
            }
            else
            {
                HP -= dmg;
                // This clamp makes the next hit the lethal one; see the check above.
                if (HP < 1) HP = 1;
                UpdateNametagServer();
            }
        }

        void UpdateNametagServer()
        {
            // The text shows the name, the rounded-up health percentage and the level on two
            // lines; SetNameTagServer syncs it to clients.
            GameObject.GetComponent<NameTag>().SetNameTagServer($"{GameObject.Name} ({HPString})\nlvl {level}");
        }

        /// <summary>
        /// Runs on peers when TakeDamage invokes it; it only plays the hit sound and changes no
        /// state.
        /// </summary>
        void TakeDamageClient(JObject json, float lag)
        {
            SoundPlayer.Play("sound/hit");
        }

        protected override void ServerUpdate()
        {
            // Nothing happens until the enemy is within 0.01 units of its current target.
            if (Vector2.Distance(GameObject.Transform.Position, targetPosition) > 0.01f)
                return;

            // The timer is set when a target is picked, not on arrival. With waitTime 3 and a pick
            // at second 10, the next pick comes no earlier than second 13, or right on arrival if
            // the trip took longer.
            if (nextTargetUpdateTime < Engine.TotalSeconds)
            {
                nextTargetUpdateTime = Engine.TotalSeconds + waitTime;
            }
            else
            {
                return;
            }

            // Draws integer points inside the zone area until one is not the target of any enemy
            // in the zone, this one included.
            while (true)
            {
                var newTargetPosition = new Vector2(
                    Rng.NextInt((int)zone.Area.X, (int)zone.Area.X + (int)zone.Area.Width),
                    Rng.NextInt((int)zone.Area.Y, (int)zone.Area.Y + (int)zone.Area.Height));
                if (zone.GetEnemies().Count(o => o.targetPosition == newTargetPosition) == 0)
                {
                    // Set locally first, then broadcast with the current position so clients snap
                    // to the same start before moving.
                    SetNewTargetPosition(newTargetPosition, GameObject.Transform.Position);
                    Invoke("set_target_position", Json.Make(
                        "target_position_x", targetPosition.X,
                        "target_position_y", targetPosition.Y,
                        "position_x", GameObject.Transform.Position.X,
                        "position_y", GameObject.Transform.Position.Y));
                    break;
                }
            }

            base.ServerUpdate();
        }

        /// <summary>
        /// The server adopts the requested target but rebroadcasts its own position; local and
        /// remote peers place the enemy at the sent position and head for the sent target.
        /// </summary>
        private void SetTargetPositionRPC(JObject json, float lag)
        {
            var (success, target_position_x, target_position_y, position_x, position_y) = Json.Unmake<float, float, float, float>(json,
                "target_position_x",
                "target_position_y",
                "position_x",
                "position_y");
            // Malformed payloads are dropped without changing state.
            if (!success)
                return;

            switch (this.Context)
            {
                // Server
                case ConnectionContext.Server:
                    SetNewTargetPosition(new Vector2(target_position_x, target_position_y), GameObject.Transform.Position);
                    Invoke("set_target_position", Json.Make(
                        "target_position_x", targetPosition.X,
                        "target_position_y", targetPosition.Y,
                        "position_x", GameObject.Transform.Position.X,
                        "position_y", GameObject.Transform.Position.Y));
                    break;
                // Self
                case ConnectionContext.Local:
                    SetNewTargetPosition(new Vector2(target_position_x, target_position_y), new Vector2(position_x, position_y));
                    break;
                // Other people
                case ConnectionContext.Remote:
                    SetNewTargetPosition(new Vector2(target_position_x, target_position_y), new Vector2(position_x, position_y));
                    break;
            }
        }

        /// <summary>
        /// Teleports to the start point before setting the target, which corrects any drift between
        /// peers each time a new leg begins.
        /// </summary>
        public void SetNewTargetPosition(Vector2 targetPosition, Vector2 startPosition)
        {
            GameObject.Transform.Position = startPosition;
            this.targetPosition = targetPosition;
        }

        /// <summary>
        /// On the server, a boss announces its death in chat and records the kill and its time in
        /// SharedGame, which doubles later gold shares in TakeDamage.
        /// </summary>
        public void Kill()
        {
			if (isBoss) {
				ServerChat.I.SendMessageServer($"At last, {GameObject.Name} was slain, freeing The Realm from his tyranny.", MessageType.Gameplay);
				ServerChat.I.SendMessageServer($"Once again, the land's economy begins to prosper. Gold earned is now doubled.", MessageType.Gameplay);
				ServerChat.I.SendMessageServer($"But how long until his grip takes hold of The Realm once more...?", MessageType.Gameplay);
				SharedGame.I.bossKilled = true;
				SharedGame.I.bossKillTime = Engine.TotalSeconds;
			}
            // Removed from the zone before destruction, so the zone no longer lists it when target
            // points are checked.
            zone.RemoveEnemy(this);
            (Manager as NetworkManagerServer).Destroy(this.GameObject);
        }

        /// <summary>
        /// Rebuilds a client copy from the five values written by Serialize; if parsing fails, the
        /// fields keep their defaults.
        /// </summary>
        protected override void DeserializeConstructor(JObject json)
        {
            var (success, target_position_x, target_position_y, speed, waitTime, HP, goldReward) = Json.Unmake<float, float, float, float, int, int>(json,
                "target_position_x",
                "target_position_y",
                "speed",
                "waitTime",
                "HP",
				"goldReward");
            if (!success)
                return;

            this.targetPosition = new Vector2(target_position_x, target_position_y);
            this.speed = speed;
            this.waitTime = waitTime;
            this.HP = HP;
			this.goldReward = goldReward;
        }

        protected override JObject Serialize()
        {
            return Json.Make(
                "target_position_x", targetPosition.X,
                "target_position_y", targetPosition.Y,
                "speed", speed,
                "waitTime", waitTime,
                "HP", HP,
				"goldReward", goldReward);
        }
    }
}
