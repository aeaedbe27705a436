/*
 * Stores one campaign level, filled from a PBInstanceConf row by Parse.
 * InstanceConfig.AddLevelByConf creates it, and the manager indexes it by instanceId and by
 * levelId. The constructor creates the lists once. Parse overwrites every value it sets and
 * empties each list before refilling it, so parsing the same object again replaces its data
 * instead of adding to it. Code holding a reference to one of these lists sees the new contents.
 */
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.Conf
{
    public class InstanceLevelConfig
    {
        public int instanceId
        {
            get;
            private set;
        }

        public int levelId
        {
            get;
            private set;
        }

        public int levelIndex
        {
            get;
            private set;
        }

        public PBInstanceConf.PBInstanceType type
        {
            get;
            private set;
        }

        public int staminaCost
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled from conf.maxPlayCount.
        /// </summary>
        public int maxPlayCountDaily
        {
            get;
            private set;
        }

        public int minUserLevel
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled from conf.nameId.
        /// </summary>
        public string nameTextId
        {
            get;
            private set;
        }

        public int wallHp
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

        /// <summary>
        /// Copied separately from the golds list. Parse does not derive either one from the other.
        /// </summary>
        public int gold
        {
            get;
            private set;
        }

        public List<PBViewReward> reward
        {
            get;
            private set;
        }

        public List<float> revisionAtk
        {
            get;
            private set;
        }

        public List<float> revisionHp
        {
            get;
            private set;
        }

        public List<int> golds
        {
            get;
            private set;
        }

        public int refreshCount
        {
            get;
            private set;
        }

        /// <summary>
        /// GetInstanceTotalStarCount adds this up across a campaign's levels to get its star total.
        /// </summary>
        public int diffCount
        {
            get;
            private set;
        }

        public int heroId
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

        /// <summary>
        /// Filled from conf.enterStage.
        /// </summary>
        public int enterSpeed
        {
            get;
            private set;
        }

        /// <summary>
        /// The lists are created here so they are never null, even before Parse runs, and so Parse
        /// can clear and refill them in place.
        /// </summary>
        public InstanceLevelConfig()
        {
            reward = new List<PBViewReward>();
            revisionAtk = new List<float>();
            revisionHp = new List<float>();
            golds = new List<int>();
        }

        public void Parse(PBInstanceConf conf)
        {
            instanceId = conf.instanceId;
            levelId = conf.levelId;
            levelIndex = conf.levelIndex;
            type = conf.type;
            staminaCost = conf.staminaCost;
            maxPlayCountDaily = conf.maxPlayCount;
            minUserLevel = conf.minUserLevel;
            nameTextId = conf.nameId;
            wallHp = conf.wallHp;
            playerExp = conf.playerExp;
            heroExp = conf.heroExp;
            gold = conf.gold;
            // Clearing before AddRange stops a second Parse from keeping the old values and
            // appending the new ones after them.
            revisionAtk.Clear();
            revisionAtk.AddRange(conf.revisionAtk);
            revisionHp.Clear();
            revisionHp.AddRange(conf.revisionHp);
            reward.Clear();
            reward.AddRange(conf.reward);
            golds.Clear();
            golds.AddRange(conf.golds);
            refreshCount = conf.refreshCount;
            diffCount = conf.diffCount;
            monsterIcon = conf.monsterIcon;
            monsterName = conf.monsterName;
            scene = conf.scene;
            sceneColor = conf.sceneColor;
            enterSpeed = conf.enterStage;
        }
    }
}
