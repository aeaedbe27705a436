/*
 * Turns the server's raid config messages into config objects held in memory.
 * EventInstanceConfigManager.InitConfig builds one EventInstanceConfig per PBRaidConf, and each of
 * those builds an EventInstanceLevelConfig for each of its level entries. Callers first find a
 * config by type with GetConfig, then pick a level from it with GetLevelConfig by user level and
 * difficulty. InitConfig must run before GetConfig, because the config list is null until then.
 */
using System.Collections.Generic;
using System.Linq;

namespace LittleEmpire2.GameLogic.Conf
{
    public class EventInstanceConfig
    {
        public int gid
        {
            get;
            private set;
        }

        public int type
        {
            get;
            private set;
        }

        public string nameId
        {
            get;
            private set;
        }

        public string openTimeTextId
        {
            get;
            private set;
        }

        public int staminaCost
        {
            get;
            private set;
        }

        public string descriptionId
        {
            get;
            private set;
        }

        public int heroId
        {
            get;
            private set;
        }

        public string easyTextId
        {
            get;
            private set;
        }

        public string normalTextId
        {
            get;
            private set;
        }

        public string hardTextId
        {
            get;
            private set;
        }

        public List<EventInstanceLevelConfig> levelConfs
        {
            get;
            private set;
        }

        public EventInstanceConfig(com.zenmera.highlordserver.proto.config.PBRaidConf config)
        {
            gid = config.gid;
            type = config.type;
            nameId = config.nameId;
            openTimeTextId = config.openTimeTextId;
            staminaCost = config.staminaCost;
            descriptionId = config.descriptionId;
            heroId = config.heroId;
            easyTextId = config.easyTextId;
            normalTextId = config.normalTextId;
            hardTextId = config.hardTextId;
            var pb = config.levelConfs;
            // The levels are copied into a new list that keeps the proto's order. GetLevelConfig
            // depends on that order whenever level ranges overlap.
            levelConfs = pb.Select(i => new EventInstanceLevelConfig(i)).ToList();
        }

        public EventInstanceLevelConfig GetLevelConfig(int userLevel, int difficulty = 0)
        {
            int u = userLevel;
            int d = difficulty;
            // Both level bounds are inclusive. With min 10 and max 20, level 20 matches and level
            // 21 does not. Difficulty must match exactly and defaults to 0. Returns the first
            // match in list order, or null when no entry fits.
            return levelConfs.Find(g => g.minUserLevel <= u && u <= g.maxUserLevel && g.difficulty==d);
        }
    }

    public class EventInstanceConfigManager
    {
        /// <summary>
        /// Null until InitConfig runs. After that it holds the configs from the most recent call.
        /// </summary>
        List<EventInstanceConfig> configs;

        public EventInstanceConfigManager()
        {
        }

        public void InitConfig(List<com.zenmera.highlordserver.proto.config.PBRaidConf> config)
        {
            Logger.Log("Initialize Event Instance Configs: " + config.Count + " item(s).");

            // Each call replaces the whole list, so configs from an earlier call are dropped
            // rather than merged.
            configs = config.Select(a => new EventInstanceConfig(a)).ToList();
        }

        public EventInstanceConfig GetConfig(int type)
        {
            int t = type;
            // Returns the first config whose type matches, or null if none does. If more than one
            // entry shares a type, the later ones are never returned.
            return configs.Find(f => f.type == t);
        }
    }
}
