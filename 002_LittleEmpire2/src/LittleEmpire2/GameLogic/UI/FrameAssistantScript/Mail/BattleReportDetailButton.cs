using com.zenmera.highlordserver.proto.view;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    using System.Collections.Generic;
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
    using VALRORIO.Data;

    /// <summary>
    /// Opens the battle result frame as a replay of the attached report.
    /// </summary>
    public class BattleReportDetailButton : MonoBehaviour
    {
        public ReportItem Item;

        void OnClick()
        {
            if (Item != null)
            {
                Logger.Log("Battle report check button clicked: " + Item.Time);
                PBBattleSummaryMessage summary = new PBBattleSummaryMessage();
                summary.leftWarriorDead.AddRange(SysUtil.StringToIntList(Item.LeftWarriorDead));
                summary.leftWin = Item.LeftWin;
                summary.rightWarriorDead.AddRange(SysUtil.StringToIntList(Item.RightWarriorDead));
                BattleResultFrame.Summary = summary;
                // RewardData is shared static state, cleared so rewards from a previous report do
                // not carry over.
                BattleResultFrame.RewardData.Clear();
                foreach (var reward in Item.Rewards)
                {
                    // Each reward is stored flat as three entries: type, id, count. Two rewards
                    // give six entries.
                    BattleResultFrame.RewardData.Add(reward.Type);
                    BattleResultFrame.RewardData.Add(reward.Id);
                    BattleResultFrame.RewardData.Add(reward.Count);
                }
                foreach (var item in Item.ExtraRewards)
                {
                    BattleResultFrame.RewardData.Add(item.Type);
                    BattleResultFrame.RewardData.Add(item.Id);
                    BattleResultFrame.RewardData.Add(item.Count);
                }
                PlaybackData playbackData = new PlaybackData();
                playbackData.configVersionId = Item.ConfigVersionId;
                playbackData.leftArmyData.AddRange(SysUtil.StringToIntList(Item.LeftArmyData));
                playbackData.manipulationsData.AddRange(SysUtil.StringToIntList(Item.ManipulationsData));
                playbackData.mode = Item.Mode;
                playbackData.randomSeed = Item.RandomSeed;
                playbackData.rightArmyData.AddRange(SysUtil.StringToIntList(Item.RightArmyData));
                playbackData.versionId = Item.VersionId;
                // Hero and drop results are cleared because the replay shows only the stored
                // summary and rewards.
                BattleResultFrame.HeroResults.Clear();
                BattleResultFrame.DropResults.Clear();
                BattleResultFrame.Playback = playbackData;
                BattleResultFrame.IsReplay = true;
                // All static frame data must be set before frame 301 is activated.
                App.Instance.GUIFrameMgr.Active(301);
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
