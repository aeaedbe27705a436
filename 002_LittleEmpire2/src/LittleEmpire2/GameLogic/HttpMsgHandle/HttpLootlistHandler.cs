/*
 * Handles server replies for loot opponent lists, loot fights and artifact synthesis. Each handler
 * pulls one sub-message out of the PBBaseMessage and checks commonResponse.success. On success it
 * passes commonResponse to CommonResponseHandle.Handle, then fills UI frames or static caches. On
 * failure it logs the error code and shows it through UICommon.ShowNetErrorCode. The synthesis
 * reply also fires a one-shot static callback, which the caller must set before the reply arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    public class HttpLootlistHandler
    {
        /// <summary>
        /// Signature of the synthesis callback: it receives the synthesis sub-message on success
        /// and null on failure.
        /// </summary>
        public delegate void LootSynthesisArtifactHandler(com.zenmera.highlordserver.proto.rpc.PBSynthesisArtifactMessage msg);
        /// <summary>
        /// One-shot hook shared by every caller. It is cleared right after it is invoked, on both
        /// paths, so it fires for at most one reply.
        /// </summary>
        public static LootSynthesisArtifactHandler m_onLootSynthesisArtifactHandler_static;
        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBArenaGrabFindOppsMessage
        public static void HandleLootListResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
            // The matching sub-message is read without a null check, so this handler expects the
            // dispatcher to call it only for arenaGrabFindOpps replies.
            com.zenmera.highlordserver.proto.rpc.PBArenaGrabFindOppsMessage findListRequestMsg = msg.arenaGrabFindOpps;
            if (findListRequestMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(findListRequestMsg.commonResponse);
                List<com.zenmera.highlordserver.proto.view.PBViewPVPOpponent> pvpOppList = findListRequestMsg.response.opps;
                // The opponent list goes to the frame singleton as received, with no copy and no
                // filtering.
                UI.LootListFrame.instance.HandleLootListMsg(pvpOppList);
            }
            else
            {
                Logger.Log("error code:" + findListRequestMsg.commonResponse.error);
                UICommon.ShowNetErrorCode(findListRequestMsg.commonResponse.error);
            }
            // Logged on both the success path and the failure path.
            Logger.Log("HandleLootListResponse");
        }

        public static void HandlePBArenaGrabFightMessageResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
            com.zenmera.highlordserver.proto.rpc.PBArenaGrabFightMessage fightMsg = msg.arenaGrabFight;
            if (fightMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(fightMsg.commonResponse);
                #region Build display data
                // Caches the playback in DataSysPlayBackData and clears its artifact list. After
                // the rewards are rebuilt, the same playback is also handed to the current
                // Battle3DState.
                DataSysPlayBackData.CACHE_LootInstancePlayBackData = fightMsg.response.playback;
                DataSysPlayBackData.artifactList.Clear();
                BattleResultFrame.heroLevelUp.Clear();
                // Level-up entries are replaced, not merged, so the result screen shows only this
                // fight's level-ups.
                BattleResultFrame.heroLevelUp.AddRange(fightMsg.response.heroLevelUp);
                // With no summary, battleReport keeps the leftWin and dead lists from whatever
                // fight filled it last.
                if (fightMsg.response.summary != null)
                {
                    BattleResultFrame.battleReport.leftWin = fightMsg.response.summary.leftWin;
                    BattleResultFrame.battleReport.leftWarriorDead.Clear();
                    BattleResultFrame.battleReport.leftWarriorDead.AddRange(fightMsg.response.summary.leftWarriorDead);
                    BattleResultFrame.battleReport.rightWarriorDead.Clear();
                    BattleResultFrame.battleReport.rightWarriorDead.AddRange(fightMsg.response.summary.rightWarriorDead);
                }
                else
                {
                    Logger.LogError("No Summary");
                }
                BattleResultFrame.decompRewards.Clear();
                Logger.Log("response.response.reward:" + fightMsg.response.reward.Count);
                // Flattens rewards into triples of type, count and level. For example, two rewards
                // give six entries: t1, c1, l1, t2, c2, l2. Readers must step through
                // decompRewards by three.
                foreach (var reward in fightMsg.response.reward)
                {
                    BattleResultFrame.decompRewards.Add(reward.type);
                    BattleResultFrame.decompRewards.Add(reward.count);
                    BattleResultFrame.decompRewards.Add(reward.level);
                }
                (App.Instance.GameStateMgr.CurrentState as Battle3DState).CachePlayBackAsset(fightMsg.response.playback);
                #endregion
            }
            else
            {
                Logger.Log("error code:" + fightMsg.commonResponse.error);
                UICommon.ShowNetErrorCode(fightMsg.commonResponse.error);
            }
            Logger.Log("HandlePBArenaGrabFightMessageResponse");        
        }

        public static void HandlePBSynthesisArtifactMessage(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
            com.zenmera.highlordserver.proto.rpc.PBSynthesisArtifactMessage chgMsg = msg.synthesisArtifact;
            if (chgMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(chgMsg.commonResponse);
                if (m_onLootSynthesisArtifactHandler_static != null)
                {
                    // The callback runs before the field is cleared. A handler assigned from
                    // inside the callback is therefore wiped by the next line.
                    m_onLootSynthesisArtifactHandler_static(chgMsg);
                    m_onLootSynthesisArtifactHandler_static = null;
                }
            }
            else
            {
                Logger.Log("error code:" + chgMsg.commonResponse.error);
                UICommon.ShowNetErrorCode(chgMsg.commonResponse.error);
                if (m_onLootSynthesisArtifactHandler_static != null)
                {
                    // Null tells the waiting caller that synthesis failed; the error dialog has
                    // already been shown.
                    m_onLootSynthesisArtifactHandler_static(null);
                    m_onLootSynthesisArtifactHandler_static = null;
                }
            }
            Logger.Log("HandlePBSynthesisArtifactMessage");
        }

    }
}
