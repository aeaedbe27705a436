/*
 * Represents one campaign as a set of levels keyed by level id. InstanceConfigManager.ParseAndAdd
 * calls AddLevelByConf for each level row of the campaign. The class tracks the lowest and highest
 * level ids it has seen, and finds neighbouring campaigns through the manager's id-sorted order.
 */
using System;
using System.Collections.Generic;
namespace LittleEmpire2.GameLogic.Conf
{
    public class InstanceConfig
    {
        public int gid;

        public int minLevelId
        {
            get;
            private set;
        }

        public int maxLevelId
        {
            get;
            private set;
        }

        public Dictionary<int, InstanceLevelConfig> Level = new Dictionary<int, InstanceLevelConfig>();

        public InstanceConfig()
        {
            // These are sentinel values, so the first level added sets both minLevelId and
            // maxLevelId.
            minLevelId = int.MaxValue;
            maxLevelId = Int32.MinValue;
        }

        public InstanceLevelConfig AddLevelByConf(com.zenmera.highlordserver.proto.config.PBInstanceConf conf)
        {
            InstanceLevelConfig config;

            var levelConfig = new InstanceLevelConfig();
            // A row with a levelId already present replaces the earlier level object. The id still
            // counts toward min and max.
            Level[conf.levelId] = levelConfig;
            config = levelConfig;

            config.Parse(conf);

            if (conf.levelId < minLevelId)
            {
                minLevelId = conf.levelId;
            }

            if (conf.levelId > maxLevelId)
            {
                maxLevelId = conf.levelId;
            }

            return config;
        }

        /// <summary>
        /// Id of the campaign before this one in id order, or 0 for the first campaign.
        /// </summary>
        public int PrevInstanceID
        {
            get
            {
                int index = App.Instance.configMgr.InstanceConfigManager.GetInstanceIndex(gid);
                // An id unknown to the manager gives index -1, which also produces 0.
                return index > 0 ? App.Instance.configMgr.InstanceConfigManager.GetInstanceConfigByIndex(index - 1).gid : 0;
            }
        }

        /// <summary>
        /// Id of the campaign after this one in id order, or int.MaxValue for the last campaign.
        /// </summary>
        public int NextInstanceID
        {
            get
            {
                int index = App.Instance.configMgr.InstanceConfigManager.GetInstanceIndex(gid);
                InstanceConfig next = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfigByIndex(index + 1);
                return next != null ? next.gid : int.MaxValue;
            }
        }

        public int minUserLevel
        {
            get
            {
                // Reads the lowest-id level. If no level has been added, minLevelId is still
                // int.MaxValue and the dictionary lookup throws.
                return Level[minLevelId].minUserLevel;
            }
        }
    }
}
