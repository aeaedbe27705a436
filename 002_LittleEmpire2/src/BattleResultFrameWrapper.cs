/*
 * Drives the animated battle result panel. SetWinResult takes the outcome, hides every section,
 * then reveals each piece on a timetable of Invoke calls and iTween moves chosen by
 * Battle3DState.battleType. Arena and loot battles fill a two-sided header from cached playback
 * data and computed army power. Instance wins add stars, non-PVP types show a win or lose banner,
 * and any win fills up to five hero slots with level and experience bars. m_bWin is stored first
 * and read later by the delayed ShowHeroOrFailButtons. The public methods write static selection
 * fields on other frames or BuildingState, then send a close message, open a frame, or send item
 * purchase and use requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Multilanguage;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.Base.Sound;

using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

using VALRORIO.Data;
using VALRORIO.Highlord;

using Pathfinding;
using LittleEmpire2.GameLogic.HttpMsgSender;
using System.Linq;


public class BattleResultFrameWrapper : MonoBehaviour
{
    //Effects
    private float m_fScale = 3.0f;
    private float m_fTime = 0.5f;
    
    /// <summary>
    /// Resting local positions of the replay and quit buttons. SetWinResult first parks each one
    /// m_fFightAgainOffset units to the right, so (374,-78) becomes (874,-78), and an iTween move
    /// slides it back here.
    /// </summary>
    private Vector3 m_vReplayButtonPos = new Vector3(374.0f, -78.0f, 0);
    private Vector3 m_vQuitButtonPos = new Vector3(374.0f, -240.0f, 0);
    
    /// <summary>
    /// Resting spot for FightAgainButton. It starts m_fFightAgainOffset below instead, at
    /// (-366,-766), and slides up.
    /// </summary>
    private Vector3 m_vBuyStaminaPos = new Vector3(-366.0f, -266.0f, 0);
    private float m_fFightAgainOffset = 500.0f;

    /// <summary>
    /// Vertical slots for the result sections. When both sections show, dead warriors take the
    /// upper slot and rewards the lower. Arena and loot put rewards alone in the upper slot.
    /// </summary>
    private Vector3 m_vRewardOffset1 = new Vector3(0.0f, -94.0f, 0);
    private Vector3 m_vRewardOffset2 = new Vector3(0.0f, -190.0f, 0);

    [HideInInspector]
    public GameObject MyDeadWarriorsGrid;
    [HideInInspector]
    public GameObject MyDeadItem;
    [HideInInspector]
    public GameObject EnemyDeadWarriorsGrid;
    [HideInInspector]
    public GameObject EnemyDeadItem;
    [HideInInspector]
    public GameObject RewardItemGrid;
    [HideInInspector]
    public GameObject RewardItem;

    [HideInInspector]
    public GameObject PlayPlayBack;
    [HideInInspector]
    public GameObject QuitUI;
    [HideInInspector]
    public GameObject FightingCapacityRoot;
    [HideInInspector]
    public GameObject FightingCapacityWin;
    [HideInInspector]
    public GameObject FightingCapacityLose;
    [HideInInspector]
    public UISprite LeftWinOrLoseSprite;
    [HideInInspector]
    public UILabel LeftWinOrLoseLabel;
    [HideInInspector]
    public UISprite LeftUserIcon;
    [HideInInspector]
    public UILabel LeftUserName;
    [HideInInspector]
    public UILabel LeftUserFightingCap;
    [HideInInspector]
    public UISprite RightWinOrLoseSprite;
    [HideInInspector]
    public UILabel RightWinOrLoseLabel;
    [HideInInspector]
    public UISprite RightUserIcon;
    [HideInInspector]
    public UILabel RightUserName;
    [HideInInspector]
    public UILabel RightUserFightingCap;

    [HideInInspector]
    public GameObject NoBattleLostHint;
    [HideInInspector]
    public GameObject NoBattleRewardHint;
    [HideInInspector]
    public GameObject ViewOtherHeroButton;

    [HideInInspector]
    public GameObject WinObject;
    [HideInInspector]
    public GameObject WinText;
    [HideInInspector]
    public GameObject FailObject;
    [HideInInspector]
    public GameObject FailButtons;
    [HideInInspector]
    public GameObject FightAgainButton;
    [HideInInspector]
    public GameObject StarRoot;
    [HideInInspector]
    public GameObject HeroHeadRoot;

    /// <summary>
    /// Three entries each, indexed 0 to 2 by ShowInstanceStars and InitStars.
    /// </summary>
    [HideInInspector]
    public GameObject[] UnlockStars;
    [HideInInspector]
    public GameObject[] Stars;

    /// <summary>
    /// Per-hero slot arrays. InitHeroPic indexes entries 0 to 4 of each, so every array needs at
    /// least five elements in matching slot order.
    /// </summary>
    [HideInInspector]
    public GameObject[] HeroPic;
    [HideInInspector]
    public GameObject[] HeroLevelLabel;
    [HideInInspector]
    public GameObject[] HeroExpBar;
    [HideInInspector]
    public GameObject[] HeroExpTitle;
    [HideInInspector]
    public GameObject[] HeroExpLabel;
    [HideInInspector]
    public GameObject[] HeroExpFullLabel;
    [HideInInspector]
    public GameObject[] HeroLevelSprite;
    [HideInInspector]
    public UISprite[] HeroQulitySprite;
    [HideInInspector]
    public UISprite[] HeroQulitySpriteBack;

    [HideInInspector]
    public GameObject WinTextObject;
    [HideInInspector]
    public GameObject LoseTextObject;
    [HideInInspector]
    public GameObject WinFlagObject;
    [HideInInspector]
    public GameObject LightObject;
    [HideInInspector]
    public GameObject DeadWarriorObject;
    [HideInInspector]
    public GameObject RewardObject;
    /// <summary>
    /// Outcome of the last result shown. SetWinResult and RefreshPvpUserInfo write it, and the
    /// invoked ShowHeroOrFailButtons reads it one second later.
    /// </summary>
    private bool m_bWin = false;

    /// <summary>
    /// Seconds between ShowInstanceStars hiding the earned stars and InitStars animating them in.
    /// </summary>
    private float m_fStarDelay = 0.5f;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Fills the two-sided PVP header with the local user on the left and the opponent on the
    /// right. Icons, texts and label colours are mirrored, so the two sides always show opposite
    /// results.
    /// </summary>
    private void RefreshPvpUserInfo(bool win)
    {
        m_bWin = win;
        DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        LeftWinOrLoseSprite.spriteName = win ? "icon_win1" : "icon_lost";
        LeftWinOrLoseLabel.text = App.Instance.TextMgr.GetMutiText(win ? "text_647" : "text_648");
        RightWinOrLoseSprite.spriteName = !win ? "icon_win1" : "icon_lost";
        RightWinOrLoseLabel.text = App.Instance.TextMgr.GetMutiText(!win ? "text_647" : "text_648");

        // The left side always comes from the local user record, whatever the battle type.
        LeftUserName.text = userData.user.userInfo.name;
        LeftUserIcon.spriteName = UIUtils.GetUserIcon(userData.user.userInfo.icon);


        // Only the capacity panel matching the outcome is shown and popped in. The other is hidden
        // so a previous result cannot stay visible.
        if (win)
        {
            FightingCapacityWin.SetActive(true);
            iTween.ScaleFrom(FightingCapacityWin, iTween.Hash("x", m_fScale, "y", m_fScale, "z", 1, "time", m_fTime, "easetype", iTween.EaseType.easeOutBounce));

            //hide lose
            FightingCapacityLose.SetActive(false);

            // The winner palette goes on the left label and the loser palette on the right. The
            // else branch swaps the same three colour values between the sides.
            LeftWinOrLoseLabel.effectColor = new Color(0.47058823529411764f, 0.047058823529411764f, 0, 1);
            LeftWinOrLoseLabel.gradientTop = new Color(1, 0.7215686274509804f, 0, 1);
            LeftWinOrLoseLabel.gradientBottom = new Color(0.9921568627450981f, 0.8980392156862745f, 0.6078431372549019f, 1);

            RightWinOrLoseLabel.effectColor = new Color(0, 0.30196078431372547f, 0.07450980392156863f, 1);
            RightWinOrLoseLabel.gradientTop = new Color(0.4470588235294118f, 0.6823529411764706f, 0, 1);
            RightWinOrLoseLabel.gradientBottom = new Color(0.7450980392156863f, 1, 0, 1);
        }
        else
        {
            FightingCapacityWin.SetActive(false);
            FightingCapacityLose.SetActive(true);
            iTween.ScaleFrom(FightingCapacityLose, iTween.Hash("x", m_fScale, "y", m_fScale, "z", 1, "time", m_fTime, "easetype", iTween.EaseType.easeOutBounce));

            RightWinOrLoseLabel.effectColor = new Color(0.47058823529411764f, 0.047058823529411764f, 0, 1);
            RightWinOrLoseLabel.gradientTop = new Color(1, 0.7215686274509804f, 0, 1);
            RightWinOrLoseLabel.gradientBottom = new Color(0.9921568627450981f, 0.8980392156862745f, 0.6078431372549019f, 1);

            LeftWinOrLoseLabel.effectColor = new Color(0, 0.30196078431372547f, 0.07450980392156863f, 1);
            LeftWinOrLoseLabel.gradientTop = new Color(0.4470588235294118f, 0.6823529411764706f, 0, 1);
            LeftWinOrLoseLabel.gradientBottom = new Color(0.7450980392156863f, 1, 0, 1);
        }

        // Each type reads from its own cached sources: arena uses opponentBattleData and the arena
        // playback cache, loot uses opponentInfo and the loot playback cache. Any other type
        // leaves the right name, icon and both power labels untouched.
        if (Battle3DState.battleType == Battle3DState.EBattleType.eArena)
        {
            RightUserName.text = DataSysBattleList.opponentBattleData.userSimple.name;
            RightUserIcon.spriteName =  UIUtils.GetUserIcon(DataSysBattleList.opponentBattleData.userSimple.icon);

            // Each army is rebuilt from the cached playback army data and its versionId.
            // PowerRankManager then computes its power, which is truncated to an int for display,
            // so 1234.9 shows as 1234.
            ArmyInfo leftArmyData = new ArmyInfo();
            leftArmyData.Initiate(PlaybackElem.ToIntsInts(DataSysPlayBackData.CACHE_ArenaInstancePlayBackData.leftArmyData.ToArray()), DataSysPlayBackData.CACHE_ArenaInstancePlayBackData.versionId);
            LeftUserFightingCap.text = ((int)PowerRankManager.Instance.Compute(leftArmyData)).ToString();

            ArmyInfo rightArmyData = new ArmyInfo();
            rightArmyData.Initiate(PlaybackElem.ToIntsInts(DataSysPlayBackData.CACHE_ArenaInstancePlayBackData.rightArmyData.ToArray()), DataSysPlayBackData.CACHE_ArenaInstancePlayBackData.versionId);
            RightUserFightingCap.text = ((int) PowerRankManager.Instance.Compute(rightArmyData)).ToString();
        }
        else if (Battle3DState.battleType == Battle3DState.EBattleType.eLoot)
        {
            RightUserName.text = DataSysPlayBackData.opponentInfo.userSimple.name;
            RightUserIcon.spriteName = UIUtils.GetUserIcon(DataSysPlayBackData.opponentInfo.userSimple.icon);

            ArmyInfo leftArmyData = new ArmyInfo();
            leftArmyData.Initiate(PlaybackElem.ToIntsInts(DataSysPlayBackData.CACHE_LootInstancePlayBackData.leftArmyData.ToArray()), DataSysPlayBackData.CACHE_LootInstancePlayBackData.versionId);
            LeftUserFightingCap.text = ((int)PowerRankManager.Instance.Compute(leftArmyData)).ToString();

            ArmyInfo rightArmyData = new ArmyInfo();
            rightArmyData.Initiate(PlaybackElem.ToIntsInts(DataSysPlayBackData.CACHE_LootInstancePlayBackData.rightArmyData.ToArray()), DataSysPlayBackData.CACHE_LootInstancePlayBackData.versionId);
            RightUserFightingCap.text = ((int)PowerRankManager.Instance.Compute(rightArmyData)).ToString();
        }
    }

    /// <summary>
    /// Runs one second after SetWinResult via Invoke. A win reveals the hero slots and a loss
    /// reveals the fail buttons, never both.
    /// </summary>
    private void ShowHeroOrFailButtons()
    {
        if (m_bWin)
        {
            FailButtons.SetActive(false);
            HeroHeadRoot.SetActive(true);
        }
        else
        {
            FailButtons.SetActive(true);
            HeroHeadRoot.SetActive(false);
        }
    }

    


    /// <summary>
    /// This method and ShowRewardObjects are Invoke targets called by name string. Renaming either
    /// without updating those strings silently stops the section from appearing.
    /// </summary>
    private void ShowDeadWarriorsObjects()
    {
        DeadWarriorObject.SetActive(true);        
    }

    private void ShowRewardObjects()
    {
        RewardObject.SetActive(true);        
    }

    /// <summary>
    /// Entry point for a result: stores the outcome, resets every section to hidden, then schedules
    /// the reveals. For an arena win the timeline runs: hero slots at 1.0s, rewards at 1.5s, replay
    /// button sliding from 1.9s, quit from 1.95s, each move lasting 0.5s.
    /// </summary>
    private void SetWinResult(bool bWin)
    {
        m_bWin = bWin;

        LightObject.SetActive(m_bWin);

        // Everything starts hidden so sections left visible by a previous result do not flash
        // before their scheduled reveal.
        WinObject.SetActive(false);
        WinText.SetActive(false);
        FailObject.SetActive(false);
        FailButtons.SetActive(false);
        HeroHeadRoot.SetActive(false);
        DeadWarriorObject.SetActive(false);
        RewardObject.SetActive(false);
        StarRoot.SetActive(false);
        ViewOtherHeroButton.SetActive(false);
        FightingCapacityRoot.SetActive(false);
        FightAgainButton.SetActive(false);

        Invoke("ShowHeroOrFailButtons", 1.0f);

        // Both buttons are parked off to the right so the delayed iTween moves below can slide
        // them in. Every case of the switch, default included, moves them back.
        PlayPlayBack.transform.localPosition = m_vReplayButtonPos + Vector3.right * m_fFightAgainOffset;
        QuitUI.transform.localPosition = m_vQuitButtonPos + Vector3.right * m_fFightAgainOffset;


        DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        // Below the configured rookie protection level, the lost-troops hint is always shown with
        // one text. At or above it, the hint uses a different text and shows only when
        // battleReport.leftWarriorDead is empty.
        if (userData.user.level < App.Instance.configMgr._gameConfig.globalConf.rookieProtectEndLevel)
        {
            NoBattleLostHint.gameObject.GetComponent<UILabel>().text = App.Instance.TextMgr.GetMutiText("text_707");
            NoBattleLostHint.SetActive(true);
        }
        else
        {
            NoBattleLostHint.SetActive(0 == BattleResultFrame.battleReport.leftWarriorDead.Count);
            NoBattleLostHint.gameObject.GetComponent<UILabel>().text = App.Instance.TextMgr.GetMutiText("text_708");
        }

        // The reward hint appears only when decompRewards has no entries.
        NoBattleRewardHint.SetActive(0 == BattleResultFrame.decompRewards.Count);
        // Hero slots are filled only on a win, matching ShowHeroOrFailButtons, which shows them
        // only then.
        if (m_bWin)
        {
            InitHeroPic();
            App.Instance.SoundMgr.Play(AudioResources.win);
        }
        else
        {
            App.Instance.SoundMgr.Play(AudioResources.lose);
        }

        
        // Each battle type picks its own sections and timing. Arena and loot use ShowPVP, the
        // others use ShowNormalWinLose, and only the non-PVP branches schedule the dead-warrior
        // section.
        switch (Battle3DState.battleType)
        {
            case Battle3DState.EBattleType.eArena:
                {
                    ShowPVP(bWin);
                    RewardObject.transform.localPosition = m_vRewardOffset1;
                    // Rewards appear at 1.5s. The replay and quit moves start 0.5s earlier than in
                    // the non-PVP branches.
                    Invoke("ShowRewardObjects", 1.5f);

                    iTween.MoveTo(PlayPlayBack, iTween.Hash("position", m_vReplayButtonPos, "islocal", true, "time", 0.5f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(QuitUI, iTween.Hash("position", m_vQuitButtonPos, "islocal", true, "time", 0.5f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));
                    
                }
                break;
            case Battle3DState.EBattleType.eLoot:
                {
                    ShowPVP(bWin);
                    Invoke("ShowRewardObjects", 1.5f);

                    iTween.MoveTo(PlayPlayBack, iTween.Hash("position", m_vReplayButtonPos, "islocal", true, "time", 0.5f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(QuitUI, iTween.Hash("position", m_vQuitButtonPos, "islocal", true, "time", 0.5f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));


                    RewardObject.transform.localPosition = m_vRewardOffset1;
                    // A loot win offers the fight-again button unless any reward is an artifact
                    // fragment. decompRewards is read in groups of three with the item id first,
                    // so for [a, x, y, b, x2, y2] only a and b are checked.
                    if (bWin)
                    {
                        bool isShenbing = false;

                        if (BattleResultFrame.decompRewards.Count > 0)
                        {
                            for (int i = 0; i < BattleResultFrame.decompRewards.Count; i += 3)
                            {
                                int itemid = BattleResultFrame.decompRewards[i];
                                if (DataSysUser.IsArtifactFragment(itemid))
                                {
                                    isShenbing = true;
                                    break;
                                }
                            }
                        }

                        if (!isShenbing)
                        {
                            // The button is placed 500 units below its resting spot and slides up
                            // 2.4s in, after the replay and quit buttons have moved.
                            FightAgainButton.SetActive(true);
                            FightAgainButton.transform.localPosition = m_vBuyStaminaPos + Vector3.down * m_fFightAgainOffset;
                            iTween.MoveTo(FightAgainButton, iTween.Hash("position", m_vBuyStaminaPos, "islocal", true, "time", 0.5f, "delay", 2.4f, "easetype", iTween.EaseType.easeInOutExpo));
                        }
                    }
                }
                break;
            case Battle3DState.EBattleType.eInstance:
                {
                    // Stars show only on a win. After a loss, StarRoot stays hidden from
                    // SetWinResult's reset.
                    if (bWin)
                    {
                        ShowInstanceStars();
                    }

                    // Instance timing: dead warriors appear at 1.5s, rewards at 2.0s, and the
                    // buttons slide from 2.4s and 2.45s.
                    Invoke("ShowRewardObjects", 2.0f);

                    iTween.MoveTo(PlayPlayBack, iTween.Hash("position", m_vReplayButtonPos, "islocal", true, "time", 0.5f, "delay", 2.4f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(QuitUI, iTween.Hash("position", m_vQuitButtonPos, "islocal", true, "time", 0.5f, "delay", 2.45f, "easetype", iTween.EaseType.easeInOutExpo));

                    ShowNormalWinLose(bWin);

                    DeadWarriorObject.transform.localPosition = m_vRewardOffset1;
                    RewardObject.transform.localPosition = m_vRewardOffset2;
                    Invoke("ShowDeadWarriorsObjects", 1.5f);
                }
                break;
            case Battle3DState.EBattleType.eRaidInstance:
                {
                    Invoke("ShowRewardObjects", 2.0f);

                    iTween.MoveTo(PlayPlayBack, iTween.Hash("position", m_vReplayButtonPos, "islocal", true, "time", 0.5f, "delay", 2.4f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(QuitUI, iTween.Hash("position", m_vQuitButtonPos, "islocal", true, "time", 0.5f, "delay", 2.45f, "easetype", iTween.EaseType.easeInOutExpo));

                    ShowNormalWinLose(bWin);

                    DeadWarriorObject.transform.localPosition = m_vRewardOffset1;
                    RewardObject.transform.localPosition = m_vRewardOffset2;
                    Invoke("ShowDeadWarriorsObjects", 1.5f);
                }
                break;
            default:
                {
                    Invoke("ShowRewardObjects", 2.0f);

                    DeadWarriorObject.transform.localPosition = m_vRewardOffset1;
                    RewardObject.transform.localPosition = m_vRewardOffset2;
                    Invoke("ShowDeadWarriorsObjects", 1.5f);

                    iTween.MoveTo(PlayPlayBack, iTween.Hash("position", m_vReplayButtonPos, "islocal", true, "time", 0.5f, "delay", 2.4f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(QuitUI, iTween.Hash("position", m_vQuitButtonPos, "islocal", true, "time", 0.5f, "delay", 2.45f, "easetype", iTween.EaseType.easeInOutExpo));

                    ShowNormalWinLose(bWin);
                }
                break;
        }
    }

    /// <summary>
    /// The capacity header is shown for either outcome before RefreshPvpUserInfo fills it. A loss
    /// also shows ViewOtherHeroButton.
    /// </summary>
    private void ShowPVP(bool _win)
    {
        ViewOtherHeroButton.SetActive(!_win);
        FightingCapacityRoot.SetActive(true);
        RefreshPvpUserInfo(_win);
    }


    /// <summary>
    /// A win shows the banner and pops in its text and flag. A loss pops in the lose text and shows
    /// FailObject unless the battle type is eBattleReport.
    /// </summary>
    private void ShowNormalWinLose(bool isWin)
    {
        if (isWin)
        {
            FailObject.SetActive(false);
            WinObject.SetActive(true);
            WinText.SetActive(true);
            iTween.ScaleFrom(WinTextObject, iTween.Hash("x", m_fScale, "y", m_fScale, "z", 1, "time", m_fTime, "easetype", iTween.EaseType.easeOutBounce));
            iTween.ScaleFrom(WinFlagObject, iTween.Hash("x", m_fScale, "y", m_fScale, "z", 1, "time", m_fTime, "easetype", iTween.EaseType.easeOutBounce));
        }
        else
        {
            if (Battle3DState.battleType != Battle3DState.EBattleType.eBattleReport)
            {
                FailObject.SetActive(true);
            }
            else
            {
                FailObject.SetActive(false);
            }
            WinObject.SetActive(false);
            WinText.SetActive(false);
            iTween.ScaleFrom(LoseTextObject, iTween.Hash("x", m_fScale, "y", m_fScale, "z", 1, "time", m_fTime, "easetype", iTween.EaseType.easeOutBounce));
        }
    }

    /// <summary>
    /// Picks which unlock-star outlines to show from instanceConf.diffCount, with separate cases
    /// for 1, 2 and any other value. It then hides all earned stars and leaves their pop-in to
    /// InitStars after m_fStarDelay.
    /// </summary>
    private void ShowInstanceStars()
    {
        StarRoot.SetActive(true);
        int lockStarCount = Battle3DState.instanceConf.diffCount;
        int showCount = 0;
        if (lockStarCount == 1)
        {
            UnlockStars[0].SetActive(true);
            UnlockStars[1].SetActive(false);
            UnlockStars[2].SetActive(false);
        }
        else if (lockStarCount == 2)
        {
            UnlockStars[0].SetActive(false);
            UnlockStars[1].SetActive(true);
            UnlockStars[2].SetActive(true);

            showCount = 1;
        }
        else
        {
            UnlockStars[0].SetActive(true);
            UnlockStars[1].SetActive(true);
            UnlockStars[2].SetActive(true);
        }

        Stars[0].SetActive(false);
        Stars[1].SetActive(false);
        Stars[2].SetActive(false);

        Invoke("InitStars", m_fStarDelay);
    }

    /// <summary>
    /// Pops in earned stars with staggered alpha and scale tweens. With diffCount 2 the loop starts
    /// at index 1, so 2 earned stars light indices 1 and 2 with delays 0.4s and 0.6s. With any
    /// other diffCount, 2 earned stars light indices 0 and 1 with delays 0.2s and 0.4s. The index
    /// never passes 2, whatever successedStars holds.
    /// </summary>
    private void InitStars()
    {
        int lockStarCount = Battle3DState.instanceConf.diffCount;
        int showCount = 0;
        if (lockStarCount == 2)
        {
            showCount = 1;
        }

        StarRoot.SetActive(true);
        for (int i = showCount; i < 3; i++)
        {
            if (i < BattleResultFrame.successedStars + showCount)
            {
                Stars[i].SetActive(true);
                // Scale starts at zero. The tweens then take each star from 7x to normal size and
                // alpha from 0 to 1 over 0.2s, each star 0.2s after the one before.
                Stars[i].transform.localScale = Vector3.zero;

                TweenAlpha pTweenAlpha = Stars[i].AddComponent<TweenAlpha>();
                pTweenAlpha.from = 0.0f;
                pTweenAlpha.to = 1.0f;
                pTweenAlpha.duration = 0.2f;
                pTweenAlpha.delay = 0.2f + i * 0.2f;

                TweenScale pTweenScale = Stars[i].AddComponent<TweenScale>();
                pTweenScale.from = Vector3.one * 7;
                pTweenScale.to = Vector3.one;
                pTweenScale.duration = 0.2f;
                pTweenScale.delay = 0.2f + i * 0.2f;
            }
        }
    }

    private void AddMyDeadWarriorItem(BattleResultInfo _user)
    {
        AddResultItem(_user, MyDeadWarriorsGrid, MyDeadItem);
    }

    private void AddEnemyDeadWarriorItem(BattleResultInfo _user)
    {
    }

    private void AddRewardItem(BattleResultInfo _user)
    {
        AddResultItem(_user, RewardItemGrid, RewardItem);
    }

    /// <summary>
    /// Clones the template item, activates the clone and lets its BattleResultItem fill it from the
    /// result info.
    /// </summary>
    private void AddResultItem(BattleResultInfo _user, GameObject rootObj, GameObject itemObj)
    {
        GameObject newItem = Instantiate(itemObj) as GameObject;
        newItem.SetActive(true);
        // Setting parent keeps world placement, so local position and scale are reset afterwards
        // to sit the clone at the grid origin at unit size.
        newItem.transform.parent = rootObj.transform;
        newItem.transform.localPosition = Vector3.zero;
        newItem.transform.localScale = Vector3.one;

        BattleResultItem resultItem = newItem.GetComponent<BattleResultItem>();
        resultItem.InitResultInfo(_user);

        // Flags the UIGrid to lay its children out again, so the new item takes its slot instead
        // of staying at the origin.
        rootObj.GetComponent<UIGrid>().repositionNow = true;
    }


    #region other
    private void ClearAll()
    {
        ClearGrid(MyDeadWarriorsGrid);
        ClearGrid(EnemyDeadWarriorsGrid);
        ClearGrid(RewardItemGrid);
    }

    /// <summary>
    /// Removes generated items from a grid but leaves the grid and the template objects in place.
    /// Does nothing when the grid's grandparent is inactive.
    /// </summary>
    private void ClearGrid(GameObject pGrid)
    {
        if (!pGrid.transform.parent.parent.gameObject.activeSelf)
            return;

        // GetComponentsInChildren also returns pGrid's own Transform, and by default only active
        // objects, hence the skip test below.
        Transform[] objs = pGrid.GetComponentsInChildren<Transform>();
        foreach (Transform obj in objs)
        {
            if (obj.gameObject == pGrid || obj.gameObject == MyDeadItem
                 || obj.gameObject == EnemyDeadItem|| obj.gameObject == RewardItem)
                continue;
            // Destroy takes effect only at the end of the frame, so the object is deactivated
            // first to disappear at once.
            obj.gameObject.SetActive(false);
            Destroy(obj.gameObject);
        }
        // With the items gone, the scroll view on the grid's parent, if present, is reset to its
        // start position.
        UIScrollView scrollView = pGrid.transform.parent.GetComponent<UIScrollView>();
        if (null != scrollView)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Resets all five hero slots to an empty state, then fills one slot per entry of
    /// BattleResultFrame.m_warrior, up to five. A warrior whose hero lookup returns null leaves its
    /// slot hidden.
    /// </summary>
    private void InitHeroPic()
    {
        HeroPic[0].SetActive(false);
        HeroPic[1].SetActive(false);
        HeroPic[2].SetActive(false);

        HeroPic[3].SetActive(false);
        HeroPic[4].SetActive(false);

        HeroLevelSprite[0].SetActive(false);
        HeroLevelSprite[1].SetActive(false);
        HeroLevelSprite[2].SetActive(false);

        HeroLevelSprite[3].SetActive(false);
        HeroLevelSprite[4].SetActive(false);

        HeroExpTitle[0].SetActive(true);
        HeroExpTitle[1].SetActive(true);
        HeroExpTitle[2].SetActive(true);

        HeroExpTitle[3].SetActive(true);
        HeroExpTitle[4].SetActive(true);

        HeroExpFullLabel[0].SetActive(false);
        HeroExpFullLabel[1].SetActive(false);
        HeroExpFullLabel[2].SetActive(false);

        HeroExpFullLabel[3].SetActive(false);
        HeroExpFullLabel[4].SetActive(false);

        HeroExpLabel[0].GetComponent<UILabel>().text = string.Empty;
        HeroExpLabel[1].GetComponent<UILabel>().text = string.Empty;
        HeroExpLabel[2].GetComponent<UILabel>().text = string.Empty;

        HeroExpLabel[3].GetComponent<UILabel>().text = string.Empty;
        HeroExpLabel[4].GetComponent<UILabel>().text = string.Empty;


        // The loop stops at five even if more warriors took part, matching the five slot entries.
        for (int i = 0; i < BattleResultFrame.m_warrior.Count && i < 5; ++i)
        {
            DataSysWarrior warriorData = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            PBViewHero hero = warriorData.GetHero(BattleResultFrame.m_warrior[i]);
            // conf is looked up only when the hero exists, and every use of it below sits inside
            // the null check on hero.
            PBWarriorConf conf = null != hero ? App.Instance.configMgr.GetWarriorConf(hero.gid,0) : null;
            if (null != hero)
            {
                HeroPic[i].SetActive(true);
                HeroPic[i].GetComponent<UISprite>().spriteName = conf.icon;              

                // A levelled-up hero gets a badge that rises from y -48 to y 58 over 1.5s. The
                // badge and its first child fade out between 0.5s and 1.0s.
                if (BattleResultFrame.heroLevelUp.Contains(hero.id))
                {
                    HeroLevelSprite[i].transform.localPosition = Vector3.down * 48;

                    TweenPosition pTweenPos = HeroLevelSprite[i].AddComponent<TweenPosition>();
                    pTweenPos.from = Vector3.down * 48;
                    pTweenPos.to = Vector3.up * 58;
                    pTweenPos.duration = 1.5f;

                    HeroLevelSprite[i].GetComponent<UILabel>().alpha = 1;
                    TweenAlpha pTweenAlpha = HeroLevelSprite[i].AddComponent<TweenAlpha>();
                    pTweenAlpha.delay = 0.5f;
                    pTweenAlpha.from = 1.0f;
                    pTweenAlpha.to = 0.0f;
                    pTweenAlpha.duration = 0.5f;

                    HeroLevelSprite[i].transform.GetChild(0).gameObject.GetComponent<UILabel>().alpha = 1;
                    pTweenAlpha = HeroLevelSprite[i].transform.GetChild(0).gameObject.AddComponent<TweenAlpha>();
                    pTweenAlpha.delay = 0.5f;
                    pTweenAlpha.from = 1.0f;
                    pTweenAlpha.to = 0.0f;
                    pTweenAlpha.duration = 0.5f;

                    HeroLevelSprite[i].SetActive(true);
                }

                // The display level is hero.level plus one, so level 4 shows as Lv.5.
                HeroLevelLabel[i].GetComponent<UILabel>().text = "Lv." + (hero.level + 1).ToString();

                // Exp for the current level is the difference between the level-table entries at
                // hero.level and hero.level - 1, scaled by the hero's expFactor. If the lower
                // entry is missing, the upper entry's xp is used whole. With entries 300 and 200
                // and expFactor 1.5 this gives 150, so hero.xp 90 gives lastexp 0.6.
                PBHeroLevelConf nextLevelConf = App.Instance.configMgr.GetHeroLevelConf(hero.level);
                PBHeroLevelConf currentLevelConf = App.Instance.configMgr.GetHeroLevelConf(hero.level - 1);
                float totalLevelExp;
                if (null == currentLevelConf)
                {
                    totalLevelExp = (float)nextLevelConf.xp * conf.hero.expFactor;
                }
                else
                {
                    totalLevelExp = (float)(nextLevelConf.xp - currentLevelConf.xp) * conf.hero.expFactor;
                }
                float lastexp = hero.xp / totalLevelExp;
                float expaddValue = 0;
                float expcurrentValue = 0;

                HeroQulitySprite[i].spriteName = UIUtils.GetSpriteNameByQuality(conf.hero.quality);
                HeroQulitySpriteBack[i].spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);

                UILabel expValue = HeroExpLabel[i].GetComponent<UILabel>();
                // A ratio of 1 or more shows the full label and no gain, leaving expaddValue at 0.
                // Otherwise the gain depends on battle type, and types not listed below also leave
                // it at 0.
                if (lastexp >= 1f)
                {
                    expValue.text = string.Empty;
                    HeroExpFullLabel[i].SetActive(true);
                    HeroExpTitle[i].SetActive(false);
                }
                else if (Battle3DState.battleType == Battle3DState.EBattleType.eInstance)
                {
                    expaddValue = Battle3DState.instanceConf.heroExp;
                    expValue.text = expaddValue.ToString();
                }
                else if (Battle3DState.battleType == Battle3DState.EBattleType.eRaidInstance)
                {
                    expaddValue = Battle3DState.raidInstanceConf.heroExp;
                    expValue.text = expaddValue.ToString();
                }
                else if (Battle3DState.battleType == Battle3DState.EBattleType.eExpand)
                {
                    // Expand battles try the config for the next city level first and fall back to
                    // the current city level when that lookup returns null.
                    DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                    PBEnlargeInstanceConf conf1 = App.Instance.configMgr.GetEnlargeInstanceConf(userData.user.cityLevel+1, userData.user.enlargeProgress);
                    if (conf1 != null)
                    {
                        expaddValue = conf1.heroExp;
                    }
                    else
                    {
                        conf1 = App.Instance.configMgr.GetEnlargeInstanceConf(userData.user.cityLevel, userData.user.enlargeProgress);
                        expaddValue = conf1.heroExp;
                    }

                    expValue.text = expaddValue.ToString();
                }
                else if (Battle3DState.battleType == Battle3DState.EBattleType.eArena)
                {
                    expaddValue = App.Instance.configMgr._gameConfig.globalConf.arenaPVPHeroXp;
                    expValue.text = expaddValue.ToString();
                }
                else if (Battle3DState.battleType == Battle3DState.EBattleType.eLoot)
                {
                    expaddValue = App.Instance.configMgr._gameConfig.globalConf.arenaPVPHeroXp;
                    expValue.text = expaddValue.ToString();
                }

                // Pre-battle exp is current exp minus the gain, clamped at 0. Continuing the
                // example, a gain of 30 makes it 60, so the bar animates from 0.4 to 0.6.
                expcurrentValue = hero.xp - expaddValue;
                if (expcurrentValue < 0)
                {
                    expcurrentValue = 0;
                }
                HeroExpBar[i].GetComponent<ProgressBarView>().SetProgressWithAnimation(expcurrentValue / totalLevelExp, lastexp, 0);

                // The exp sound is scheduled once per hero that shows a gain, 1.1s after this
                // call.
                if (expaddValue > 0)
                {
                    Invoke("PlayExpSound", 1.1f);
                }
            }
        }
    }

    private void PlayExpSound()
    {
        App.Instance.SoundMgr.Play("exp");
    }

    /// <summary>
    /// Rebuilds the opponent's heroes, equipment and artifacts from the cached playback right army.
    /// It hands them to the shared HeroToBattleFrame as a trial view. For battle types other than
    /// arena and loot it returns before touching that frame.
    /// </summary>
    public void ViewOtherHero()
    {
        List<PBViewHero> pHeroList = new List<PBViewHero>();
        List<PBViewEquip> pEquipList = new List<PBViewEquip>();
        List<PBViewHeroArtifact> pArtifactList = new List<PBViewHeroArtifact>();
        if (Battle3DState.battleType == Battle3DState.EBattleType.eArena)
        {
            DataSysBattleList.GetViewHeroListByArmyData(DataSysPlayBackData.CACHE_ArenaInstancePlayBackData.rightArmyData, DataSysPlayBackData.CACHE_ArenaInstancePlayBackData.versionId, DataSysPlayBackData.HeroStar, out pHeroList, out pEquipList, out pArtifactList);
        }
        else if (Battle3DState.battleType == Battle3DState.EBattleType.eLoot)
        {
            // Loot passes DataSysPlayBackData.artifactList where the arena branch passes HeroStar.
            DataSysBattleList.GetViewHeroListByArmyData(DataSysPlayBackData.CACHE_LootInstancePlayBackData.rightArmyData, DataSysPlayBackData.CACHE_LootInstancePlayBackData.versionId, DataSysPlayBackData.artifactList, out pHeroList, out pEquipList, out pArtifactList);
        }
        else
        {
            return;
        }

        // Each list is cleared before refilling so entries from an earlier view do not carry over.
        HeroToBattleFrame.strThis.allHeros.Clear();
        HeroToBattleFrame.strThis.allHeros.AddRange(pHeroList);

        HeroToBattleFrame.strThis.allEquips.Clear();
        HeroToBattleFrame.strThis.allEquips.AddRange(pEquipList);

        HeroToBattleFrame.strThis.allArtifacts.Clear();
        HeroToBattleFrame.strThis.allArtifacts.AddRange(pArtifactList);

        if (Battle3DState.battleType == Battle3DState.EBattleType.eArena)
        {
            // maxHero comes from the same per-type opponent source that RefreshPvpUserInfo reads.
            HeroToBattleFrame.strThis.maxHero = DataSysBattleList.opponentBattleData.userSimple.level;
        }
        else if (Battle3DState.battleType == Battle3DState.EBattleType.eLoot)
        {
            HeroToBattleFrame.strThis.maxHero = DataSysPlayBackData.opponentInfo.userSimple.level;
        }
        else
        {
            HeroToBattleFrame.strThis.maxHero = 60;
        }

        HeroToBattleFrame.strThis.isTrial = true;

        App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroToBattle);
    }


    /// <summary>
    /// The static BuildingState field is assigned before the close message is sent, so it already
    /// holds the new value when any handler of that message runs.
    /// </summary>
    public void OpenEquip()
    {
        BuildingState.s_fristID = 216;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    /// <summary>
    /// Gated by grabOpenLevel: below it, a toast with that level formatted into the text appears
    /// and nothing else changes. Otherwise the artifact frame is flagged for entry from the battle
    /// report, then the close message is sent.
    /// </summary>
    public void OpenArtifact()
    {
        DataSysUser dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

        if (dataSys.user.level < App.Instance.configMgr._gameConfig.globalConf.grabOpenLevel)
        {
            UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_424"), App.Instance.configMgr._gameConfig.globalConf.grabOpenLevel));
            return;
        }

        ArtifactFrame pFrame = (ArtifactFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Artifact);
        pFrame.FromBattleReport = true;
        pFrame.RichMode = false;
        BuildingState.s_fristID = 45;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    /// <summary>
    /// With at least one warrior from the battle, the first one is preselected in
    /// HeroInformationFrame with s_fristID 201. With no warriors, HeroToBattleFrame's selection is
    /// reset and s_fristID becomes 212. The close message goes out in both cases.
    /// </summary>
    public void OpenHeroEvolve()
    {
        if (BattleResultFrame.m_warrior.Count > 0)
        {
            BuildingState.s_fristID = 201;
            BuildingState.s_secondID = 0;
            DataSysWarrior pWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            PBViewHero pHero = pWarrior.GetHero(BattleResultFrame.m_warrior[0]);
            HeroInformationFrame.curSelectHeroId = BattleResultFrame.m_warrior[0];
            HeroInformationFrame.curSelectHero = pHero;
            HeroInformationFrame.curSelectSkillIndex = 1;
        }
        else
        {
            HeroToBattleFrame.strThis.isTrial = false;
            HeroToBattleFrame.curHero = null;
            HeroToBattleFrame.strThis.posWillSelected = -1;
            BuildingState.s_fristID = 212;// 进入阵型编辑页面
            BuildingState.s_secondID = 0;
        }

        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    /// <summary>
    /// Same as OpenHeroEvolve, except s_secondID is 1 when a warrior is preselected.
    /// </summary>
    public void OpenHeroSkill()
    {
        if (BattleResultFrame.m_warrior.Count > 0)
        {
            BuildingState.s_fristID = 201;
            BuildingState.s_secondID = 1;
            DataSysWarrior pWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            PBViewHero pHero = pWarrior.GetHero(BattleResultFrame.m_warrior[0]);
            HeroInformationFrame.curSelectHeroId = BattleResultFrame.m_warrior[0];
            HeroInformationFrame.curSelectHero = pHero;
            HeroInformationFrame.curSelectSkillIndex = 1;
        }
        else
        {
            HeroToBattleFrame.strThis.isTrial = false;
            HeroToBattleFrame.curHero = null;
            HeroToBattleFrame.strThis.posWillSelected = -1;
            BuildingState.s_fristID = 212;// 进入阵型编辑页面
            BuildingState.s_secondID = 0;
        }
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    /// <summary>
    /// When user.power is 1 or less, opens a dialog with BuyStamina and UserItem as callbacks and
    /// stops. Otherwise only loot battles act: the current Battle3DState prepares a restart and the
    /// result frame closes. Other types do nothing.
    /// </summary>
    public void FightAgain()
    {
        DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

        PBItemConf itemconf = App.Instance.configMgr.GetItemConf(50000004);

        if (userData.user.power <= 1)
        {
            PBStoreConf conf = App.Instance.configMgr.GetStoreItemConf(50000004, 0);
            string Content = App.Instance.TextMgr.GetMutiText("text_516");
            // Only the literal {0} placeholder in the text is replaced, with the item's power
            // value.
            Content = Content.Replace("{0}", itemconf.power.ToString());

            DataSysItem pDataSysItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
            DataSysUser pDataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            DataSysShop dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
            int needMojo = dataSys.CalSingleShopItemMojo(50000004);
            string muiBtn1 = App.Instance.TextMgr.GetMutiText("text_452");
            string muiBtn2 = App.Instance.TextMgr.GetMutiText("text_453");

            UICommon.ShowCommonDlg(Content, false, "icon_mojo"
                , itemconf.icon, needMojo.ToString(), pDataSysItem.GetItemCount(50000004).ToString(), muiBtn1, muiBtn2, string.Empty, null, BuyStamina, UserItem);
            return;
        }

        if (Battle3DState.battleType == Battle3DState.EBattleType.eLoot)
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).PrepareRestartBattle();
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BattleResult);
        }
    }

    /// <summary>
    /// Checks the mojo balance, then the remaining purchases from ShopFrame.GetMaxBuyNumber, and
    /// only then requests one unit of item 50000004. A balance equal to the cost counts as
    /// insufficient, so 20 mojo against a cost of 20 goes to DealInsufficientMojo.
    /// </summary>
    public void BuyStamina()
    {
        DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        PBStoreConf staminaConf = App.Instance.configMgr.GetStoreItemConf(50000004, 0);

        DataSysShop dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
        int needMojo = dataSys.CalSingleShopItemMojo(50000004);
        if (userData.user.mojo <= needMojo)
        {
            ShopFrame.Instance.DealInsufficientMojo(null);
            return;
        }

        if (ShopFrame.Instance.GetMaxBuyNumber(50000004) <= 0)
        {
            UICommon.ShowToast("can not buy more today!!!");
            return;
        }

        HttpItemSender.SendBuyItemRequset(50000004, 0, 1);
    }

    /// <summary>
    /// Uses one unit of owned item 50000004 by its instance id. A missing item or a zero count
    /// shows a toast instead.
    /// </summary>
    public void UserItem()
    {
        DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        PBViewItem staminaItem = userData.GetItem(50000004);
        if (null == staminaItem || staminaItem.count <= 0)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_655"));
            return;
        }

        HttpItemSender.SendPBItemUseMessage(staminaItem.id, 1);
        // The Equip frame is deactivated right after the request is sent, without waiting for a
        // reply.
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Equip);
    }
    #endregion
}
