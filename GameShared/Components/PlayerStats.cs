/*
 * Holds a player's hit points, gold, weapon and armor, and runs the server side of hits, death,
 * purchases and chat notices. Clients send requests through Invoke ("ServerHit", "ServerKillMe",
 * "buy"). The server subscribes to these in ServerStart, then validates each request, changes the
 * state and syncs it. Setting Hp, Gold or an equipment id raises the matching event; on the server
 * those events keep the name tag current and clamp Hp to MaxHp. Equipment travels as id strings,
 * resolved against the loaded content or parsed as enchanted items.
 */
using GameShared.Components.Enemy;
using GameShared.JsonContentLoader;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VikingEngine;
using VikingEngine.Network.Components;

namespace GameShared.Components
{
    public class PlayerStats : NetworkComponent
    {
        private int _hp;
        public int Hp
        {
            get => _hp;
            set {
                _hp = value;
                OnHpChange?.Invoke(_hp);
            }
        }

        /// <summary>
        /// Without armor the maximum is 100.
        /// </summary>
        public int MaxHp => Armor?.MaxHP ?? 100;
        public string HPString => _hp.Pretty() + " HP";

        private int _gold;
        public int Gold
        {
            get => _gold;

            set { 
                _gold = value;
                
                OnGoldChange?.Invoke(_gold);
            }
        }
        public WeaponContent Weapon { get; private set; }
        
        public string WeaponId 
        {
            get => Weapon?.id ?? "";
            set 
            {
                // The weapon is cleared first. An id that matches no content and does not parse
                // therefore leaves no weapon, and no change event fires.
                Weapon = null;
                if (JsonContentLoader.JsonContent.Weapons.ContainsKey(value))  
                    Weapon = JsonContentLoader.JsonContent.Weapons[value];
                else
                    Weapon = WeaponContent.ParseEnchanted(value);
                if (Weapon != null) OnEquipmentChange?.Invoke();
            }
        }

        public ArmorContent Armor
        {
            get; private set;
        }
        public string ArmorId
        {
            get => Armor?.id ?? "";
            set
            {
                Armor = null;
                if (JsonContentLoader.JsonContent.Armors.ContainsKey(value))  
                    Armor = JsonContentLoader.JsonContent.Armors[value];
                else
                    Armor = ArmorContent.ParseEnchanted(value);
                if (Armor != null) {
                    // Equipping armor also changes the player's sprite and tint, so the object
                    // needs a SpriteRenderer.
                    GameObject.GetComponent<SpriteRenderer>().Sprite = Armor.equippedSprite;
                    GameObject.GetComponent<SpriteRenderer>().Color = Armor.color;
                    OnEquipmentChange?.Invoke();
                }
            }
        }

        public event Action OnEquipmentChange;
        public event Action<int> OnGoldChange;
        public event Action<int> OnHpChange;

        protected override void ServerStart()
        {
            Subscribe("buy", ServerBuy);
            Subscribe("ServerHit", ServerHit);
            Subscribe("ServerKillMe", ServerKillMe);

            StartCoroutine(WelcomeMessageCoroutine());

            // On an equipment change the name tag handler runs before the Hp clamp. The clamp then
            // assigns Hp, which raises OnHpChange and refreshes the tag again.
            OnEquipmentChange += UpdateNameTagServer;
            OnHpChange += (hp) => UpdateNameTagServer();

            OnEquipmentChange += () =>
            {
                Hp = Math.Min(Hp, MaxHp);
            };

            base.ServerStart();
        }

        protected override void LocalStart()
        {
            GameObject.AddTag("local_player");
            base.LocalStart();
        }

        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Weapon level then armor level, each 1 when that slot is empty, for example "3:2".
        /// </summary>
        private string LevelString => $"{Weapon?.level ?? 1}:{Armor?.level ?? 1}";

        private void UpdateNameTagServer()
        {
            GameObject.GetComponent<NameTag>().SetNameTagServer($"{GameObject.Name} ({HPString})\nlvl {LevelString}");
            GameObject.GetComponent<NameTag>().SetIconServer(Weapon.sprite, Weapon.color);
        }

        public void LocalHit(EnemyProjectile projectile)
        {
            SoundPlayer.Play("sound/hit");
            SoundPlayer.Play("sound/beep");

            Invoke("ServerHit", JsonHelper.Json.Make(
                "id", projectile.GameObject.ID
            ));
        }

        private void ServerHit(JObject json, float lag)
        {
            var (success, projectileGuid) = JsonHelper.Json.Unmake<Guid>(json,
                "id"
            );
            if (!success) return;

            float tolerance = 10f;
            var projectile = GameObject.Scene.FindObjectById(projectileGuid)?.GetComponent<EnemyProjectile>();
            // The projectile must still exist and be within 10 units of this player as the server
            // sees it (squared distance under 100). It is destroyed once its damage is applied.
            if (projectile != null && Vector2.DistanceSqr(projectile.GameObject.Transform.Position, GameObject.Transform.Position) < tolerance * tolerance)
            {
                TakeDamage(projectile.Damage, projectile.ShooterGuid);
                (Manager as VikingEngine.Network.Manager.NetworkManagerServer).Destroy(projectile.GameObject);
            }
        }

        public void LocalKillMe()
        {
            Invoke("ServerKillMe", JsonHelper.Json.Make());
        }

        private void ServerKillMe(JObject json, float lag)
        {
            // A hit of MaxHp first takes Hp down to the floor of 1, then a hit of 1 at that floor
            // calls Die; at Hp 1 only the second step runs.
            if (Hp > 1) TakeDamage(MaxHp, Guid.Empty);
            TakeDamage(1, Guid.Empty);
        }

        public void TakeDamage(int damage, Guid shooter)
        {
            // Damage never takes Hp below 1: a hit that would go lower stops at 1, and death comes
            // from the next hit of at least 1 while at 1. For example, Hp 10 and damage 15 leave
            // Hp at 1, and a later hit of 3 calls Die. Damage of 0 never kills.
            if (Hp <= 1 && damage >= 1) 
            {
                Die(shooter);
                return;
            }
            
            Hp -= damage;
            if (Hp < 1) Hp = 1;

            (Manager as VikingEngine.Network.Manager.NetworkManagerServer).Sync(this);
        }

        private void Die(Guid shooterId)
        {
            Hp = MaxHp;
            // Half the gold, rounded up, is lost, so 7 gold loses 4 and keeps 3.
            int goldLoss = (int)Mathf.Ceiling(Gold / 2f);
            Gold -= goldLoss;
            GameObject.Transform.Position = SharedGame.SpawnPoint;
            (Manager as VikingEngine.Network.Manager.NetworkManagerServer).Sync(GameObject);

            // Only when the shooter is found with an EnemyBehavior is it credited with the kill
            // and named in the chat message.
            var npc = GameObject.Scene.FindObjectById(shooterId)?.GetComponent<EnemyBehavior>();
            if (npc != null)
            {
                npc.KilledPlayer(GameObject.Name);
                ServerChat.I.SendMessageServer($"{GameObject.Name} was slain by {npc.GameObject.Name} ({npc.Damage} damage)", MessageType.Gameplay);
            }
            else
            {
                ServerChat.I.SendMessageServer($"{GameObject.Name} has died.", MessageType.Gameplay);
            }

            ServerSendMessage($"You lost {goldLoss} gold (half of what you had).", MessageType.Error);
        }

        protected override void DeserializeConstructor(JObject json)
        {
            var (success, gold, armorId, weaponId, hp) = JsonHelper.Json.Unmake<int, string, string, int>(json,
                "gold",
                "armor_id",
                "weapon_id",
                "hp"
            );
            if (success)
            {
                // Hp is assigned last, so whatever the equipment setters' handlers do to it, the
                // value read from the JSON is the one kept.
                Gold = gold;
                ArmorId = armorId;
                WeaponId = weaponId;
                Hp = hp;
            }
        }

        protected override JObject Serialize()
        {
            return JsonHelper.Json.Make(
                "gold", Gold,
                "armor_id", ArmorId,
                "weapon_id", WeaponId,
                "hp", Hp
            );
        }

        private IEnumerator WelcomeMessageCoroutine()
        {
            // Sent only to this player's owner, two seconds after the server starts the component.
            yield return new WaitSeconds(2);

            ServerSendMessage($"Welcome to Realm of the Mad Lad (version {SharedGame.GAME_VERSION})! Press enter to chat. Try typing /help", MessageType.System);
        }

        public void ServerSendMessage(string msg, MessageType type)
        {
            ServerChat.I.SendMessageServer(msg, type, Owner);
        }

        public void LocalBuy(NPCBehaviour npc, bool enchanted)
        {
            Invoke("buy", JsonHelper.Json.Make(
                "npc_x", npc.GameObject.Transform.Position.X,
                "npc_y", npc.GameObject.Transform.Position.Y,
                "enchanted", enchanted
            ));
        }

        public void ServerBuy(JObject json, float lag)
        {
            var (success, npcX, npcY, enchanted) = JsonHelper.Json.Unmake<float, float, bool>(json,
                "npc_x",
                "npc_y",
                "enchanted"
            );
            if (success)
            {
                var npcPos = new Vector2(npcX, npcY);
                // The client sends only the NPC's position. The server searches within Vector2.One
                // of it and takes the first object that has an NPCBehaviour.
                var npcObj = GameObject.Scene
                    .FindGameObjectsWithinDistance(npcPos, Vector2.One)
                    .FirstOrDefault(g => g.GetComponent<NPCBehaviour>() != null);

                if (npcObj == null) return;
                var npc = npcObj.GetComponent<NPCBehaviour>();
                if (npc == null) return;

                // The limit is 2 units between the player and the NPC found on the server.
                if (Vector2.Distance(GameObject.Transform.Position, npcObj.Transform.Position) > 2)
                {
                    // We're not close enough to the NPC.
                    return;
                }

                var item = npc.Item;
                if (enchanted)
                {
                    // Enchanting compares the equipped item of the same slot; an empty slot
                    // counts as level 0.
                    if (((item is ArmorContent ? (ItemContent)Armor : Weapon)?.level ?? 0) <= item.level) return;
                    // The enchanted item is made from what is equipped in that slot, and it
                    // replaces the NPC's item for the checks and the purchase below.
                    if (item is ArmorContent a) item = a.Enchanted(Armor);
                    else if (item is WeaponContent w) item = w.Enchanted(Weapon);
                }

                if (Gold < item.Price) return;
                // The requirement applies to both equipped levels: weapon 3 and armor 1 against a
                // requirement of 2 fails on the armor.
                if ((Weapon?.level ?? 0) < item.LevelRequirement) return;
                if ((Armor?.level ?? 0) < item.LevelRequirement) return;

                // Equipping goes through the id setters, so the item is looked up again by id and
                // the equipment handlers run before the gold is taken and the state is synced.
                if (item is ArmorContent ar)
                {
                    ArmorId = ar.id;
                }
                else
                {
                    WeaponId = item.id;
                }
                Gold -= item.Price;
                (Manager as VikingEngine.Network.Manager.NetworkManagerServer).Sync(this);

                ServerSendMessage($"You bought {item.name} from {npcObj.Name} for {item.Price} gold!", MessageType.Gameplay);
            }
        }
    }
}
