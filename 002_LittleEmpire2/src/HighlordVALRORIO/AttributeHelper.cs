/*
 * Builds a hero whose equipment, gem and artifact levels are raised to the caps allowed at a given
 * user level. Three setup calls fill shared state on the single Instance: SetTeamConfig records
 * which warrior configs are heroes, SetUserLevelLimit stores the caps for each user level, and
 * SetArtifactConf stores each artifact's top level. GetMaxAttributeHero copies a hero's data with
 * those caps applied, then passes it with an army built from the team ids to
 * ArmyHelper.CreateWarrior. All three setup calls must run before it.
 */
using System.Collections.Generic;
using VALRORIO;
using VALRORIO.Configs;
using VALRORIO.Utils;
using com.zenmera.highlordserver.proto.config;
using Data = VALRORIO.Data;

namespace HighlordVALRORIO
{    
    /// <summary>
    /// Caps on hero upgrade, equipment level and gem level that apply at one user level.
    /// </summary>
    internal class UserLevelLimit
    {
        public int heroUpgrade;
        public int equipLevel;
        public int gemLevel;
    }

    public class AttributeHelper
    {
        public static AttributeHelper Instance = new AttributeHelper();

        private int[] m_teamIds;
        public int[] TeamIds
        {
            get
            {
                return m_teamIds;
            }
        }

        Dictionary<int, UserLevelLimit> m_levelLimits;
        Dictionary<int, int> m_artifactLevels;

        private AttributeHelper()
        {
        }
        /// <summary>
        /// Keeps only the keys whose first config is a hero, in dictionary enumeration order. A key
        /// whose array is empty throws on pair.Value[0].
        /// </summary>
        public void SetTeamConfig(Dictionary<int, WarriorConfig[]> team)
        {
            List<int> teamIds = new List<int>();
            foreach (KeyValuePair<int, WarriorConfig[]> pair in team)
            {
                if (pair.Value[0].isHero)
                {
                    teamIds.Add(pair.Key);
                }
            }
            m_teamIds = teamIds.ToArray();
        }

        /// <summary>
        /// Replaces any earlier table. If two entries share a userLevel, the later one wins.
        /// </summary>
        public void SetUserLevelLimit(List<PBUserLevelConf> limits)
        {
            m_levelLimits = new Dictionary<int, UserLevelLimit>();
            foreach (var level in limits)
            {
                UserLevelLimit limit = new UserLevelLimit();
                limit.equipLevel = level.equipLevelLimit;
                limit.gemLevel = level.gemLevelLimit;
                limit.heroUpgrade = level.heroUpgradeLimit;
                m_levelLimits[level.userLevel] = limit;
            }
        }
        /// <summary>
        /// Maps each artifact id to its highest level index, which is the config count minus one;
        /// for example, three configs give level 2.
        /// </summary>
        public void SetArtifactConf(Dictionary<int, ArtifactConfig[]> artifacts)
        {
            m_artifactLevels = new Dictionary<int, int>();
            foreach (var artifact in artifacts)
            {
                m_artifactLevels[artifact.Key] = artifact.Value.Length - 1;
            }
        }

        /// <summary>
        /// Reads equips as (id, level) pairs, keeps each id and sets every level to the given one,
        /// so [101,3,202,5] with level 10 becomes [101,10,202,10]. The length must be even, or i +
        /// 1 runs past the end. Null returns an empty array.
        /// </summary>
        public int[] CreateEquipsInfo(int[] equips, int level)
        {
            if (equips == null)
            {
                return new int[0];
            }
            int[] newEquips = new int[equips.Length];
            for (int i = 0; i < equips.Length; i += 2)
            {
                newEquips[i] = equips[i];
                newEquips[i + 1] = level;
            }

            return newEquips;
        }


        /// <summary>
        /// Reads gems as triples, keeps the first two values of each and replaces the third with
        /// gemLevel. The length must be a multiple of three.
        /// </summary>
        public int[] CreateGemsInfo(int[] gems, int gemLevel)
        {
            if (gems == null)
            {
                return new int[0];
            }
            int[] newGems = new int[gems.Length];
            for (int i = 0; i < gems.Length; i += 3)
            {
                newGems[i] = gems[i];
                newGems[i + 1] = gems[i + 1];
                newGems[i + 2] = gemLevel;
            }

            return newGems;
        }

        /// <summary>
        /// Pairs each artifact id with the top level recorded by SetArtifactConf. An id missing
        /// from that table gets 0, the TryGetValue default.
        /// </summary>
        public int[] CreateArtifactInfo(int[] artifacts)
        {
            if (artifacts == null)
            {
                return new int[0];
            }
            int[] newAtifacts = new int[artifacts.Length];
            for (int i = 0; i < newAtifacts.Length; i += 2)
            {
                newAtifacts[i] = artifacts[i];
                int level;
                m_artifactLevels.TryGetValue(newAtifacts[i], out level);
                newAtifacts[i + 1] = level;
            }
            return newAtifacts;
        }

        public Data.ArmyInfo CreateMaxFriendArmy(int tag, int heroUpgrade)
        {
            return new Data.ArmyInfo(1000, null, m_teamIds);
        }

        int GetMaxUpgrade(int userLevel)
        {
            return 0;
        }


        public int GetMaxGemLevel(int userLevel)
        {
            return 0;
        }

        /// <summary>
        /// Throws KeyNotFoundException if userLevel has no entry from SetUserLevelLimit. The new
        /// hero takes userLevel as its level and the cap as its upgrade. The cast assumes
        /// CreateWarrior returns a Hero for hero info.
        /// </summary>
        public Hero GetMaxAttributeHero(Data.HeroInfo heroInfo, int userLevel)
        {
            UserLevelLimit limit = m_levelLimits[userLevel];

            Data.HeroInfo newHeroInfo = new Data.HeroInfo(heroInfo.Config.configID, userLevel, limit.heroUpgrade);

            newHeroInfo.equipDatas = CreateEquipsInfo(heroInfo.equipDatas, limit.equipLevel);
            newHeroInfo.artifactData = CreateArtifactInfo(heroInfo.artifactData);
            newHeroInfo.equipGemDatas = CreateGemsInfo(heroInfo.equipGemDatas, limit.gemLevel);
            
            Data.ArmyInfo friends = CreateMaxFriendArmy(heroInfo.Config.configID, limit.heroUpgrade);
            return (Hero)ArmyHelper.CreateWarrior(newHeroInfo, friends, 0);
        }

    }
}
