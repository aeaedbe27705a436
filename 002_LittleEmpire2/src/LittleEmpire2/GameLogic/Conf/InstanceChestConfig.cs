/*
 * Holds the star-chest reward tiers of each campaign, keyed by instanceId in
 * InstanceChestConfigManager.
 */
using System.Collections.Generic;

using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.Conf
{
    public class InstanceChestConfig
    {
        public int instanceId;

        /// <summary>
        /// The list index is the tier: index 0 is level 0, and so on. It holds zero to three
        /// entries.
        /// </summary>
        public List<List<PBViewReward>> reward = new List<List<PBViewReward>>();

        public InstanceChestConfig(PBStarChestConf config)
        {
            instanceId = config.instanceId;

            // Tiers are added only as an unbroken prefix. If level 1 is absent, level 2 is skipped
            // even when it is present, so a tier's position always equals its level.
            if (config.hasLevel0Specified && config.hasLevel0)
            {
                reward.Add(config.level0Reward);

                if (config.hasLevel1Specified && config.hasLevel1)
                {
                    reward.Add(config.level1Reward);

                    if (config.hasLevel2Specified && config.hasLevel2)
                    {
                        reward.Add(config.level2Reward);
                    }
                }
            }
        }
    }

    public class InstanceChestConfigManager
    {
        public Dictionary<int, InstanceChestConfig> chestDict = new Dictionary<int, InstanceChestConfig>();

        public InstanceChestConfigManager()
        {
        }

        public void Clear()
        {
            chestDict.Clear();
        }

        public void AddConfig(PBStarChestConf config)
        {
            // A later config with the same instanceId replaces the earlier one.
            chestDict[config.instanceId] = new InstanceChestConfig(config);
        }
    }
}
