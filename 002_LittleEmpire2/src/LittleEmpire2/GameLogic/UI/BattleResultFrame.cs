/*
 * Shows the result of a finished battle and then routes the player onward. Fields set outside this
 * class (battle report, reward triples, replay flags) are read when the frame opens. Active turns
 * them into wrapper calls that list own and enemy dead and one sorted reward list. The two
 * registered messages each hide the frame, then either quit the current Battle3DState or replay
 * the fight, chosen by uploadReplay and Battle3DState.battleType. Nearly all state is static, and
 * the shown code resets only uploadReplay, on close.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Controller;
using VALRORIO.Data;

namespace LittleEmpire2.GameLogic.UI
{
    class BattleResultFrame : GUIFrame
    {
        /// <summary>
        /// Created non-null, so Active lists from an empty report until one is assigned. If it is
        /// null, Active skips all listing but still stops the sound.
        /// </summary>
        public static PBBattleSummaryMessage battleReport = new PBBattleSummaryMessage();
        /// <summary>
        /// Flat triples of (id, count, level), read three at a time in Active. A count that is
        /// not a multiple of three makes the last read go out of range.
        /// </summary>
        public static List<int> decompRewards = new List<int>();
        public static List<long> decompCounts = new List<long>();

        /// <summary>
        /// Overwritten by every constructor call, so it refers to the most recently built instance.
        /// </summary>
        public static BattleResultFrame frame = null;

        /// <summary>
        /// When true, closing quits the battle whatever its type, and replay uses playBackInfo.
        /// Only HandleCloseMessage sets it back to false.
        /// </summary>
        public static bool uploadReplay = false;
        /// <summary>
        /// Passed with playBackInfo to PlayPlayBack when an uploaded replay is played in the
        /// running battle state.
        /// </summary>
        public static bool isAttackSuccess = false;
        /// <summary>
        /// Used only when uploadReplay is also true; if this is null, replay falls back to the
        /// per-type cached playback.
        /// </summary>
        public static PlaybackData playBackInfo = null;

        public static List<long> killedEnemies = new List<long>();

        public static int successedStars = 0;
        public static int totalStars = 0;
        public static int score = 0;

        /// <summary>
        /// Ids of the heroes that levelled up in the last fight, as the server sent them.
        /// </summary>
        public static List<long> heroLevelUp = new List<long>();

        /// <summary>
        /// Ids of the player's heroes that fought, in placing order; Battle3DState fills it when
        /// the fight starts.
        /// </summary>
        public static List<long> m_warrior = new List<long>();

        /// <summary>
        /// Cleared when the battle state is left.
        /// </summary>
        public static bool isShown = false;

        /// <summary>
        /// True while a defence or lost-grab report is replayed, which is shown from the defender's
        /// side; set by the report screen before the replay starts.
        /// </summary>
        public static bool IsReport = false;

        /// <summary>
        /// Stores itself in the static frame field before setting the GUIFrame display flags.
        /// </summary>
        public BattleResultFrame(int assetId) :base(assetId)
        {
            frame = this;
            needsMaskBG = true;
            hideLastGUIWhenActive = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);

            // Handlers are keyed by the hash of the message name, so UnRegisterHandlers must hash
            // the identical strings to remove them.
            msgMgr.RegisterHandler(Base.Util.SysUtil.StringToHash("CloseBattleResultMsg"), HandleCloseMessage);
            msgMgr.RegisterHandler(Base.Util.SysUtil.StringToHash("BattleResultPlayPlayBack"), HandlePlayPlayBackMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);

            msgMgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("CloseBattleResultMsg"), HandleCloseMessage);
            msgMgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("BattleResultPlayPlayBack"), HandlePlayPlayBackMessage);
        }


        public override void Active()
        {
            base.Active();
            if (battleReport != null)
            {
                // Clears rows from any earlier showing first, so reopening the frame does not
                // duplicate items.
                CallWapperFunction("ClearAll", null);
                // The report's leftWin flag alone drives the win or loss display.
                CallWapperFunction("SetWinResult", battleReport.leftWin);

                DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

                // Own losses are listed only outside arena and loot fights, and only once the user
                // level reaches rookieProtectEndLevel; below that level no own-dead rows appear.
                if (Battle3DState.battleType != Battle3DState.EBattleType.eArena && Battle3DState.battleType != Battle3DState.EBattleType.eLoot)
                {
                    if (userData.user.level >= App.Instance.configMgr._gameConfig.globalConf.rookieProtectEndLevel)
                    {
                        // Entries come in (id, count) pairs, so an odd count throws on the last
                        // pair.
                        for (int i = 0; i < battleReport.leftWarriorDead.Count; i += 2)
                        {
                            BattleResultInfo resultInfo = new BattleResultInfo();
                            resultInfo.Gid = battleReport.leftWarriorDead[i];
                            resultInfo.Count = battleReport.leftWarriorDead[i + 1];
                            CallWapperFunction("AddMyDeadWarriorItem", resultInfo);
                        }
                    }
                }

                // Enemy losses use the same (id, count) pairs but are listed for every battle type
                // and player level.
                for (int i = 0; i < battleReport.rightWarriorDead.Count; i += 2)
                {
                    BattleResultInfo resultInfo = new BattleResultInfo();
                    resultInfo.Gid = battleReport.rightWarriorDead[i];
                    resultInfo.Count = battleReport.rightWarriorDead[i + 1];
                    CallWapperFunction("AddEnemyDeadWarriorItem", resultInfo);
                }

                // One final list plus eight category lists; categories are filled, sorted one by
                // one, then joined in a fixed order.
                List<BattleResultInfo> reward = new List<BattleResultInfo>();
                List<BattleResultInfo> goldReward = new List<BattleResultInfo>();
                List<BattleResultInfo> rmbReward = new List<BattleResultInfo>();
                List<BattleResultInfo> soulReward = new List<BattleResultInfo>();
                List<BattleResultInfo> artifactReward = new List<BattleResultInfo>();
                List<BattleResultInfo> fragmentReward = new List<BattleResultInfo>();
                List<BattleResultInfo> equipReward = new List<BattleResultInfo>();
                List<BattleResultInfo> gemReward = new List<BattleResultInfo>();
                List<BattleResultInfo> itemReward = new List<BattleResultInfo>();

                // Example: [98000005, 500, 0, g, 2, 4] gives two entries. The first, with count
                // 500 and level 0, goes to goldReward; the second goes to the first list whose
                // test g passes.
                for (int i = 0; i < decompRewards.Count; i+=3)
                {
                    BattleResultInfo resultInfo = new BattleResultInfo();
                    resultInfo.Gid = decompRewards[i];
                    resultInfo.Count = decompRewards[i + 1];
                    resultInfo.Level = decompRewards[i + 2];

                    // The checks run in order and the first match wins, so an id passing several
                    // tests lands in the earliest list. The two fixed ids keep their input order
                    // because their lists are never sorted.
                    if (resultInfo.Gid == 98000005)
                    {
                        goldReward.Add(resultInfo);
                    }
                    else if(resultInfo.Gid == 98000001)
                    {
                        rmbReward.Add(resultInfo);
                    }
                    else if (DataSysUser.IsSoul(resultInfo.Gid))
                    {
                        resultInfo.Quality = App.Instance.configMgr.GetSoulConf(resultInfo.Gid).quality;
                        soulReward.Add(resultInfo);
                    }
                    else if (DataSysUser.IsArtifact(resultInfo.Gid))
                    {
                        resultInfo.Quality = App.Instance.configMgr.GetArtifactConf(resultInfo.Gid).quality;
                        artifactReward.Add(resultInfo);
                    }
                    else if (DataSysUser.IsArtifactFragment(resultInfo.Gid))
                    {
                        // A fragment takes the quality of the artifact that its fragment config
                        // names as the synthesis result.
                        resultInfo.Quality = App.Instance.configMgr.GetArtifactConf(App.Instance.configMgr.GetArtifactFragmentConf(resultInfo.Gid).synthesisArtifactGid).quality;
                        fragmentReward.Add(resultInfo);
                    }
                    else if (DataSysUser.IsEquip(resultInfo.Gid))
                    {
                        resultInfo.Quality = App.Instance.configMgr.GetEquipConf(resultInfo.Gid).quality;
                        equipReward.Add(resultInfo);
                    }
                    else if (DataSysUser.IsGem(resultInfo.Gid))
                    {
                        // Gems get no config lookup; their level is used as the sort key.
                        resultInfo.Quality = resultInfo.Level;
                        gemReward.Add(resultInfo);
                    }
                    else if (DataSysUser.IsItem(resultInfo.Gid))
                    {
                        // Items sort by the config's showId, which is copied into Quality.
                        resultInfo.Quality = App.Instance.configMgr.GetItemConf(resultInfo.Gid).showId;
                        itemReward.Add(resultInfo);
                    }
                    else
                    {
                        // Ids matching no test join the items but keep their initial Quality, so
                        // they sort by whatever BattleResultInfo starts with.
                        itemReward.Add(resultInfo);
                    }
                }

                // Each category is sorted by itself, highest Quality first, so sorting never moves
                // an entry across categories.
                if (soulReward.Count > 0)
                {
                    soulReward.Sort(DefaultComparator);
                }

                if (artifactReward.Count > 0)
                {
                    artifactReward.Sort(DefaultComparator);
                }

                if (fragmentReward.Count > 0)
                {
                    fragmentReward.Sort(DefaultComparator);
                }

                if (equipReward.Count > 0)
                {
                    equipReward.Sort(DefaultComparator);
                }

                if (gemReward.Count > 0)
                {
                    gemReward.Sort(DefaultComparator);
                }
                
                if (itemReward.Count > 0)
                {
                    itemReward.Sort(DefaultComparator);
                }

                // This concatenation sets the final display order: the two fixed ids, then souls,
                // artifacts, fragments, equipment, gems and items.
                reward.AddRange(goldReward);
                reward.AddRange(rmbReward);
                reward.AddRange(soulReward);
                reward.AddRange(artifactReward);
                reward.AddRange(fragmentReward);
                reward.AddRange(equipReward);
                reward.AddRange(gemReward);
                reward.AddRange(itemReward);

                for (int i = 0; i < reward.Count; i++)
                {
                    CallWapperFunction("AddRewardItem", reward[i]);
                }


            }
            // Outside the null check, so sound stops every time the frame activates.
            App.Instance.SoundMgr.Stop();
        }

        /// <summary>
        /// Sorts by Quality, descending: qualities 2, 5, 3 come out as 5, 3, 2. Ties return 0, and
        /// List.Sort is not stable, so equal entries may swap places.
        /// </summary>
        int DefaultComparator(BattleResultInfo a,BattleResultInfo b)
        {
            if (a.Quality == b.Quality)
            {
                return 0;
            }
            else
            {
                return a.Quality < b.Quality ? 1 : -1;
            }
        }
        
        /// <summary>
        /// On every path the frame is hidden before any quit call. An uploaded replay quits only
        /// when a Battle3DState is current and then clears uploadReplay. Otherwise the five listed
        /// battle types quit through the current state, and any other type only closes the frame.
        /// </summary>
        void HandleCloseMessage(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BattleResult, false);

            if (uploadReplay)
            {
                if (App.Instance.GameStateMgr.CurrentState is GameState.Battle3DState)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).BattleQuit();
                }

                // 重置上传功能
                uploadReplay = false;
            }
            else
            {
                if (GameState.Battle3DState.battleType == GameState.Battle3DState.EBattleType.eExpand)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).BattleQuit();
                }
                else if (GameState.Battle3DState.battleType == GameState.Battle3DState.EBattleType.eArena)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).BattleQuit();
                }
                else if (GameState.Battle3DState.battleType == GameState.Battle3DState.EBattleType.eLoot)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).BattleQuit();
                }
                else if (GameState.Battle3DState.battleType == GameState.Battle3DState.EBattleType.eInstance)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).BattleQuit();
                }
                else if (Battle3DState.battleType == Battle3DState.EBattleType.eRaidInstance)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).BattleQuit();
                }
            }

            
        }

        /// <summary>
        /// Hides the frame first. An uploaded replay plays in place with isAttackSuccess when a
        /// Battle3DState is current, and otherwise enters a new eBattleReport battle. uploadReplay
        /// is not cleared here.
        /// </summary>
        void HandlePlayPlayBackMessage(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BattleResult, false);

            if (uploadReplay && playBackInfo != null)
            {
                if (App.Instance.GameStateMgr.CurrentState is GameState.Battle3DState)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).PlayPlayBack(playBackInfo, isAttackSuccess);
                }
                else
                {
                    // playBackInfo is not passed along; the new battle starts with type
                    // eBattleReport and both flags false.
                    GameState.Battle3DState.EnterBattle(Battle3DState.EBattleType.eBattleReport, false, false);
                }
            }
            else
            {
                // Without an upload, each battle type replays its own cached playback from
                // DataSysPlayBackData, always with false as the flag. Types not listed only close
                // the frame.
                if (GameState.Battle3DState.battleType == GameState.Battle3DState.EBattleType.eExpand)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).PlayPlayBack(DataSysPlayBackData.CACHE_ExpandInstancePlayBackData, false);
                }
                else if (GameState.Battle3DState.battleType == GameState.Battle3DState.EBattleType.eArena)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).PlayPlayBack(DataSysPlayBackData.CACHE_ArenaInstancePlayBackData, false);
                }
                else if (GameState.Battle3DState.battleType == GameState.Battle3DState.EBattleType.eInstance)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).PlayPlayBack(DataSysPlayBackData.CACHE_AdventureInstancePlayBackData, false);
                }
                else if (GameState.Battle3DState.battleType == GameState.Battle3DState.EBattleType.eRaidInstance)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).PlayPlayBack(DataSysPlayBackData.CACHE_RaidInstancePlayBackData, false);
                }
                else if (GameState.Battle3DState.battleType == GameState.Battle3DState.EBattleType.eLoot)
                {
                    (App.Instance.GameStateMgr.CurrentState as GameState.Battle3DState).PlayPlayBack(DataSysPlayBackData.CACHE_LootInstancePlayBackData, false);
                }
            }
        }
    }
}
