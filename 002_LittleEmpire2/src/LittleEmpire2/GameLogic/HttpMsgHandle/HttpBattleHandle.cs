/*
 * Processes battle replies from the server: army layout, arena PvP fight, adventure instance
 * prepare and fight, and raid instance prepare and fight. Prepare handlers store playback data on
 * DataSysPlayBackData and call Battle3DState.EnterBattle. Fight handlers fill the static
 * BattleResultFrame fields and set Battle3DState.battleIsOver, which together form the result the
 * battle view shows afterwards. The arena handler stores the playback, the report and the rewards
 * from a single reply, and it also rebuilds the opponent list in DataSysBattleList. Every failure
 * is logged and shown through UICommon.ShowNetErrorCode.
 */
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    /// <summary>
    /// Holds only static handlers; all result state they write lives in static fields of other
    /// classes.
    /// </summary>
    class HttpBattleHandle
    {

        /// <summary>
        /// On success, only the common response is applied; there is no UI change.
        /// </summary>
        public static void HandleLayoutArmyMessageResponse(PBBaseMessage ret)
        {
            PBLayoutArmyMessage message = ret.layoutArmy;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);
                Logger.Log("HandleLayoutArmyMessageResponse");
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Stores the playback both in a static cache field and as an asset on the current state.
        /// Fills the result report, sets the pending-result flag and replaces the opponent list.
        /// </summary>
        public static void HandleArenaPVPFightMessageResponse(PBBaseMessage ret) 
        {
            PBArenaPVPFightMessage message = ret.arenaPVPFight;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);
                DataSysPlayBackData.CACHE_ArenaInstancePlayBackData = message.response.playback;
                DataSysPlayBackData.HeroStar.Clear();
                DataSysPlayBackData.HeroStar.AddRange(message.response.heroData);

                // If the summary is missing, an error is logged but processing continues. The
                // report from the previous battle then stays in BattleResultFrame.battleReport,
                // and LastBattleWon is not updated.
                if (message.response.summary != null)
                {
                    BattleResultFrame.battleReport.leftWin = message.response.summary.leftWin;
                    BattleResultFrame.battleReport.leftWarriorDead.Clear();
                    BattleResultFrame.battleReport.leftWarriorDead.AddRange(message.response.summary.leftWarriorDead);

                    BattleResultFrame.battleReport.rightWarriorDead.Clear();
                    BattleResultFrame.battleReport.rightWarriorDead.AddRange(message.response.summary.rightWarriorDead);
                    BattleListFrame.Instance.LastBattleWon = message.response.summary.leftWin;

                }

                else
                {
                    Logger.LogError("No Summary");
                }

                // Set whether or not a summary arrived, so the pending flag does not depend on the
                // report being fresh.
                BattleListFrame.Instance.ArenaResultPending = true;

                // Each reward is flattened into three consecutive entries: type, count, level.
                // Reward i sits at indices 3i, 3i+1 and 3i+2; for example, two rewards give six
                // entries.
                BattleResultFrame.decompRewards.Clear();
                foreach (PBViewReward viewreward in message.response.reward)
                {
                    BattleResultFrame.decompRewards.Add(viewreward.type);
                    BattleResultFrame.decompRewards.Add(viewreward.count);
                    BattleResultFrame.decompRewards.Add(viewreward.level);
                }

                // The game must already be in Battle3DState when this reply arrives, because the
                // as-cast result is used directly.
                Battle3DState state = App.Instance.GameStateMgr.CurrentState as Battle3DState;
                state.CachePlayBackAsset(message.response.playback);

                BattleListFrame.Instance.ArenaMessage = message.response.oppName;

                // The opponent dictionary is rebuilt only when the reply carries opponents. An
                // empty opps list leaves the previous BattleDict untouched.
                if(message.response.opps.Count>0)
                {
                    DataSysBattleList datasysbattlelist = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleList) as DataSysBattleList;
                    datasysbattlelist.BattleDict.Clear();
                    DataSysUser datasysuser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                    foreach (PBViewPVPOpponent viewpvpopponent in message.response.opps)
                    {
                        BattleItemInfo iteminfo = new BattleItemInfo();
                        iteminfo.opponent = viewpvpopponent;
                        // An entry is marked isSelf when the opponent's user id equals the
                        // logged-in user's id.
                        if (iteminfo.opponent.userSimple.id == datasysuser.user.userInfo.id)
                        {
                            iteminfo.isSelf = true;
                        }
                        else
                        {
                            iteminfo.isSelf = false;
                        }

                        // With duplicate ids, the first entry is kept and any later ones are
                        // dropped with a warning.
                        if (datasysbattlelist.BattleDict.ContainsKey(iteminfo.opponent.userSimple.id) == false)
                        {
                            datasysbattlelist.BattleDict.Add(iteminfo.opponent.userSimple.id, iteminfo);
                        }
                        else
                        {
                            Logger.LogWarning("key exsit!!!");
                        }
                    }



                }

            }
            else
            {
                // Three arena error codes get their own log text. Every code, including these
                // three, is still shown through ShowNetErrorCode.
                if (message.commonResponse.error == 451)
                {
                    Logger.Log("error_arena_not_found_opp");
                }
                else if(message.commonResponse.error == 452)
                {
                    Logger.Log("error_arena_already_attack");
                }
                else if(message.commonResponse.error == 453)
                {
                    Logger.Log("error_arena_defence_protocted");
                }
                else
                {
                    Logger.Log("error code:" + message.commonResponse.error);
                }
                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        public static void HandlePBInstancePrepareMessageResponse(PBBaseMessage ret) 
        {
            // Cleared before the success check, so the flag is reset on failure as well.
            AdventureLevelInfoFrameWrapper.m_BattleFlag = false;
            PBInstancePrepareMessage message = ret.instancePrepare;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);
                DataSysPlayBackData.AdventureInstancePlayBackData = message.response.playback;
                if(AdventureLevelCanvas.Instance!=null)
                {
                    AdventureLevelCanvas.Instance.gameObject.SetActive(false);
                }

                
                ScenarioConfig scenarioMagicConfig = null;
                ScenarioConfig scenarioSwordsmanConfig = null;
                DataSysAdventure DataSysAdventure = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
                // Scenario configs are queried only when the level rank for instanceId is 0.
                // Otherwise both stay null and EnterBattle gets false, false. For example, rank 0
                // with a config only for second argument 1 gives true, false.
                if (DataSysAdventure.GetLevelRank(DataSysPlayBackData.instanceId) == 0)
                {
                    scenarioMagicConfig = App.Instance.configMgr.ScenarioConfigManager.QueryConfig(DataSysPlayBackData.instanceId, 1);
                     scenarioSwordsmanConfig = App.Instance.configMgr.ScenarioConfigManager.QueryConfig(DataSysPlayBackData.instanceId, 2);
                }


                // The newbie guide advances only when its current arrow points at the
                // "Difficult0/FightButton0" path, and then by exactly one step.
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null
                                    && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "Difficult0/FightButton0")
                {
                    App.Instance.NewbieGuideMgr.NextStep();
                }

                // The two flags only report whether each scenario config was found; the configs
                // themselves are not passed on.
                Battle3DState.EnterBattle(Battle3DState.EBattleType.eInstance, scenarioMagicConfig!=null, scenarioSwordsmanConfig!=null);
            }
            else
            {
                Logger.Log("HandlePBInstancePrepareMessageResponse Error" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Fills every BattleResultFrame field before setting battleIsOver, so anything that waits
        /// on that flag sees a complete result.
        /// </summary>
        public static void HandlePBInstanceFightMessageResponse(PBBaseMessage ret) 
        {

            PBInstanceFightMessage message = ret.instanceFight;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);

                // Score and stars are set only by this handler. The raid fight handler leaves them
                // at their previous values.
                BattleResultFrame.score = message.response.score;
                BattleResultFrame.successedStars = message.response.star;

                if (message.response.summary != null)
                {
                    BattleResultFrame.battleReport.leftWin = message.response.summary.leftWin;
                    BattleResultFrame.battleReport.leftWarriorDead.Clear();
                    BattleResultFrame.battleReport.leftWarriorDead.AddRange(message.response.summary.leftWarriorDead);

                    BattleResultFrame.battleReport.rightWarriorDead.Clear();
                    BattleResultFrame.battleReport.rightWarriorDead.AddRange(message.response.summary.rightWarriorDead);

                }

                else
                {
                    Logger.LogError("No Summary");
                }

                BattleResultFrame.decompRewards.Clear();
                foreach (PBViewReward viewreward in message.response.reward)
                {
                    BattleResultFrame.decompRewards.Add(viewreward.type);
                    BattleResultFrame.decompRewards.Add(viewreward.count);
                    BattleResultFrame.decompRewards.Add(viewreward.level);
                }

                // Level-ups are replaced, not appended, so only this battle's entries remain.
                BattleResultFrame.heroLevelUp.Clear();
                BattleResultFrame.heroLevelUp.AddRange(message.response.heroLevelUp);

                Battle3DState.battleIsOver = true;
            }
            else
            {
                Logger.Log("HandlePBInstanceFightMessageResponse Error" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Stores the raid playback and pushes the store frame before entering the battle. The
        /// scenario flags are always false for raids.
        /// </summary>
        public static void HandlePBRaidInstancePrepareMessage(PBBaseMessage ret) 
        {
            PBRaidInstancePrepareMessage message = ret.raidInstancePrepare;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);
                DataSysPlayBackData.RaidInstancePlayBackData = message.response.playback;

                App.Instance.GUIFrameMgr.PushStoreFrame();
                Battle3DState.EnterBattle(Battle3DState.EBattleType.eRaidInstance, false, false);
            }
            else
            {
                Logger.Log("HandlePBRaidInstancePrepareMessage Error" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Mirrors the instance fight handler without score and stars. The summary, reward
        /// flattening and level-up replacement all follow the same rules.
        /// </summary>
        public static void HandlePBRaidInstanceFightMessage(PBBaseMessage ret)
        {
            PBRaidInstanceFightMessage message = ret.raidInstanceFight;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);

                if (message.response.summary != null)
                {
                    BattleResultFrame.battleReport.leftWin = message.response.summary.leftWin;
                    BattleResultFrame.battleReport.leftWarriorDead.Clear();
                    BattleResultFrame.battleReport.leftWarriorDead.AddRange(message.response.summary.leftWarriorDead);

                    BattleResultFrame.battleReport.rightWarriorDead.Clear();
                    BattleResultFrame.battleReport.rightWarriorDead.AddRange(message.response.summary.rightWarriorDead);
                }

                else
                {
                    Logger.LogError("No Summary");
                }

                BattleResultFrame.decompRewards.Clear();
                foreach (PBViewReward viewreward in message.response.reward)
                {
                    BattleResultFrame.decompRewards.Add(viewreward.type);
                    BattleResultFrame.decompRewards.Add(viewreward.count);
                    BattleResultFrame.decompRewards.Add(viewreward.level);
                }

                BattleResultFrame.heroLevelUp.Clear();
                BattleResultFrame.heroLevelUp.AddRange(message.response.heroLevelUp);

                // Set last, after all result fields are written.
                Battle3DState.battleIsOver = true;
            }
            else
            {
                Logger.Log("HandlePBRaidInstanceFightMessage Error" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }
    }
}
