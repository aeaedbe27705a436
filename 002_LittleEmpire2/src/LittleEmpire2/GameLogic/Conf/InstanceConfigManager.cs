/*
 * Builds the campaign configs from flat PBInstanceConf rows. Each row is one level: rows are
 * grouped by instanceId into InstanceConfig objects, and each level is also indexed directly by
 * levelId. Campaigns are kept in a SortedList, so a campaign's index is its position in ascending
 * id order. That index drives the island layout, with three campaigns per island, and the campaign
 * name text key. Call Clear before loading a fresh set, or old rows remain alongside the new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.Conf
{
    public class InstanceConfigManager
    {
        /// <summary>
        /// Number of campaigns on each island, used in the index-to-island arithmetic below.
        /// </summary>
        private const int maxInstanceOnIsland = 3;
        /// <summary>
        /// Campaign name text keys count upward from this value by campaign index.
        /// </summary>
        private const int instanceNameStringIdStart = 837;

        // InstanceId -> Instance
        SortedList<int, InstanceConfig> instanceConfigDict = new SortedList<int, InstanceConfig>();

        /// <summary>
        /// Keyed by levelId across all campaigns. If two campaigns reuse a level id, the row added
        /// last wins.
        /// </summary>
        Dictionary<int, InstanceLevelConfig> instanceLevelConfigDict = new Dictionary<int, InstanceLevelConfig>();

        public InstanceConfigManager()
        {
        }

        public void Clear()
        {
            instanceConfigDict.Clear();
            instanceLevelConfigDict.Clear();
        }

        public void ParseAndAdd(PBInstanceConf config)
        {
            InstanceConfig instance;

            // An existing campaign is reused, so rows that share an instanceId add up into one
            // campaign.
            if (instanceConfigDict.ContainsKey(config.instanceId))
            {
                instance = instanceConfigDict[config.instanceId];

            }
            else
            {
                instance = new InstanceConfig();
                instance.gid = config.instanceId;
                instanceConfigDict[config.instanceId] = instance;
            }

            instanceLevelConfigDict[config.levelId] = instance.AddLevelByConf(config);
        }

        public int GetInstanceCount()
        {
            return instanceConfigDict.Count;
        }

        public int GetInstanceTotalStarCount(int instanceId)
        {
            int totalStarCount = 0;

            InstanceConfig config;
            if (instanceConfigDict.TryGetValue(instanceId, out config))
            {
                // Adds up diffCount over the campaign's levels. Levels with 3, 3 and 2 give 8.
                // Returns 0 for an unknown id.
                totalStarCount = config.Level.Select(i => i.Value.diffCount).Aggregate(0, (i, j) => i + j);
            }
            return totalStarCount;
        }

        public int GetInstanceLevelCount(int instanceId)
        {
            int levelCount = 0;

            InstanceConfig config;
            if (instanceConfigDict.TryGetValue(instanceId, out config))
            {
                levelCount = config.Level.Count;
            }

            return levelCount;
        }

        public InstanceLevelConfig GetInstanceLevelConfig(int levelId)
        {
            InstanceLevelConfig config;

            if (instanceLevelConfigDict.TryGetValue(levelId, out config))
            {
                return config;
            }
            else
            {
                return null;
            }
        }

        public InstanceConfig GetInstanceConfig(int instanceId)
        {
            InstanceConfig config = null;

            if (instanceConfigDict.TryGetValue(instanceId, out config))
            {
                return config;
            }
            else
            {
                return null;
            }
        }

        public int GetInstanceIndexOnIsland(int islandIndex, int instanceSubIndex)
        {
            // Island 2, sub-index 1 gives 2 * 3 + 1 = 7.
            return islandIndex * maxInstanceOnIsland + instanceSubIndex;
        }

        public int GetIslandIndex(int instanceIndex)
        {
            // Index 7 gives 7 / 3 = 2.
            return instanceIndex / maxInstanceOnIsland;
        }

        public int GetIslandIndexByID(int instanceId)
        {
            return GetIslandIndex(GetInstanceIndex(instanceId));
        }

        public int GetIslandSubIndex(int instanceIndex)
        {
            // Index 7 gives 7 % 3 = 1.
            return instanceIndex % maxInstanceOnIsland;
        }

        public int GetIslandSubIndexByID(int instanceId)
        {
            return GetIslandSubIndex(GetInstanceIndex(instanceId));
        }

        public int GetInstanceIndex(int instanceId)
        {
            // The position of the id among the sorted keys, or -1 if the id is absent.
            return instanceConfigDict.Keys.IndexOf(instanceId);
        }

        public InstanceConfig GetInstanceConfigByIndex(int configIndex)
        {
            InstanceConfig config = null;

            // Returns null for an index past the last campaign. NextInstanceID relies on this for
            // the final campaign.
            if (configIndex < instanceConfigDict.Keys.Count)
            {
                config = instanceConfigDict[instanceConfigDict.Keys[configIndex]];
            }

            return config;
        }

        public string GetInstanceName(int instanceId)
        {
            // The key is "text_" followed by 837 plus the campaign index, so index 2 gives
            // "text_839".
            return App.Instance.TextMgr.GetMutiText("text_" + (instanceNameStringIdStart + GetInstanceIndex(instanceId)));
        }
    }
}
