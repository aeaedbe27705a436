/*
 * Holds one level variant of a raid, copied from a PBRaidLevelConf.
 * EventInstanceConfig.GetLevelConfig chooses a variant by checking a user level against
 * minUserLevel and maxUserLevel and matching difficulty. Every property is set once in the
 * constructor and is read-only from outside the class.
 */
using System.Collections.Generic;
namespace LittleEmpire2.GameLogic.Conf
{
    public class EventInstanceLevelConfig
    {
        public int gid
        {
            get;
            private set;
        }

        /// <summary>
        /// Inclusive lower bound of the user-level range that GetLevelConfig checks.
        /// </summary>
        public int minUserLevel
        {
            get;
            private set;
        }

        /// <summary>
        /// Inclusive upper bound of the same range. A range where min is greater than max never
        /// matches.
        /// </summary>
        public int maxUserLevel
        {
            get;
            private set;
        }

        /// <summary>
        /// Matched exactly against the difficulty argument of GetLevelConfig.
        /// </summary>
        public int difficulty
        {
            get;
            private set;
        }

        public string scene
        {
            get;
            private set;
        }

        public int sceneColor
        {
            get;
            private set;
        }

        public float revisionAtk
        {
            get;
            private set;
        }

        public float revisionHp
        {
            get;
            private set;
        }

        public List<com.zenmera.highlordserver.proto.view.PBViewReward> reward
        {
            get;
            private set;
        }

        public int playerExp
        {
            get;
            private set;
        }

        public int heroExp
        {
            get;
            private set;
        }

        public int wallHp
        {
            get;
            private set;
        }

        public string monsterIcon
        {
            get;
            private set;
        }

        public string monsterName
        {
            get;
            private set;
        }

        public EventInstanceLevelConfig(com.zenmera.highlordserver.proto.config.PBRaidLevelConf config)
        {
            gid = config.gid;
            minUserLevel = config.minUserLevel;
            maxUserLevel = config.maxUserLevel;
            difficulty = config.difficulty;
            scene = config.scene;
            sceneColor = config.sceneColor;
            revisionAtk = config.revisionAtk;
            revisionHp = config.revisionHp;
            // The rewards go into a list this object owns, so adding to or removing from it leaves
            // the proto's own list unchanged. The reward objects themselves are shared, not
            // cloned.
            reward = new List<com.zenmera.highlordserver.proto.view.PBViewReward>();
            reward.AddRange(config.reward);
            playerExp = config.playerExp;
            heroExp = config.heroExp;
            wallHp = config.wallHp;
            monsterIcon = config.monsterIcon;
            monsterName = config.monsterName;
        }
    }
}
