/*
 * Displays one battle report mail in a UI panel and runs the actions offered on it. SetReportItem
 * stores the report and fills the labels, avatars, hero slots and result icons from it through
 * RefreshUI. The button handlers then read the same stored report to delete or favorite the mail
 * over HTTP, open a trial lineup screen, or start a replay. The lineup and replay screens get
 * their input through static fields, which are written before the screen is activated or the
 * replay message is sent.
 */
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleReportFrameWrapper : MonoBehaviour
{
    public LotteryItem[] HeroesOnLeft;
    public LotteryItem[] HeroesOnRight;
    public UILabel NameLeft;
    public UILabel NameRight;
    public UILabel LevelLeft;
    public UILabel LevelRight;
    public UILabel PowerRankLeft;
    public UILabel PowerRankRight;
    public UILabel GoldLabel;
    public UILabel XPLabel;
    public UILabel ScoreLabel;
    public UILabel MessageLabel;
    public UISprite ResultIconLeft;
    public UISprite ResultIconRight;
    public UISprite AvatarIconLeft;
    public UISprite AvatarIconRight;
    public Transform ResultLeftTrans;
    public Transform ResultRightTrans;
    public UISprite FavoriteIcon;
    /// <summary>
    /// Report shown by this panel; it is set only through SetReportItem and read by every handler,
    /// so SetReportItem must run before any button is used.
    /// </summary>
    private ReportItem mReportItem;

    private void Start()
    {
    }

    /// <summary>
    /// Stores the report and redraws the whole panel; calling it again with another report replaces
    /// everything shown.
    /// </summary>
    public void SetReportItem(ReportItem item)
    {
        mReportItem = item;
        RefreshUI();
    }

    /// <summary>
    /// A hero id resolves through the hero config's icon and any other id through the avatar icon
    /// table, so an avatar can be either kind.
    /// </summary>
    private string GetAvatarSpriteName(int id)
    {
        string avatarIconName;
        if (((GlobalType) id).IsHero())
        {
            var heroConf = App.Instance.configMgr.GetHeroConf(id);
            avatarIconName = heroConf.icon;
        }
        else
        {
            avatarIconName = App.Instance.configMgr.GetAvatarIconName(id);
        }
        return avatarIconName;
    }

    private void RefreshUI()
    {
        // For defence and lost-grab reports the armies are drawn crosswise: leftArmyData fills the
        // right slots and rightArmyData the left. Every other type keeps each army on its own
        // side. OnPlaybackBtn flips leftWin for the same two types.
        if (mReportItem.Type == MailType.DefenceReport || mReportItem.Type == MailType.GrabLostReport)
        {
            RefreshHeroList(SysUtil.StringToIntList(mReportItem.leftArmyData), this.HeroesOnRight);
            RefreshHeroList(SysUtil.StringToIntList(mReportItem.rightArmyData), this.HeroesOnLeft);
        }
        else
        {
            RefreshHeroList(SysUtil.StringToIntList(mReportItem.leftArmyData), this.HeroesOnLeft);
            RefreshHeroList(SysUtil.StringToIntList(mReportItem.rightArmyData), this.HeroesOnRight);
        }

        NameLeft.text = mReportItem.attackedUserName;
        NameRight.text = mReportItem.defenseUserName;
        AvatarIconLeft.spriteName = GetAvatarSpriteName(mReportItem.attackedUserIcon);
        AvatarIconRight.spriteName = GetAvatarSpriteName(mReportItem.defenseUserIcon);
        // The level shown is the stored level plus one after the localized prefix, so a stored 4
        // shows as the prefix followed by 5.
        LevelLeft.text = App.Instance.TextMgr.GetMutiText("extra_level") + (mReportItem.attackedUserLevel + 1).ToString();
        LevelRight.text = App.Instance.TextMgr.GetMutiText("extra_level") + (mReportItem.defenseUserLevel + 1).ToString();
        // If the rank is a floating value, the cast drops its fraction, so 12.7 shows as 12.
        PowerRankLeft.text = ((int)mReportItem.powerRankAttack).ToString();
        PowerRankRight.text = ((int)mReportItem.powerRankDefense).ToString();
        XPLabel.text = TryGetRewardCount(GlobalType.PlayerXP).ToString();
        GoldLabel.text = TryGetRewardCount(GlobalType.Gold).ToString();
        // The score reads as the total followed by the arena score reward in brackets, so a total
        // of 1500 and a reward of 20 give 1500(+20).
        ScoreLabel.text = mReportItem.totalScore + "(+" + TryGetRewardCount(GlobalType.ArenaScore) + ")";
        MessageLabel.text = mReportItem.playerFragmentName;
        // When the attacker won, each result icon sits under its own side's anchor; otherwise the
        // two icons trade anchors. Each icon is reset after reparenting so it takes its place
        // under the new anchor.
        if (mReportItem.isAttackingWin)
        {
            ResultIconLeft.transform.parent = ResultLeftTrans;
            ResultIconLeft.transform.ResetLocalTRS();
            ResultIconRight.transform.parent = ResultRightTrans;
            ResultIconRight.transform.ResetLocalTRS();
        }
        else
        {
            ResultIconLeft.transform.parent = ResultRightTrans;
            ResultIconLeft.transform.ResetLocalTRS();
            ResultIconRight.transform.parent = ResultLeftTrans;
            ResultIconRight.transform.ResetLocalTRS();
        }

        // A favorited report shows the icon at half alpha with its button disabled. Default and
        // hover colours get the same tint, so hovering does not change the icon's look.
        FavoriteIcon.alpha = mReportItem.IsFavorite ? 0.5f : 1f;
        FavoriteIcon.GetComponent<UIButton>().enabled = !mReportItem.IsFavorite;
        FavoriteIcon.GetComponent<UIButton>().defaultColor = FavoriteIcon.GetComponent<UIButton>().hover = new Color(1, 1, 1, mReportItem.IsFavorite ? 0.5f : 1f);
    }

    /// <summary>
    /// Returns the count of the first attack reward whose itemId equals the given type; defence
    /// rewards are not searched.
    /// </summary>
    private int TryGetRewardCount(GlobalType type)
    {
        GlobalType t = type;
        int xpCount = 0;
        var xpReward = mReportItem.attackReports.Find(reward => reward.itemId == (int)t);
        xpCount = xpReward.count;
        return xpCount;
    }

    /// <summary>
    /// Decodes the army data with the report's versionId, collects the library id of every hero
    /// that has a value, and shows one slot per id. Slots past the id count are hidden and ids past
    /// the slot count are dropped. With three heroes and five slots, slots 0 to 2 are shown and
    /// slots 3 and 4 are hidden.
    /// </summary>
    private void RefreshHeroList(List<int> heroNodes, LotteryItem[] itemArray)
    {
        List<int> indexList = new List<int>();
        var armyInfo = new VALRORIO.Data.ArmyInfo();
        armyInfo.Initiate(VALRORIO.Data.PlaybackElem.ToIntsInts(heroNodes.ToArray()), mReportItem.versionId);
        for (int i = 0; i < armyInfo.GetHeroCount(); i++)
        {
            var heroInfo = armyInfo.GetHero(i);
            if (!heroInfo.HasValue)
            {
                continue;
            }
            indexList.Add(heroInfo.libId);
        }

        for (int i = 0; i < Mathf.Min(indexList.Count, itemArray.Length); i++)
        {
            itemArray[i].gameObject.SetActive(true);
            // Each slot is filled by passing the hero's library id as the reward type.
            itemArray[i].RefreshRewardItem(new com.zenmera.highlordserver.proto.view.PBViewReward() { type = indexList[i] });
        }

        for (int i = indexList.Count; i < itemArray.Length; i++)
        {
            itemArray[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Asks for confirmation, then removes the mail. A favorited report, or any report opened from
    /// the favorites list, is only unfavorited; any other report is deleted. Either way a non-null
    /// response fires the mail change event and closes this frame, and a null response does
    /// nothing.
    /// </summary>
    public void OnRemoveBtn()
    {
        UICommon.ShowCommonDlg(
            App.Instance.TextMgr.GetMutiText("text_621"),
            true,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            App.Instance.TextMgr.GetMutiText("text_13"),
            delegate(bool isConfirm)
            {
                if (isConfirm)
                {
                    List<long> idList = new List<long>();
                    idList.Add(mReportItem.Id);
                    BattleReportFrame battleReportFrameInstance = (BattleReportFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleReport);
                    if (mReportItem.IsFavorite || battleReportFrameInstance.fromFavorites)
                    {
                        HttpMailSender.SendSetFavoriteRequest(idList,
                            false,
                            msg =>
                            {
                                if (msg != null)
                                {
                                    Logger.Log("Mail #" + mReportItem.Id + " unset favorite response callback invoked.");
                                    MailController.Instance.TriggerChangeEvent();
                                    App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BattleReport, false);
                                }
                            });
                    }
                    else
                    {
                        HttpMailSender.SendMailDeleteRequest(
                            idList,
                            msg =>
                            {
                                if (msg != null)
                                {
                                    Logger.Log("Mail #" + mReportItem.Id + " removal response callback invoked.");
                                    MailController.Instance.TriggerChangeEvent();
                                    App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BattleReport, false);
                                }
                            }
                        );
                    }
                    
                }
            },
            null,
            null
        );
    }

    /// <summary>
    /// Marks the report as a favorite only when it is not one already. On a non-null response it
    /// shows a toast, fires the mail change event and redraws the panel from the stored report.
    /// </summary>
    public void OnFavoriteBtn()
    {
        if (!mReportItem.IsFavorite)
        {
            HttpMailSender.SendSetFavoriteRequest(
                new List<long> { mReportItem.Id },
                true,
                msg =>
                {
                    if (msg != null)
                    {
                        Logger.Log("Mail #" + mReportItem.Id + " set favorite response callback invoked.");
                        UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_870"));
                        MailController.Instance.TriggerChangeEvent();
                        RefreshUI();
                    }
                });
        }
    }

    /// <summary>
    /// Builds hero, equipment and artifact views from the right army only and replaces the lineup
    /// screen's static lists with them, clearing each first so nothing from an earlier report
    /// remains. It then sets maxHero from the defender's stored level, flags trial mode and
    /// activates that screen, which reads the values already set.
    /// </summary>
    public void OnViewBattleBtn()
    {
        List<com.zenmera.highlordserver.proto.view.PBViewHero> pBViewHero = new List<com.zenmera.highlordserver.proto.view.PBViewHero>();
        List<com.zenmera.highlordserver.proto.view.PBViewEquip> pbViewEquip = new List<com.zenmera.highlordserver.proto.view.PBViewEquip>();
        List<com.zenmera.highlordserver.proto.view.PBViewHeroArtifact> pbViewHeroArtifact = new List<com.zenmera.highlordserver.proto.view.PBViewHeroArtifact>();

        DataSysBattleList.GetViewHeroListByArmyData(SysUtil.StringToIntList(mReportItem.rightArmyData), mReportItem.versionId, new List<int>(), out pBViewHero, out pbViewEquip, out pbViewHeroArtifact);
        HeroToBattleFrame.strThis.allHeros.Clear();
        HeroToBattleFrame.strThis.allHeros.AddRange(pBViewHero);
        HeroToBattleFrame.strThis.allEquips.Clear();
        HeroToBattleFrame.strThis.allEquips.AddRange(pbViewEquip);
        HeroToBattleFrame.strThis.allArtifacts.Clear();
        HeroToBattleFrame.strThis.allArtifacts.AddRange(pbViewHeroArtifact);
        HeroToBattleFrame.strThis.maxHero = mReportItem.defenseUserLevel;
        HeroToBattleFrame.strThis.isTrial = true;
        App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroToBattle);
    }

    /// <summary>
    /// Fills the BattleResultFrame and BattleMainFrame static fields from the report, and only then
    /// sends the playback message and pushes the frame, so the replay reads this report's data.
    /// </summary>
    public void OnPlaybackBtn()
    {
        var battleSummaryMessage = new com.zenmera.highlordserver.proto.view.PBBattleSummaryMessage();
        if (mReportItem.Type == MailType.DefenceReport || mReportItem.Type == MailType.GrabLostReport)
        {
            battleSummaryMessage.leftWin = !mReportItem.isAttackingWin;
            BattleResultFrame.IsReport = true;
        }
        else
        {
            battleSummaryMessage.leftWin = mReportItem.isAttackingWin;
            BattleResultFrame.IsReport = false;
        }
        battleSummaryMessage.leftWarriorDead.AddRange(SysUtil.StringToIntList(mReportItem.attackWarriorDead));
        battleSummaryMessage.rightWarriorDead.AddRange(SysUtil.StringToIntList(mReportItem.defenseWarriorDead));
        BattleResultFrame.battleReport = battleSummaryMessage;
        BattleResultFrame.decompRewards.Clear();
        // Rewards are flattened into triples of itemId, count and level, with attack rewards
        // before defence rewards. One attack reward (7, 100, 1) and one defence reward (9, 5, 2)
        // give 7, 100, 1, 9, 5, 2.
        foreach (var reward in mReportItem.attackReports)
        {
            BattleResultFrame.decompRewards.Add(reward.itemId);
            BattleResultFrame.decompRewards.Add(reward.count);
            BattleResultFrame.decompRewards.Add(reward.level);
        }

        foreach (var reward in mReportItem.defenseReports)
        {
            BattleResultFrame.decompRewards.Add(reward.itemId);
            BattleResultFrame.decompRewards.Add(reward.count);
            BattleResultFrame.decompRewards.Add(reward.level);
        }
        BattleResultFrame.m_warrior.Clear();
        BattleResultFrame.heroLevelUp.Clear();
        // The playback input copies the report's seed, mode, version ids, both armies and
        // manipulations unchanged. The armies are not swapped here, unlike the hero slots in
        // RefreshUI.
        VALRORIO.Data.PlaybackData playbackData = new VALRORIO.Data.PlaybackData();
        playbackData.configVersionId = mReportItem.configVersionId;
        playbackData.leftArmyData.AddRange(SysUtil.StringToIntList(mReportItem.leftArmyData));
        playbackData.manipulationsData.AddRange(SysUtil.StringToIntList(mReportItem.manipulations));
        playbackData.mode = mReportItem.mode;
        playbackData.randomSeed = mReportItem.randomSeed;
        playbackData.rightArmyData.AddRange(SysUtil.StringToIntList(mReportItem.rightArmyData));
        playbackData.versionId = mReportItem.versionId;
        BattleResultFrame.playBackInfo = playbackData;
        BattleResultFrame.uploadReplay = true;
        // Names, icons and levels for both sides pass to the battle screen: ExtraText1 and
        // ExtraValue1 and 2 take the attackedUser fields, and ExtraText2 and ExtraValue3 and 4
        // take the defenseUser fields.
        BattleMainFrame.ExtraText1 = mReportItem.attackedUserName;
        BattleMainFrame.ExtraValue1 = mReportItem.attackedUserIcon;
        BattleMainFrame.ExtraValue2 = mReportItem.attackedUserLevel;
        BattleMainFrame.ExtraText2 = mReportItem.defenseUserName;
        BattleMainFrame.ExtraValue3 = mReportItem.defenseUserIcon;
        BattleMainFrame.ExtraValue4 = mReportItem.defenseUserLevel;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg("BattleResultPlayPlayBack"));
        App.Instance.GUIFrameMgr.PushStoreFrame();
    }
}
