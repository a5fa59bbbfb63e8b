/*
 * Loads tab-separated content tables for armor, enemies, NPCs, weapons and per-level balance into
 * static dictionaries, the first time JsonContent is touched. Each table is turned into a JObject
 * keyed by its first column, and a converter lambda builds one content object per row. Item and
 * enemy stats are not stored: each getter works them out on demand from the object's type and from
 * the LevelBalance row for its level, so LevelBalance must hold every level that any content row
 * uses. Enchanted items are built by joining two ids with a separator and are resolved again by
 * splitting that id and looking up both ends.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using VikingEngine;

namespace GameShared.JsonContentLoader
{
    /// <summary>
    /// Plain holder for one row of the NPC table; unlike the item classes it has no derived stats
    /// and no level.
    /// </summary>
    public class NpcContent
    {
        public readonly string id;
        public readonly string name;
        public readonly string sprite;
        public readonly Color color;

        public NpcContent(string id, string name, string sprite, Color color)
        {
            this.id = id;
            this.name = name;
            this.sprite = sprite;
            this.color = color;
        }
    }

    /// <summary>
    /// Armor item whose only derived stat is MaxHP, read from the balance row for its level.
    /// </summary>
    public class ArmorContent : ItemContent
    {
        public readonly string equippedSprite;

        /// <summary>
        /// Throws KeyNotFoundException when LevelBalance has no row for this level.
        /// </summary>
        public int MaxHP => JsonContent.LevelBalance[level].armor_max_hp;

        public ArmorContent(string id, string name, string sprite, string equippedSprite, Color color, int level)
        {
            this.id = id;
            this.name = name;
            this.sprite = sprite;
            this.equippedSprite = equippedSprite;
            this.color = color;
            this.level = level;
        }

        /// <summary>
        /// Keeps this item's name, sprites and color, but takes the argument's level; the result's
        /// id joins both ids so ParseEnchanted can rebuild it. Example: "a".Enchanted("b") gives id
        /// "a@enchanted_from@b", named "Enchanted " plus a's name, with b's level and so b's price
        /// and MaxHP.
        /// </summary>
        public ArmorContent Enchanted(ArmorContent source)
        {
            return new ArmorContent(
                id + enchantSplit + source.id,
                "Enchanted " + name,
                sprite,
                equippedSprite,
                color,
                source.level);
        }

        /// <summary>
        /// Returns null when the id has no separator or either end is not a known armor id. An id
        /// with extra separators, enchanted from an enchanted item, takes its level from its last
        /// part.
        /// </summary>
        public static ArmorContent ParseEnchanted(string id)
        {
            // For a two-part id, the rebuilt item's id equals the input; for a longer id, the
            // middle parts are not used, so the rebuilt id holds only the first and last parts.
            string[] ids = id.Split(enchantSplit);
            if (ids.Length < 2)
            {
                return null;
            }
            if (!JsonContent.Armors.ContainsKey(ids[0]))
            {
                return null;
            }
            if (!JsonContent.Armors.ContainsKey(ids[^1]))
            {
                return null;
            }

            var ench = JsonContent.Armors[ids[0]];
            var base_ = JsonContent.Armors[ids[^1]];
            return ench.Enchanted(base_);
        }
    }

    /// <summary>
    /// Weapon item; range, speed, fire rate and a damage scale depend only on its WeaponType, and
    /// damage also depends on the balance row for its level.
    /// </summary>
    public class WeaponContent : ItemContent
    {
        public enum WeaponType { ranged, onehand, twohand }
        public readonly WeaponType type;

        public WeaponContent(string id, string name, string sprite, Color color, WeaponType type, int level)
        {
            this.id = id;
            this.name = name;
            this.sprite = sprite;
            this.color = color;
            this.type = type;
            this.level = level;
        }

        public float ProjectileRange
        {
            get
            {
                switch (type)
                {
                    case WeaponType.onehand: return 4f;
                    case WeaponType.twohand: return 6f;
                    case WeaponType.ranged: return 8f;
                    default: return 0f;
                }
            }
        }

        public float ProjectileSpeed
        {
            get
            {
                switch (type)
                {
                    case WeaponType.onehand: return 16f;
                    case WeaponType.twohand: return 18f;
                    case WeaponType.ranged: return 20f;
                    default: return 0f;
                }
            }
        }

        /// <summary>
        /// Seconds a projectile lives to cover its range: onehand 4/16 = 0.25, twohand 6/18 ≈ 0.33,
        /// ranged 8/20 = 0.4.
        /// </summary>
        public float ProjectileLifetime => ProjectileRange / ProjectileSpeed;

        /// <summary>
        /// Damage per shot is the level's weapon_dps split over the shots per second and scaled by
        /// type, so Damage × FireRate comes back close to that dps. Example with weapon_dps 10:
        /// onehand 10/2.5×1 = 4; twohand 10/1.75×0.9 ≈ 5.14, rounded to 5; ranged 10/3.5×0.8 ≈
        /// 2.29, rounded to 2.
        /// </summary>
        public int Damage
        {
            get
            {
                float typeScale = 1;
                switch (type)
                {
                    case WeaponType.onehand: typeScale = 1; break;
                    case WeaponType.twohand: typeScale = .9f; break;
                    case WeaponType.ranged: typeScale = .8f; break;
                }
                return (int)Mathf.Round(JsonContent.LevelBalance[level].weapon_dps / FireRate * typeScale);
            }
        }

        /// <summary>
        /// Used as shots per second: Damage divides the level's dps by this value.
        /// </summary>
        public float FireRate
        {
            get
            {
                switch (type)
                {
                    case WeaponType.onehand: return 2.5f;
                    case WeaponType.twohand: return 1.75f;
                    case WeaponType.ranged: return 3.5f;
                    default: return 0f;
                }
            }
        }

        /// <summary>
        /// Same rule as ArmorContent.Enchanted: this item's look and type, the argument's level.
        /// </summary>
        public WeaponContent Enchanted(WeaponContent source)
        {
            return new WeaponContent(
                id + enchantSplit + source.id,
                "Enchanted " + name,
                sprite,
                color,
                type,
                source.level);
        }

        /// <summary>
        /// Returns null unless the id has a separator and both its first and last parts are known
        /// weapon ids; the weapon type comes from the first part and the level from the last.
        /// </summary>
        public static WeaponContent ParseEnchanted(string id)
        {
            string[] ids = id.Split(enchantSplit);
            if (ids.Length < 2)
            {
                return null;
            }
            if (!JsonContent.Weapons.ContainsKey(ids[0]))
            {
                return null;
            }
            if (!JsonContent.Weapons.ContainsKey(ids[^1]))
            {
                return null;
            }

            var ench = JsonContent.Weapons[ids[0]];
            var base_ = JsonContent.Weapons[ids[^1]];


            return ench.Enchanted(base_);
        }
    }

    /// <summary>
    /// Shared fields for armor and weapons; enchanted ids are formed by joining two ids with
    /// enchantSplit.
    /// </summary>
    public abstract class ItemContent
    {
        public string id;
        public string name;
        public string sprite;
        public Color color;
        public int level;

        /// <summary>
        /// Throws KeyNotFoundException when LevelBalance has no row for this level.
        /// </summary>
        public int Price => JsonContent.LevelBalance[level].item_price;
        /// <summary>
        /// One less than the level, capped at 10: level 1 needs 0, level 5 needs 4, and levels 11
        /// and up need 10.
        /// </summary>
        public int LevelRequirement => level > 10 ? 10 : level - 1;

        /// <summary>
        /// Ids in the tables must not contain this text, or ParseEnchanted would split them.
        /// </summary>
        protected const string enchantSplit = "@enchanted_from@";
    }

    /// <summary>
    /// One row of the balance table, keyed in LevelBalance by level; item and enemy stats for that
    /// level are derived from these values.
    /// </summary>
    public class BalanceLevel
    {
        public BalanceLevel(int level, int item_price, float weapon_dps, float time_to_kill_enemy, int armor_max_hp, int enemies_to_tank_before_dying, int enemy_gold_drop)
        {
            this.level = level;
            this.item_price = item_price;
            this.weapon_dps = weapon_dps;
            this.time_to_kill_enemy = time_to_kill_enemy;
            this.armor_max_hp = armor_max_hp;
            this.enemies_to_tank_before_dying = enemies_to_tank_before_dying;
            this.enemy_gold_drop = enemy_gold_drop;
        }

        public readonly int level;
        public readonly int item_price;
        public readonly float weapon_dps;
        public readonly float time_to_kill_enemy;
        public readonly int armor_max_hp;
        public readonly int enemies_to_tank_before_dying;
        public readonly int enemy_gold_drop;
    }

    /// <summary>
    /// Enemy definition; speed, timing, damage, gold and health are derived from its EnemyType and
    /// from the balance row for its level.
    /// </summary>
    public class EnemyContent
    {
        public readonly string id;
        public readonly string name;
        public readonly string sprite;
        public readonly Color color;
        public readonly EnemyType type;
        public readonly int level;

        /// <summary>
        /// Same threshold at which ItemContent.LevelRequirement stops rising.
        /// </summary>
        public bool IsBoss 
        {
            get => level > 10;
        }

        public enum EnemyType { tank, fast, normal }

        /// <summary>
        /// Grows by 0.1 for each doubling of level: level 1 gives 1, level 4 gives 1.2, level 8
        /// gives 1.3.
        /// </summary>
        private float SpeedScale
        {
            get
            {
                return 1 + Mathf.Log(level, 2) * .1f;
            }
        }

        public float Speed
        {
            get
            {
                switch (type)
                {
                    case EnemyType.fast: return 4.5f * SpeedScale;
                    case EnemyType.normal: return 3.2f * SpeedScale;
                    case EnemyType.tank: return 2.5f * SpeedScale;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Divides by SpeedScale where Speed multiplies, so higher levels both move faster and wait
        /// less; normal at level 4 waits 2.5/1.2 ≈ 2.08.
        /// </summary>
        public float WaitTime
        {
            get
            {
                switch (type)
                {
                    case EnemyType.fast: return .25f / SpeedScale;
                    case EnemyType.normal: return 2.5f / SpeedScale;
                    case EnemyType.tank: return 4f / SpeedScale;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// The first division is between two ints and truncates before the float division. Example:
        /// armor_max_hp 100, enemies_to_tank_before_dying 3, time_to_kill_enemy 4 gives 100/3 = 33,
        /// then 33/4 = 8.25. A zero enemies_to_tank_before_dying throws DivideByZeroException.
        /// </summary>
        public float DPS => JsonContent.LevelBalance[level].armor_max_hp / JsonContent.LevelBalance[level].enemies_to_tank_before_dying / JsonContent.LevelBalance[level].time_to_kill_enemy;
        public float Firerate
        {
            get
            {
                switch (type)
                {
                    case EnemyType.fast: return 1f;
                    case EnemyType.normal: return .75f;
                    case EnemyType.tank: return .5f;
                    default: return 1f;
                }
            }
        }
        public int Damage
        {
            get
            {
                float typeScale = 1;
                switch (type)
                {
                    case EnemyType.fast: typeScale = .75f; break;
                    case EnemyType.normal: typeScale = 1f; break;
                    case EnemyType.tank: typeScale = 1.25f; break;
                }
                // With DPS 8.25: fast 8.25/1×0.75 ≈ 6.19, rounded to 6; normal 8.25/0.75×1 = 11;
                // tank 8.25/0.5×1.25 = 20.625, rounded to 21.
                return (int)Mathf.Round(DPS / Firerate * typeScale);
            }
        }

        public float ProjectileSpeed
        {
            get
            {
                switch (type)
                {
                    case EnemyType.fast: return 14f;
                    case EnemyType.normal: return 12f;
                    case EnemyType.tank: return 10f;
                    default: return 1f;
                }
            }
        }

        public float ProjectileRange => 7f;
        /// <summary>
        /// Fast 7/14 = 0.5, normal 7/12 ≈ 0.58, tank 7/10 = 0.7 seconds.
        /// </summary>
        public float ProjectileLifetime => ProjectileRange / ProjectileSpeed;

        /// <summary>
        /// Tank has no case here and keeps a scale of 1.
        /// </summary>
        public int GoldDrop
        {
            get
            {
                float typeScale = 1;
                switch (type)
                {
                    case EnemyType.fast: typeScale = 1.25f; break;
                    case EnemyType.normal: typeScale = 1.12f; break;
                }
                // Math.Round rounds halves to the even number: enemy_gold_drop 10 for a fast enemy
                // gives 12.5, rounded to 12; for a normal enemy it gives 11.2, rounded to 11.
                return (int)Math.Round(JsonContent.LevelBalance[level].enemy_gold_drop * typeScale);
            }
        }

        /// <summary>
        /// Sized so that a weapon dealing its level's weapon_dps takes about time_to_kill_enemy
        /// seconds to kill it: dps 10 and 4 seconds gives 40.
        /// </summary>
        public int MaxHP
        {
            get
            {
                return (int)Mathf.Round(JsonContent.LevelBalance[level].weapon_dps * JsonContent.LevelBalance[level].time_to_kill_enemy);
            }
        }

        public EnemyContent(string id, string name, string sprite, Color color, EnemyType type, int level)
        {
            this.id = id;
            this.name = name;
            this.sprite = sprite;
            this.color = color;
            this.type = type;
            this.level = level;
        }
    }

    /// <summary>
    /// Static tables filled once by the static constructor; a failing file, row or parse there
    /// makes every later access of JsonContent throw TypeInitializationException.
    /// </summary>
    public static class JsonContent
    {
        public static readonly Dictionary<string, ArmorContent> Armors;
        public static readonly Dictionary<string, EnemyContent> Enemies;
        public static readonly Dictionary<string, NpcContent> Npcs;
        public static readonly Dictionary<string, WeaponContent> Weapons;
        public static readonly Dictionary<int, BalanceLevel> LevelBalance;

        /// <summary>
        /// File paths are relative, so they resolve against the process's current directory. The
        /// tables load in this order, but no converter reads another table.
        /// </summary>
        static JsonContent()
        {
            Armors = Load<ArmorContent>(
                "JsonContent/armor.csv",
                (id, json) =>
                {
                    // The named columns come back in the listed order, starting at Item2; Item1 is
                    // not used by any converter.
                    var unmade = JsonHelper.Json.Unmake<string, string, string, string, int>(json, "name", "sprite", "equipped_sprite", "color", "level");
                    var name = unmade.Item2;
                    var sprite = unmade.Item3;
                    var equippedSprite = unmade.Item4;
                    var colorHex = unmade.Item5;
                    var level = unmade.Item6;
                    var color = Color.FromHex(colorHex);
                    return new ArmorContent(id, name, sprite, equippedSprite, color, level);
                }
            );

            Enemies = Load<EnemyContent>(
                "JsonContent/enemies.csv",
                (id, json) =>
                {
                    var unmade = JsonHelper.Json.Unmake<string, string, string, string, int>(json, "name", "sprite", "color", "type", "level");
                    var name = unmade.Item2;
                    var sprite = unmade.Item3;
                    var colorHex = unmade.Item4;
                    var typeString = unmade.Item5;
                    var level = unmade.Item6;
                    var color = Color.FromHex(colorHex);
                    // Enum.Parse is case-sensitive and throws on a type name that does not match a
                    // member.
                    var type = Enum.Parse<EnemyContent.EnemyType>(typeString);
                    return new EnemyContent(id, name, sprite, color, type, level);
                }
            );

            Npcs = Load<NpcContent>(
                "JsonContent/npcs.csv",
                (id, json) =>
                {
                    var unmade = JsonHelper.Json.Unmake<string, string, string>(json, "name", "sprite", "color");
                    var name = unmade.Item2;
                    var sprite = unmade.Item3;
                    var colorHex = unmade.Item4;
                    var color = Color.FromHex(colorHex);
                    return new NpcContent(id, name, sprite, color);
                }

            );

            Weapons = Load<WeaponContent>(
                "JsonContent/weapons.csv",
                (id, json) =>
                {
                    var unmade = JsonHelper.Json.Unmake<string, string, string, string, int>(json, "name", "sprite", "color", "type", "level");
                    var name = unmade.Item2;
                    var sprite = unmade.Item3;
                    var colorHex = unmade.Item4;
                    var typeString = unmade.Item5;
                    var level = unmade.Item6;
                    var color = Color.FromHex(colorHex);
                    var type = Enum.Parse<WeaponContent.WeaponType>(typeString);
                    return new WeaponContent(id, name, sprite, color, type, level);
                }
            );

            // Load keys by the id text; this re-keys by the integer parsed from it, so ids such as
            // "1" and "01" would collide and make ToDictionary throw.
            LevelBalance = Load<BalanceLevel>(
                "JsonContent/balance.csv",
                (id, json) => {
                    var unmade = JsonHelper.Json.Unmake<int, float, float, int, int, int>(
                        json,
                        "item_price", "weapon_dps",
                        "time_to_kill_enemy", "armor_max_hp", "enemies_to_tank_before_dying", "enemy_gold_drop");
                    int item_price = unmade.Item2;
                    float weapon_dps = unmade.Item3;
                    float time_to_kill_enemy = unmade.Item4;
                    int armor_max_hp = unmade.Item5;
                    int enemies_to_tank_before_dying = unmade.Item6;
                    int enemy_gold_drop = unmade.Item7;
                    return new BalanceLevel(
                        int.Parse(id), item_price, weapon_dps, time_to_kill_enemy,
                        armor_max_hp, enemies_to_tank_before_dying, enemy_gold_drop);
                }
            ).ToDictionary(p => p.Value.level, p => p.Value);
        }

        /// <summary>
        /// Reads the whole file and converts every row, keyed by its id. Dictionary.Add would throw
        /// on a duplicate id, but CsvToKeyedJson already rejects those.
        /// </summary>
        static Dictionary<string, T> Load<T>(string file, Func<string, JObject, T> converter)
        {
            var collection = new Dictionary<string, T>();

            string data = File.ReadAllText(file);
            JObject json = CsvToKeyedJson(data, "\t");
            foreach (var p in json)
            {
                // Every value CsvToKeyedJson produces is a JObject, so this test skips nothing for
                // these tables.
                if (p.Value is JObject j)
                {
                    collection.Add(p.Key, converter(p.Key, j));
                }
            }

            return collection;
        }

        /// <summary>
        /// Turns a header line plus data rows into one JObject whose property names are the first
        /// cell of each row and whose values map header titles to cells. Blank lines are skipped.
        /// </summary>
        static JObject CsvToKeyedJson(string csv, string separator = ",")
        {
            var json = new JObject();

            // Removing carriage return characters when parsing
            var lines = csv.Replace("\r", "").Split('\n');
            // Header cells name the columns; the first header cell is never read because column 0
            // becomes the row id.
            var titles = lines[0].Split(separator);
            foreach (string line in lines.Skip(1))
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                var lineJson = new JObject();
                var lineParts = line.Split(separator);

                // Can be a number or a string
                var id = lineParts[0];

                // A row with more cells than the header throws on titles[i]; a row with fewer
                // simply lacks those properties.
                for (int i = 1; i < lineParts.Length; i++)
                {
                    object obj = lineParts[i];
                    // NumberStyles.Any also accepts thousands separators and surrounding
                    // whitespace, so a cell such as "1,000" becomes the number 1000.
                    if (float.TryParse(lineParts[i], NumberStyles.Any, CultureInfo.InvariantCulture, out float @float))
                    {
                        // Values in scientific notation stay strings
                        if (lineParts[i].Contains('e') || lineParts[i].Contains('E'))
                        {
                            // Scientific notation
                            obj = lineParts[i];
                        }
                        else
                        {
                            obj = @float;
                        }
                    }
                    else if (bool.TryParse(lineParts[i], out bool @bool))
                    {
                        // Matching is case-insensitive, so "True" and "false" both become JSON
                        // booleans; anything else stays a string.
                        obj = @bool;
                    }

                    lineJson.Add(titles[i], JToken.FromObject(obj));
                }

                // JObject.Add throws when two rows share an id.
                json.Add(id, lineJson);
            }

            return json;
        }
    }

}
