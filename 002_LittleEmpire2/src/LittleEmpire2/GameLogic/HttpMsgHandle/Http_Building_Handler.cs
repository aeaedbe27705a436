/*
 * Handles server replies to building, city-expansion and task requests. Each handler takes the
 * shared PBBaseMessage envelope, reads its own typed sub-message, and branches on
 * commonResponse.success. On success it passes the common response to CommonResponseHandle.Handle
 * before any follow-up of its own. On failure it logs the error code and shows it through
 * UICommon.ShowNetErrorCode. Follow-ups reach shared state through the App.Instance managers and
 * through static fields on BattleResultFrame, Battle3DState and DataSysPlayBackData. City
 * expansion takes two replies: prepare stores the playback and enters the battle state, then fight
 * fills the static battle report and sets the battle-over flag.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.LogicObjs;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    /// <summary>
    /// Holds no state of its own; every handler is static, so no instance is needed to call them.
    /// </summary>
    class Http_Building_Handler
    {
        public Http_Building_Handler()
        {

        }

        public static void HandleGetBuildingsInfoResponse(PBBaseMessage mesg)
        {
        }
        public static void HandleCreateBuildResponse(PBBaseMessage mesg)
        {
            PBCreateBuildingMessage pbCreateBuildingMessage = mesg.createBuilding;
            if (pbCreateBuildingMessage.commonResponse.success)
            {
                Logger.Log("HandleCreateBuildResponseHandleCreateBuildResponseHandleCreateBuildResponse");
                // The whole common response goes to CommonResponseHandle.Handle, so this handler
                // does nothing building-specific beyond the shared success path.
                CommonResponseHandle.Handle(pbCreateBuildingMessage.commonResponse);
            }
            else
            {
                Logger.Log("HandleCreateBuildResponse Error" + pbCreateBuildingMessage.commonResponse.error);
                // The failure branch only logs the server's error code and shows it to the player;
                // nothing local is changed or rolled back here.
                UICommon.ShowNetErrorCode(pbCreateBuildingMessage.commonResponse.error);
            }
        }
        public static void HandleBuildProduceResponse(PBBaseMessage mesg)
        {
            PBProduceBuildingMessage produceBuildMsg = mesg.BuildingProduce;
            if (produceBuildMsg.commonResponse.success)
            {
                Logger.Log("HandleBuildProduceResponse");
                // Same shared success path as building creation, with only a log line added.
                CommonResponseHandle.Handle(produceBuildMsg.commonResponse);
            }
            else
            {
                Logger.Log("HandleBuildProduceResponse Error" + produceBuildMsg.commonResponse.error);
                UICommon.ShowNetErrorCode(produceBuildMsg.commonResponse.error);
            }
        }
        public static void HandleUpgradeBuildResponse(PBBaseMessage mesg)
        {
            PBBuildingUpgradeMessage updateBuildMag = mesg.buildingUpgrade;
            if (updateBuildMag.commonResponse.success)
            {
                Logger.Log("HandleUpgradeBuildResponse");
                CommonResponseHandle.Handle(updateBuildMag.commonResponse);
            }
            else
            {
                Logger.Log("HandleUpgradeBuildResponse Error" + updateBuildMag.commonResponse.error);
                UICommon.ShowNetErrorCode(updateBuildMag.commonResponse.error);
            }
        }
        public static void HandleSellBuildResponse(PBBaseMessage mesg)
        {
            PBSellBuildingMessage sellBuildMag = mesg.buildingSell;
            if (sellBuildMag.commonResponse.success)
            {
                Logger.Log("HandleSellBuildResponseHandleSellBuildResponse");
                CommonResponseHandle.Handle(sellBuildMag.commonResponse);
                // These side effects run only after a successful sell, in this order: the sell
                // sound plays, the main UI returns to its normal state, and the building operation
                // manager drops its selected building, so no later operation targets the sold one.
                App.Instance.SoundMgr.Play(AudioResources.sell, false, false, 1f);

                // Precondition: the MainUI frame is a MainUIFrame and the scene's OpMgr is a
                // BuildingOperationMgr, because `as` gives null for any other type and the
                // following member access would then throw.
                MainUIFrame mainUIFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.MainUI) as MainUIFrame;
                mainUIFrame.NormalState();
                BuildingOperationMgr buildOpt = App.Instance.LogicSceneMgr.OpMgr as BuildingOperationMgr;
                buildOpt.selectedBuilding = null;
            }
            else
            {
                Logger.Log("HandleSellBuildResponse Error" + sellBuildMag.commonResponse.error);
                UICommon.ShowNetErrorCode(sellBuildMag.commonResponse.error);
            }

        }

        public static void HandleBuildConstructHarvestResponse(PBBaseMessage mesg)
        {
            PBHarvestConstructBuildingMessage constructBuildMag = mesg.buildingHarvestConstruct;
            if (constructBuildMag.commonResponse.success)
            {
                Logger.LogWarning("HandleBuildConstructHarvestResponseHandleBuildConstructHarvestResponse");
                // Harvesting a finished construction uses only the shared success path; any
                // resulting changes come from CommonResponseHandle.Handle.
                CommonResponseHandle.Handle(constructBuildMag.commonResponse);
            }
            else
            {
                Logger.Log("HandleBuildConstructHarvestResponse Error" + constructBuildMag.commonResponse.error);
                UICommon.ShowNetErrorCode(constructBuildMag.commonResponse.error);
            }
        }

        public static void HandleBuildUpgradeHarvestResponse(PBBaseMessage mesg)
        {
            PBHarvestUpgradeBuildingMessage upgradeBuildMag = mesg.buildingHarvestUpgrade;
            if (upgradeBuildMag.commonResponse.success)
            {
                Logger.LogWarning("HandleBuildUpgradeHarvestResponseHandleBuildUpgradeHarvestResponse");
                // Same shared path as the construction harvest, applied to a building whose
                // upgrade has finished.
                CommonResponseHandle.Handle(upgradeBuildMag.commonResponse);
            }
            else
            {
                Logger.Log("HandleBuildHarvestResponse Error" + upgradeBuildMag.commonResponse.error);
                UICommon.ShowNetErrorCode(upgradeBuildMag.commonResponse.error);
            }
        }
        public static void HandleBuildHarvestResponse(PBBaseMessage mesg)
        {
            PBHarvestBuildingMessage buildHarvestMag = mesg.buildingHarvest;
            if (buildHarvestMag.commonResponse.success)
            {
                // Unlike the other harvest handlers, the success path here writes no log line
                // before applying the response.
                CommonResponseHandle.Handle(buildHarvestMag.commonResponse);
            }
            else
            {
                Logger.Log("HandleBuildHarvestResponse Error" + buildHarvestMag.commonResponse.error);
                UICommon.ShowNetErrorCode(buildHarvestMag.commonResponse.error);
            }
        }
        public static void HandleBuildSpeedUpResponse(PBBaseMessage mesg)
        {
            PBSpeedUpBuildingMessage speedupMsg = mesg.speedUpBuilding;
            if (speedupMsg.commonResponse.success)
            {
                Logger.LogWarning("HandleBuildSpeedUpResponseHandleBuildSpeedUpResponseHandleBuildSpeedUpResponse");
                // Success applies the common response here; the per-building events below are sent
                // separately from this branch.
                CommonResponseHandle.Handle(speedupMsg.commonResponse);
            }
            else
            {
                Logger.Log("HandleBuildSpeedUpResponse Error" + speedupMsg.commonResponse.error);
                UICommon.ShowNetErrorCode(speedupMsg.commonResponse.error);
            }
            // This block sits outside the success check, so it runs on failure too whenever the
            // response carries an update. Each updated building gets one SoldierGoEvent with its
            // key and the success flag. For example, a failed reply listing two buildings sends
            // two events, both with result false.
            if (speedupMsg.commonResponse.update != null)
            {
                bool result = speedupMsg.commonResponse.success;
                foreach (PBViewBuilding building in speedupMsg.commonResponse.update.buildings)
                {
                    App.Instance.EventMgr.SendEvent(new SoldierGoEvent(building.key, result));
                }
            }
        }
        public static void HandleBuildingTransformChangeResponse(PBBaseMessage mesg)
        {
            // Logged on entry, before the outcome is known, so it appears for both successful and
            // failed moves.
            Logger.Log("HandleBuildingTransformChangeResponse");
            PBMoveBuildingMessage transformBuildMag = mesg.moveBuilding;
            if (transformBuildMag.commonResponse.success)
            {
                CommonResponseHandle.Handle(transformBuildMag.commonResponse);
                DataSysBuildings buildDs =
                    App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                // lastRecord is cleared only after the server accepts the move; on failure it
                // keeps its contents.
                buildDs.lastRecord.Clear();
            }
            else
            {
                Logger.Log("HandleBuildingTransformChangeResponse Error" + transformBuildMag.commonResponse.error);
                UICommon.ShowNetErrorCode(transformBuildMag.commonResponse.error);
            }
        }

        public static void HandleExpandTerrainResponse(PBBaseMessage mesg)
        {
            PBEnlargeCityMessage pb = mesg.enlargeCity;
            if (pb.commonResponse.success)
            {
                Logger.LogWarning("HandleExpandTerrainResponseHandleExpandTerrainResponse");
                CommonResponseHandle.Handle(pb.commonResponse);
                DataSysUser userData =
                    App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                // cityLevel is read after CommonResponseHandle.Handle has run, so it reflects any
                // user data that call applies.
                int lvLevel = userData.user.cityLevel;
                // The terrain is expanded using the current level, and the terrain object one
                // level higher is put into State_Building. For example, with cityLevel 3 the call
                // is ExpandTerrain(3) and terrain object 4 changes state. The null check skips the
                // state change when no terrain object exists for that level.
                App.Instance.LogicSceneMgr.ExpandTerrain(lvLevel);
                LogicObj logicObj = App.Instance.LogicSceneMgr.GetTerrainObj(lvLevel + 1);
                if(logicObj!= null)
                    logicObj.StateMgr.ChangeToState(LogicObjStateID.State_Building);
            }
            else
            {
                Logger.Log("HandleExpandTerrainResponse Error" + pb.commonResponse.error);
                UICommon.ShowNetErrorCode(pb.commonResponse.error);
            }
        }

        public static void HandleExpandTerrainPrepareResponse(PBBaseMessage mesg)
        {
            PBEnlargeCityPrepareMessage pb = mesg.enlargeCityPrepare;
            if (pb.commonResponse.success)
            {
                Logger.LogWarning("HandleExpandTerrainPrepareResponse");
                CommonResponseHandle.Handle(pb.commonResponse);
                // The playback is stored in the static field before EnterBattle is called, so it
                // is already set when the expansion battle starts.
                DataSysPlayBackData.ExpandInstancePlayBackData = pb.response.playback;

                Battle3DState.EnterBattle(Battle3DState.EBattleType.eExpand,false,false);
            }
            else
            {
                Logger.Log("HandleExpandTerrainPrepareResponse Error" + pb.commonResponse.error);
                UICommon.ShowNetErrorCode(pb.commonResponse.error);
            }
        }

        public static void HandleExpandTerrainFightResponse(PBBaseMessage mesg)
        {
            PBEnlargeCityFightMessage pb = mesg.enlargeCityFight;
            if (pb.commonResponse.success)
            {
                Logger.LogWarning("HandleExpandTerrainFightResponse");
                CommonResponseHandle.Handle(pb.commonResponse);
                // With no summary the report is not rewritten: leftWin and both dead lists keep
                // the values from the previous battle. Rewards, hero level-ups and the battle-over
                // flag are still updated below.
                if (pb.response.summary != null)
                {
                    BattleResultFrame.battleReport.leftWin = pb.response.summary.leftWin;
                    // Each list is cleared before AddRange, so the static report holds only this
                    // battle's dead and never piles up entries from earlier battles.
                    BattleResultFrame.battleReport.leftWarriorDead.Clear();
                    BattleResultFrame.battleReport.leftWarriorDead.AddRange(pb.response.summary.leftWarriorDead);
                    BattleResultFrame.battleReport.rightWarriorDead.Clear();
                    BattleResultFrame.battleReport.rightWarriorDead.AddRange(pb.response.summary.rightWarriorDead);
                }
                else
                {
                    Logger.LogError("No Summary");
                }

                // Rewards are flattened into decompRewards as type, count, level triples, one per
                // reward. For example, two rewards give six entries [t1, c1, l1, t2, c2, l2], so
                // anything reading the list must step through it in threes.
                BattleResultFrame.decompRewards.Clear();
                foreach(PBViewReward pbViewReward in pb.response.reward)
                {
                    BattleResultFrame.decompRewards.Add(pbViewReward.type);
                    BattleResultFrame.decompRewards.Add(pbViewReward.count);
                    BattleResultFrame.decompRewards.Add(pbViewReward.level);
                }

                // Cleared first for the same reason as the dead lists, so the level-ups listed are
                // only those from this fight.
                BattleResultFrame.heroLevelUp.Clear();
                BattleResultFrame.heroLevelUp.AddRange(pb.response.heroLevelUp);

                // The flag is set after every BattleResultFrame field has been filled, so the
                // result data is complete by the time the battle is marked over.
                Battle3DState.battleIsOver = true;
                return;
            }
            else
            {
                Logger.Log("HandleExpandTerrainFightResponse Error" + pb.commonResponse.error);
                UICommon.ShowNetErrorCode(pb.commonResponse.error);
            }
        }

        public static void HandleCompleteTaskResponse(PBBaseMessage mesg)
        {
            PBGetTaskRewardMessage pb = mesg.getTaskReward;
            if (pb.commonResponse.success)
            {
                CommonResponseHandle.Handle(pb.commonResponse);
                // The && short-circuits, so TaskListFrame.Instance is read only when the task list
                // frame is active. The list is refreshed only when it is active and busy.
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.TaskList)
                    && TaskListFrame.Instance.isBusy)
                {
                    // Refresh gets 1 here, while the daily-task handler passes 2.
                    TaskListFrame.Instance.Refresh(1);
                }
            }
            else
            {
                Logger.Log("HandleBuildHarvestResponse Error" + pb.commonResponse.error);
                UICommon.ShowNetErrorCode(pb.commonResponse.error);
            }
        }
        public static void HandleCompleteDailyTaskResponse(PBBaseMessage mesg)
        {
            PBGetDailyTaskRewardMessage pb = mesg.getDailyTaskReward;
            if (pb.commonResponse.success)
            {
                // The reward itself is applied through the shared common-response path before any
                // frame is opened or refreshed.
                CommonResponseHandle.Handle(pb.commonResponse);
                // After a daily task reward, the task complete frame is opened before the task list
                // is refreshed.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.TaskComplete);
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.TaskList)
                    && TaskListFrame.Instance.isBusy)
                {
                    // Uses the same active-and-busy guard as the regular task handler, but passes
                    // 2 to Refresh.
                    TaskListFrame.Instance.Refresh(2);
                }
            }
            else
            {
                Logger.Log("HandleBuildHarvestResponse Error" + pb.commonResponse.error);
                UICommon.ShowNetErrorCode(pb.commonResponse.error);
            }
        }
    }
}
