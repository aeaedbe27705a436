using System.Collections.Generic;

namespace VALRORIO.Configs
{
    /// <summary>
    /// The battle's config tables, filled once by ConfigsLoader from the game config and read by
    /// the battle and the hero screens. Tables are kept per gid, with one entry per level (per
    /// star grade for heroes, a single one for monsters).
    /// </summary>
    public class ConfigsManager
    {
        private static readonly ConfigsManager instance = new ConfigsManager();

        private int version;
        private Dictionary<int, WarriorConfig[]> warriors = new Dictionary<int, WarriorConfig[]>();
        private Dictionary<int, SpellConfig[]> spells = new Dictionary<int, SpellConfig[]>();
        private Dictionary<int, EquipConfig> equips = new Dictionary<int, EquipConfig>();
        private Dictionary<int, AttachmentConfig[]> gems = new Dictionary<int, AttachmentConfig[]>();
        private Dictionary<int, ArtifactConfig[]> artifacts = new Dictionary<int, ArtifactConfig[]>();
        private Dictionary<int, float[]> techs = new Dictionary<int, float[]>();
        private KeyValuePair<float, float>[] shootCurve = new KeyValuePair<float, float>[0];
        private KeyValuePair<float, float>[] missCurve = new KeyValuePair<float, float>[0];
        private KeyValuePair<float, float>[] criticalCurve = new KeyValuePair<float, float>[0];
        private KeyValuePair<float, float>[] tenacityCurve = new KeyValuePair<float, float>[0];
        private Team[] teams = new Team[0];
        private Dictionary<int, SortedDictionary<int, int[]>> monsterSpells = new Dictionary<int, SortedDictionary<int, int[]>>();

        private ConfigsManager()
        {
        }

        public static ConfigsManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The version of the tables, stored in each playback.
        /// </summary>
        public int ExtVersion
        {
            get { return this.version; }
        }

        /// <summary>
        /// Replaces every table. Each curve maps an ability value to a chance and must be sorted
        /// by value.
        /// </summary>
        public void Initiate(int version,
            Dictionary<int, WarriorConfig[]> warriors, Dictionary<int, SpellConfig[]> spells,
            Dictionary<int, EquipConfig> equips, Dictionary<int, AttachmentConfig[]> gems,
            Dictionary<int, ArtifactConfig[]> artifacts, Dictionary<int, float[]> techs,
            KeyValuePair<float, float>[] shootCurve, KeyValuePair<float, float>[] missCurve,
            KeyValuePair<float, float>[] criticalCurve, KeyValuePair<float, float>[] tenacityCurve,
            Team[] teams, Dictionary<int, SortedDictionary<int, int[]>> monsterSpells)
        {
            this.version = version;
            this.warriors = warriors;
            this.spells = spells;
            this.equips = equips;
            this.gems = gems;
            this.artifacts = artifacts;
            this.techs = techs;
            this.shootCurve = shootCurve;
            this.missCurve = missCurve;
            this.criticalCurve = criticalCurve;
            this.tenacityCurve = tenacityCurve;
            this.teams = teams;
            this.monsterSpells = monsterSpells;
        }

        /// <summary>
        /// The config of a unit type at a level (a star grade for heroes). A level past the end
        /// gives the last entry, and an empty slot the nearest lower one that is filled. An
        /// unknown type gives null.
        /// </summary>
        public WarriorConfig GetWarriorConfig(int gid, int level)
        {
            WarriorConfig[] configs;
            if (!this.warriors.TryGetValue(gid, out configs) || configs.Length == 0)
            {
                return null;
            }
            int index = level < 0 ? 0 : (level >= configs.Length ? configs.Length - 1 : level);
            for (int i = index; i >= 0; i--)
            {
                if (configs[i] != null)
                {
                    return configs[i];
                }
            }
            for (int i = index + 1; i < configs.Length; i++)
            {
                if (configs[i] != null)
                {
                    return configs[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Null for an unknown spell or a level it does not have.
        /// </summary>
        public SpellConfig GetSpellConfig(int gid, int level)
        {
            return Find(this.spells, gid, level);
        }

        public ArtifactConfig GetArtifactConfig(int gid, int level)
        {
            return Find(this.artifacts, gid, level);
        }

        public AttachmentConfig GetGemConfig(int gid, int level)
        {
            return Find(this.gems, gid, level);
        }

        public EquipConfig GetEquipConfig(int gid)
        {
            EquipConfig ret;
            this.equips.TryGetValue(gid, out ret);
            return ret;
        }

        /// <summary>
        /// 0 for an unknown equip.
        /// </summary>
        public int GetEquipQuality(int gid)
        {
            EquipConfig equip = this.GetEquipConfig(gid);
            return equip != null ? equip.quality : 0;
        }

        /// <summary>
        /// The teams among teamIds (by their gid) whose every needed hero is among memberIds.
        /// </summary>
        public Team[] GetBuiltTeams(int[] teamIds, int[] memberIds)
        {
            List<Team> ret = new List<Team>();
            if (teamIds != null)
            {
                foreach (Team team in this.teams)
                {
                    if (System.Array.IndexOf(teamIds, team.defaultAvatar) >= 0 && team.CanBuilt(memberIds))
                    {
                        ret.Add(team);
                    }
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// The hit chance a shoot value gives.
        /// </summary>
        public float QueryShoot(float value)
        {
            return Query(this.shootCurve, value);
        }

        /// <summary>
        /// The dodge chance a miss value gives.
        /// </summary>
        public float QueryMiss(float value)
        {
            return Query(this.missCurve, value);
        }

        public float QueryCritical(float value)
        {
            return Query(this.criticalCurve, value);
        }

        public float QueryTenacity(float value)
        {
            return Query(this.tenacityCurve, value);
        }

        private static T Find<T>(Dictionary<int, T[]> table, int gid, int level) where T : class
        {
            T[] levels;
            if (table.TryGetValue(gid, out levels) && level >= 0 && level < levels.Length)
            {
                return levels[level];
            }
            return null;
        }

        /// <summary>
        /// Reads a curve by straight lines between its points, starting from (0, 0) and flat past
        /// the last point. For example with points (100, 0.1) and (300, 0.2), 200 gives 0.15 and
        /// 50 gives 0.05.
        /// </summary>
        private static float Query(KeyValuePair<float, float>[] curve, float value)
        {
            float lastKey = 0;
            float lastValue = 0;
            foreach (KeyValuePair<float, float> point in curve)
            {
                if (value <= point.Key)
                {
                    if (point.Key == lastKey)
                    {
                        return point.Value;
                    }
                    return lastValue + (point.Value - lastValue) * (value - lastKey) / (point.Key - lastKey);
                }
                lastKey = point.Key;
                lastValue = point.Value;
            }
            return lastValue;
        }
    }
}
