/*
 * Holds the player's campaign progress as the server sends it: the last finished stage, per-stage
 * play, reset and star counts, and the sweep cooldown. UpdateData is the entry point. When star
 * data arrives, it is diffed against the previous copy to record one changed stage and possibly a
 * newly opened campaign, which the UI reads and then clears with the Reset methods. Campaign
 * queries combine lastFinishedLevelID and lastFinished with the instance configs, which are read
 * by index and carry stage id ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using LittleEmpire2.GameLogic.Conf;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysAdventure : DataSys
    {
        public DataSysAdventure(int id)
            : base(id) { }

        #region Public properties

        public int? newlyRankLevelID
        {
            get { return m_newlyRankLevelID; }
            private set { m_newlyRankLevelID = value; }
        }

        public int rankOld
        {
            get { return m_oldRank; }
            private set { m_oldRank = value; }
        }

        public int rankNew
        {
            get { return m_newRank; }
            private set { m_newRank = value; }
        }

        public int? newlyOpenInstanceID
        {
            get { return m_newlyOpenInstanceID; }
            private set { m_newlyOpenInstanceID = value; }
        }

        public void ResetNewlyOpenLevel()
        {
            m_newlyRankLevelID = null;
            m_oldRank   = m_newRank = 0;
        }

        public void ResetNewlyOpenInstance()
        {
            m_newlyOpenInstanceID = null;
        }

        /// <summary>
        /// Id of the last campaign open to play: the one before the first locked campaign.
        /// </summary>
        public int maxChapterOpened
        {
            get
            {
                // GetFirstLockedInstanceIndex returns the config count when nothing is locked, so
                // index minus one is then the last campaign. For example, a first locked index of
                // 3 gives the gid at index 2, and a null config gives 0.
                InstanceConfig conf = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfigByIndex(GetFirstLockedInstanceIndex() - 1);
                return conf != null ? conf.gid : 0;
            }
        }

        /// <summary>
        /// Lets the campaign after maxChapterOpened open too; nothing sets it yet, since
        /// maxChapterOpened already counts a newly opened campaign.
        /// </summary>
        public bool bNewNormalChapterOpened;

        public int sweepCoolDown
        {
            get { return m_sweepCoolDown; }
            // Each set also stamps the local clock, so leftSweepTime counts the cooldown from when
            // the value arrived on this device.
            private set
            {
                Logger.Log("Sweep cool down: " + m_sweepCoolDown);
                m_sweepCoolDown = value;
                m_serverSWeepTime = DateTime.Now;
            }
        }

        public DateTime? serverSweepTime
        {
            get { return m_serverSWeepTime; }
        }

        public TimeSpan leftSweepTime
        {
            // The remaining time is the stamp plus sweepCoolDown seconds, minus now, clamped at
            // zero. For example, 300 seconds stamped 120 seconds ago leaves 180 seconds. Before
            // any UpdateData the result is zero.
            get
            {
                TimeSpan ts = TimeSpan.Zero;
                if(m_serverSWeepTime != null)
                {
                    DateTime curTime = DateTime.Now, endTime = m_serverSWeepTime.Value.AddSeconds(m_sweepCoolDown);
                    if (curTime < endTime)
                        ts = endTime - curTime;
                }
                return ts;
            }
        }

        public int GetLevelCount(int levelID)
        {
            int count;
            if (m_levelToCountDic.TryGetValue(levelID, out count))
                return count;
            else
                return 0;
        }

        /// <summary>
        /// Sweeps allowed are the smaller of the global default sweep count and the stage's
        /// remaining daily plays. For example, a default of 10, a daily max of 5 and 3 plays used
        /// gives 2.
        /// </summary>
        public int GetLevelSweepCountLeft(int levelID)
        {
            return Mathf.Min(App.Instance.configMgr._gameConfig.globalConf.sweepDefaultCount, 
                App.Instance.configMgr.InstanceConfigManager.GetInstanceLevelConfig(levelID).maxPlayCountDaily - GetLevelCount(levelID));
        }

        public int GetLevelResetCount(int levelID)
        {
            int count;
            if (m_levelToResetCountDic.TryGetValue(levelID, out count))
                return count;
            else
                return 0;
        }

        public int GetLevelRank(int ID)
        {
            int rank;
            if (m_levelToRankDic.TryGetValue(ID, out rank))
                return rank;
            else
                return 0;
        }

        /// <summary>
        /// A stage is locked when its id is above lastFinishedLevelID. While no progress has
        /// arrived, that value reads as the first campaign's minLevelId, so that stage stays open.
        /// </summary>
        public bool IsLevelLocked(int levelID)
        {
            Logger.Log("Checking level lock, current level: " + levelID + ", last finised level: " + lastFinishedLevelID);
            return levelID > lastFinishedLevelID;
        }

        /// <summary>
        /// The history list is read as pairs: a campaign id, then a bit mask of withdrawn chests.
        /// Chest index n is withdrawn when bit n is set, so mask 5 means chests 0 and 2. A campaign
        /// not in the list has mask 0, and a missing starChest gives false.
        /// </summary>
        public bool IsStarChestWithdrawn(int instanceID, int chestIndex)
        {
            bool ret = false;
            var user = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            int status = 0;
            if (user.user.starChest != null)
            {
                int chestStatusIndex = user.user.starChest.history.IndexOf(instanceID);
                status = (chestStatusIndex == -1 ? 0 : user.user.starChest.history[chestStatusIndex + 1]);

                Logger.Log("Chest status: " + status);

                ret = (status & (1 << chestIndex)) != 0;
            }

            return ret;
        }

        /// <summary>
        /// Scans configs from index 1 and returns the first index whose minLevelId is above the
        /// first unfinished stage. Index 0 is never reported, and when nothing is locked the result
        /// is the config count. For example, last finished 105 with lastFinished true gives 106, so
        /// a campaign starting at 107 is locked but one starting at 106 is not.
        /// </summary>
        public int GetFirstLockedInstanceIndex()
        {
            int ret = App.Instance.configMgr.InstanceConfigManager.GetInstanceCount(); ;
            var dataSysAdv = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
            // the last one not finished is ID + 1
            int lastFinishedID = (int)dataSysAdv.lastFinishedLevelID + (dataSysAdv.lastFinished ? 1 : 0);
            for (int i = 1; i < App.Instance.configMgr.InstanceConfigManager.GetInstanceCount(); i++)
            {
                InstanceConfig conf = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfigByIndex(i);
                if(conf.minLevelId > lastFinishedID)
                {
                    ret = i;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// The stage id and finished flag change only when the message sets them. The cooldown
        /// falls back to 0 and play history is rebuilt on every call, so an empty history empties
        /// the counts. Star data is applied only when it is marked present.
        /// </summary>
        public void UpdateData(PBViewInstance data)
        {
            if (data.lastLevelIdSpecified)
                m_lastFinishedLevelID = data.lastLevelId;
            if (data.lastFinishedSpecified)
                m_lastFinished = data.lastFinished;
            sweepCoolDown = (data.sweepCoolDownSpecified ? data.sweepCoolDown : 0);
            UpdateLevelCount(data.historyNew);
            if (data.hasStarDataSpecified && data.hasStarData)
                UpdateLevelRank(data.starData);
        }

        /// <summary>
        /// Sums GetLevelRank over every stage the campaign config lists, so stages without rank
        /// data add 0. An unknown campaign id logs a warning and returns 0.
        /// </summary>
        public int GetTotalLevelRank(int instanceID)
        {
            var inst = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfig(instanceID);
            if(inst == null)
            {
                Logger.LogWarning("Failed to get adventure config of ID: " + instanceID);
                return 0;
            }
            else
            {
                return inst.Level.Values.Select(x => GetLevelRank(x.levelId)).Aggregate((a, b) => a + b);
            }
        }

        /// <summary>
        /// Id of the last campaign, in id order, whose stages are all finished; 0 while none is.
        /// </summary>
        public int CurrentInstanceID
        {
            get
            {
                // the first level not finished, as in GetFirstLockedInstanceIndex
                int firstUnfinishedID = (int)lastFinishedLevelID + (lastFinished ? 1 : 0);
                int ret = 0;
                // Keeps the gid of each campaign whose maxLevelId is below the first unfinished
                // stage, and stops at the first campaign that is not. For example, with the first
                // unfinished stage at 106 and campaigns ending at 50, 100 and 150, the result is
                // the gid of the one ending at 100.
                for (int i = 0; i < App.Instance.configMgr.InstanceConfigManager.GetInstanceCount(); i++)
                {
                    InstanceConfig conf = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfigByIndex(i);
                    if (conf.maxLevelId >= firstUnfinishedID)
                        break;
                    ret = conf.gid;
                }
                return ret;
            }
        }

        /// <summary>
        /// True when every star chest of CurrentInstanceID has been withdrawn.
        /// </summary>
        public bool HasWithdrawnCurrInstRewards
        {
            get
            {
                int instanceID = CurrentInstanceID;
                InstanceChestConfig chestConfig = App.Instance.configMgr.chestConfigManager.chestDict[instanceID];
                for (int i = 0; i < chestConfig.reward.Count; i++)
                {
                    if (!IsStarChestWithdrawn(instanceID, i))
                        return false;
                }
                return true;
            }
        }

        #endregion

        private void DumpIntList(List<int> list, string prefix)
        {
            var sb = new StringBuilder(prefix);
            foreach(int i in list)
            {
                sb.Append(i.ToString() + " ");
            }
            Logger.Log(sb);
        }

        Dictionary<int, int> m_levelToRankDic = new Dictionary<int, int>(), m_oldLevelToRankDic;
        /// <summary>
        /// Copies the previous ranks, then rebuilds the table from pairs of stage id and rank,
        /// comparing each new rank with the old one; a missing old entry counts as 0. The first
        /// call only fills the tables. After that, a single change records newlyRankLevelID,
        /// rankOld and rankNew, while further changes in the same update clear that record.
        /// </summary>
        private void UpdateLevelRank(List<int> rankData)
        {
            bool create = (m_oldLevelToRankDic == null);
            if(create)
                m_oldLevelToRankDic = new Dictionary<int, int>();
            m_oldLevelToRankDic.Clear();
            foreach (int key in m_levelToRankDic.Keys)
                m_oldLevelToRankDic[key] = m_levelToRankDic[key];

            int rankChangedCount = 0;
            m_levelToRankDic.Clear();
            DumpIntList(rankData, "Raw Rank Data: ");

            for (int i = 0; i < rankData.Count; i += 2)
            {
                int levelID = rankData[i];
                int rank    = rankData[i + 1];
                m_levelToRankDic[levelID] = rank;
                int old = m_oldLevelToRankDic.TryGetValue(levelID, out old) ? old : 0;
                
                if(old != rank)                // Compare old rank
                {
                    if(!create)
                    {
                        if (++rankChangedCount > 1)
                        {
                            Logger.Log("Got multiple adventure rank changes.");
                            ResetNewlyOpenLevel();
                        }
                        else
                        {
                            newlyRankLevelID = levelID;
                            rankOld = old;
                            rankNew = rank;
                            Logger.Log(string.Format("Got adventure rank change, levelID: {0}, old rank: {1}, new rank: {2}", levelID, old, rank));
                        }
                    }
                }
            }

            // A new rank of 1 on the last stage of a campaign marks the next campaign as newly
            // open, but only if the user level meets that campaign's minUserLevel. The loop stops
            // one config early so that index i + 1 exists.
            if(newlyRankLevelID.HasValue && rankNew == 1)
            {
                for(int i = 0; i < App.Instance.configMgr.InstanceConfigManager.GetInstanceCount() - 1; i++)
                {
                    InstanceConfig curInsConfig = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfigByIndex(i);
                    if(curInsConfig.maxLevelId == newlyRankLevelID.Value)
                    {
                        InstanceConfig nextInsConfig = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfigByIndex(i + 1);
                        var user = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
                        if(nextInsConfig.minUserLevel <= user.user.level)
                        {
                            newlyOpenInstanceID = nextInsConfig.gid;
                        }
                    }
                }
            }
        }

        Dictionary<int, int> m_levelToCountDic      = new Dictionary<int, int>();
        Dictionary<int, int> m_levelToResetCountDic = new Dictionary<int, int>();
        /// <summary>
        /// Both tables are rebuilt on each call, so stages absent from historyData read as 0. A
        /// repeated stage id keeps its last triple.
        /// </summary>
        private void UpdateLevelCount(List<int> historyData)
        {
            m_levelToCountDic.Clear();
            m_levelToResetCountDic.Clear();
            DumpIntList(historyData, "Raw Count Data: ");

            for (int i = 0; i < historyData.Count; i += 3)
            {
                m_levelToCountDic[historyData[i]]      = historyData[i + 1];    // Every three ints are level ID, count and resetCount
                m_levelToResetCountDic[historyData[i]] = historyData[i + 2];
            }
        }

        int m_sweepCoolDown;

        long m_lastFinishedLevelID;
        public long lastFinishedLevelID
        {
            // A stored 0 means no progress is known yet. The getter then stores the first
            // campaign's minLevelId, so from then on that stage counts as the last finished one.
            get
            {
                if (m_lastFinishedLevelID == 0)
                {
                    InstanceConfig conf = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfigByIndex(0);
                    m_lastFinishedLevelID = conf.minLevelId;
                }
                return m_lastFinishedLevelID;
            }
            private set
            {
                m_lastFinishedLevelID = value;
            }
        }

        DateTime? m_serverSWeepTime;

        int?     m_newlyRankLevelID;
        int      m_oldRank, m_newRank;
        int?     m_newlyOpenInstanceID;

        bool     m_lastFinished;
        public bool lastFinished
        {
            get
            {
                return m_lastFinished;
            }
            private set
            {
                m_lastFinished = value;
            }
        }

    }
}
