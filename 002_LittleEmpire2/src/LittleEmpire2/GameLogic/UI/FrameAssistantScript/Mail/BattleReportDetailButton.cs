/*
 * Opens the battle result screen for one stored report when clicked. It parses the report's
 * string-encoded lists into a battle summary and playback data, then writes them and the reward
 * list into static fields of BattleResultFrame. Those statics are shared state, so they are all
 * filled and stale lists cleared before the frame is activated at the end.
 */
using com.zenmera.highlordserver.proto.view;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    using System.Collections.Generic;
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
    using VALRORIO.Data;

    public class BattleReportDetailButton : MonoBehaviour
    {
        /// <summary>
        /// Assigned by BattleReportListItem.SetData. While it is null, a click only logs.
        /// </summary>
        public ReportItem Item;

        void OnClick()
        {
            if (Item != null)
            {
                Logger.Log("Battle report check button clicked: " + Item.Time);
                PBBattleSummaryMessage summary = new PBBattleSummaryMessage();
                // The report keeps unit lists as strings, parsed here into ints. The attacking
                // side maps to left and the defending side to right.
                summary.leftWarriorDead.AddRange(SysUtil.StringToIntList(Item.attackWarriorDead));
                summary.leftWin = Item.leftWin;
                summary.rightWarriorDead.AddRange(SysUtil.StringToIntList(Item.defenseWarriorDead));
                BattleResultFrame.battleReport = summary;
                // decompRewards is shared static state, cleared so rewards from a previous report do
                // not carry over.
                BattleResultFrame.decompRewards.Clear();
                foreach (var reward in Item.attackReports)
                {
                    // Each reward is stored flat as three entries: type, count, level, as the
                    // battle reply fills it. Two rewards give six entries.
                    BattleResultFrame.decompRewards.Add(reward.itemId);
                    BattleResultFrame.decompRewards.Add(reward.count);
                    BattleResultFrame.decompRewards.Add(reward.level);
                }
                foreach (var item in Item.defenseReports)
                {
                    BattleResultFrame.decompRewards.Add(item.itemId);
                    BattleResultFrame.decompRewards.Add(item.count);
                    BattleResultFrame.decompRewards.Add(item.level);
                }
                // The playback data gathers the seed, both armies, the recorded manipulations and
                // the version ids, which together describe the battle to be played back.
                PlaybackData playbackData = new PlaybackData();
                playbackData.configVersionId = Item.configVersionId;
                playbackData.leftArmyData.AddRange(SysUtil.StringToIntList(Item.leftArmyData));
                playbackData.manipulationsData.AddRange(SysUtil.StringToIntList(Item.manipulations));
                playbackData.mode = Item.mode;
                playbackData.randomSeed = Item.randomSeed;
                playbackData.rightArmyData.AddRange(SysUtil.StringToIntList(Item.rightArmyData));
                playbackData.versionId = Item.versionId;
                // These static lists are emptied so that values from an earlier battle do not show
                // with this report.
                BattleResultFrame.heroLevelUp.Clear();
                BattleResultFrame.decompCounts.Clear();
                BattleResultFrame.playBackInfo = playbackData;
                BattleResultFrame.uploadReplay = true;
                // Activation comes last, so the frame reads statics that already hold this
                // report's data.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleResult);
            }
            else
            {
                Logger.Log("Null-data battle report check button clicked.");
            }
        }

        private void PrepareData(List<int> data, int value)
        {
        }
    }
}
