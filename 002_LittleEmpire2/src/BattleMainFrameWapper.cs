/*
 * Drives the battle screen's HUD: it shows or hides buttons and panels for each phase and battle
 * type, reading the static fields on Battle3DState; it pages through carried heroes and warriors;
 * and each frame it copies hero skill charge, hero HP and wall HP into progress bars. AddHero,
 * InitLeftWall and InitRightWall fill the shared state (m_heros, m_tapToLaunchSkill and the two
 * wall references). Update and AutoSpellSkill read that state, and ClearTempData empties it at the
 * end of PrepareBattle, FinishBattle and DemoFinishBattle. The expected order is PrepareBattle,
 * then heroes and walls are registered, then StartBattle, whose UpdateVisableHeros shows the
 * registered heroes, and finally FinishBattle.
 */
using LittleEmpire2;
using System.Collections.Generic;
using UnityEngine;

using System;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using VALRORIO;
using VALRORIO.Data;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class BattleMainFrameWapper : MonoBehaviour
{

    private enum EBattleState
    {
        ePreparePve,
        ePrepareBattle,
        eBattle,
    }

    /// <summary>
    /// Panel moved by two toggles: ShowOrHideDashboard tweens it between the origin and a point
    /// 1000 units up, and ShowHideControlBoard snaps it between the origin and an offset of 160 on
    /// x.
    /// </summary>
    public GameObject SmallControlBoard;
    // 左右隐藏控制板.
    public GameObject ShowOrHideSprite;

    //布阵板
    public GameObject FromationBoard;


    // 士兵面板.
    public GameObject SoldierPanel;

    // 确认战斗按钮.
    public GameObject ConfirmButton;

    public GameObject QuitButton;

    public GameObject SkipBattleButton;

    public GameObject SpeedUpButton;

    public GameObject PlayPlaybackButton;

    // 对方队伍头像信息.
    public GameObject EnemyHeadInfoObject;

    // 本方队伍头像信息.
    public GameObject UserHeadInfoObject;

    /// <summary>
    /// ChangeSpeedUpText writes the same text here and into this object's first child label, so
    /// that child must exist and carry a UILabel.
    /// </summary>
    public UILabel SpeedUpLabel;

    public UILabel LeftUserLevel;
    public UILabel RightUserLevel;
    public UISprite LeftUserIcon;
    public UISprite RightUserIcon;
    public UILabel LeftUserName;
    public UILabel RightUserName;

    public ProgressBarView LeftWall;
    public UILabel leftWallNum;

    public ProgressBarView RightWall;
    public UILabel rightWallNum;
    /// <summary>
    /// Hero slot arrays are indexed by position in m_heros; AddHero caps heroes at 5, and
    /// StartBattle hides indices 0 to 4, so each array needs at least five entries.
    /// </summary>
    public UISprite[] HerosIcon;
    public UISprite[] HeroQualityIcon;
    public ProgressBarView[] HerosHP;
    public TweenAlpha[] HeroSkillReadyIcon;

    public ProgressBarView[] SkillButtons;
    /// <summary>
    /// Slot objects for the carried list; RefreshPage fills up to m_countInPage of them per page,
    /// so at least that many are needed, and each must carry a WarriorItem.
    /// </summary>
    public GameObject[] WarriorObjects;
    public GameObject[] LockSkill;

    public GameObject MainPlane;
    public GameObject Challenge;
	public Camera myCamera;
    public GameObject viewOther;

    public GameObject PlayBackQuit;

    private Warrior m_leftWall = null;
    private Warrior m_rightWall = null;

    private int m_currentPage;
    /// <summary>
    /// Zero-based index of the final page; RefreshPage wraps to 0 past it and wraps to it below 0.
    /// </summary>
    private int m_lastPage;
    /// <summary>
    /// Number of items on a final partial page (count modulo the page size); it is 0 when the count
    /// divides evenly.
    /// </summary>
    private int m_pageCnt;
    private List<Warrior> m_heros = new List<Warrior>();
    private int m_countInPage = 8;
    private List<long> m_carriedHeroIDs = new List<long>();
    private List<int> m_carriedWarroirIDs = new List<int>();
    /// <summary>
    /// Kept in step with m_heros: entry i is the index, in hero i's Spells, of the spell that
    /// Update shows and AutoSpellSkill casts.
    /// </summary>
    private List<int> m_tapToLaunchSkill = new List<int>();

    void Start()
    {
    }

    public void SetLeftIconAndName(string texName, string name, int level)
    {
        LeftUserIcon.spriteName = texName;
        LeftUserName.text = name;
        // A level of -1 is shown as "?"; callers pass -1 for opponents with no user level, such as
        // monsters or an empty opponent.
        LeftUserLevel.text = level == -1? "?" : level.ToString();
    }

    public void SetRightIconAndName(string texName, string name, int level)
    {
        RightUserIcon.spriteName = texName;
        RightUserName.text = name;
        RightUserLevel.text = level == -1? "?" : level.ToString();
    }

    public void ShowOrHideDashboard()
    {
        // Unity's Vector3 equality tolerates tiny float error, so a board that a tween left at the
        // origin still counts as shown; any other position sends it back to the origin.
        if(Vector3.zero == SmallControlBoard.transform.localPosition)
        {
            // The move is local and takes 0.1 s; iTween finds CompleteMove by name on this
            // GameObject when the tween ends.
            iTween.MoveTo(SmallControlBoard,
                          iTween.Hash("position",new Vector3(00,1000,00),
                                      "time", 0.1f, 
                                      "islocal",true, 
                                      "easetype", iTween.EaseType.linear, 
                                      "oncomplete", "CompleteMove", "oncompletetarget", this.gameObject));
        }else{
            iTween.MoveTo(SmallControlBoard,
                          iTween.Hash("position", Vector3.zero, 
                                      "time",0.1f, 
                                      "islocal",true, 
                                      "easetype", iTween.EaseType.linear,
                                      "oncomplete", "CompleteMove", "oncompletetarget", this.gameObject));
        }
        // The toggle's collider stays off while the board moves, so a second tap cannot start a
        // conflicting tween; CompleteMove turns it back on.
        ShowOrHideSprite.transform.parent.GetComponent<BoxCollider>().enabled = false;
    }

    private void CompleteMove()
    {
        ShowOrHideSprite.transform.parent.GetComponent<BoxCollider>().enabled = true;
        // Flips the arrow 180 degrees after each move, so it matches the board's new side.
        ShowOrHideSprite.transform.Rotate(Vector3.forward,180f,Space.Self);
    }

    // 修改加速按钮上的文字.
    public void ChangeSpeedUpText(int speedScale)
    {
        String txt = string.Empty;
        if(speedScale == 1)
        {
            txt = App.Instance.TextMgr.GetMutiText("text_70"); 
            SpeedUpLabel.text = txt;
            SpeedUpLabel.gameObject.transform.GetChild(0).GetComponent<UILabel>().text = txt;   
        }else
        {
            // Any scale other than 1 is shown halved with integer division: a scale of 4 gives
            // "x2", and a scale of 3 gives "x1".
            txt = App.Instance.TextMgr.GetMutiText("text_70") + "x" + (speedScale/2).ToString();
            SpeedUpLabel.text = txt;
            SpeedUpLabel.gameObject.transform.GetChild(0).GetComponent<UILabel>().text = txt;   
        }
    }

    /// <summary>
    /// Picks the spell that a tap will fire: the first spell whose ExtTriggerType is 0 as an int.
    /// If no spell matches, it falls back to index 0.
    /// </summary>
    private int GetTapToLaunchSkill(Warrior warrior)
    {
        List<VALRORIO.Spell> spellList = new List<VALRORIO.Spell>();
        spellList.AddRange(warrior.Spells); 

        for(int i = 0; i < spellList.Count; i++)
        {
            if(0 == (int)spellList[i].ExtTriggerType)
                return i;
        }

        return 0;
    }

    /// <summary>
    /// Builds the two carried lists (carried-state heroes first, then characters that pass
    /// IsWarrior), sets the paging bounds, shows page 0 and may schedule a camera move.
    /// </summary>
    private void InitCarriedWarriors()
    {
        int count = 0;

        m_carriedHeroIDs.Clear();        
        m_carriedWarroirIDs.Clear();
        
        DataSysWarrior warriorDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        
        
        Dictionary<long, com.zenmera.highlordserver.proto.view.PBViewHero> heroDic = warriorDataSys.GetHeroPosSortedDic();
        
        foreach (com.zenmera.highlordserver.proto.view.PBViewHero pbHero in heroDic.Values)
        {
            if ( pbHero.heroState == (int)com.zenmera.highlordserver.proto.@base.PBHeroState.eHeroCarried)
            {
                m_carriedHeroIDs.Add(pbHero.id);
                ++count;
            }
        }
        
        List<int> carriedWarroirList = DataSysCharacter.GetAllCanBeUsedCharacters();
        foreach (int charID in carriedWarroirList)
        {
            if (DataSysUser.IsWarrior(charID))
            {
                m_carriedWarroirIDs.Add(charID);
                ++count;
            }
        }

        // Page bounds for 8 per page: 16 items give 16/8 = 2 with remainder 0, so the last page
        // drops to 1 (pages 0 and 1); 17 items keep last page 2 holding 1 item; 0 items leave last
        // page 0.
        m_lastPage = count / m_countInPage;
        m_pageCnt = count % m_countInPage;
        if (m_pageCnt == 0 && m_lastPage > 0)
        {
            m_lastPage--;
        }  
        
        RefreshPage(0); 
        // Battle reports get no camera move. For instances the move is skipped under the same
        // rank/type test that makes PrepareBattle open the main panel; every other type moves the
        // camera one second later.
        if (Battle3DState.battleType != Battle3DState.EBattleType.eBattleReport)
        {
            if (Battle3DState.battleType == Battle3DState.EBattleType.eInstance)
            {
                DataSysAdventure adventureDataSys = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
                int levelRank = adventureDataSys.GetLevelRank(Battle3DState.instanceConf.levelId);
                if (Battle3DState.rank < levelRank || Battle3DState.instanceConf.type == 0)
                {
                    return;
                }
                // Invoke calls ViewMyArmy by name after a delay of 1 second.
                Invoke("ViewMyArmy", 1);
            }
            else
            {
                Invoke("ViewMyArmy", 1);
            }
        }
    }

    /// <summary>
    /// Assumes the current game state is a Battle3DState; the cast gives null for any other state.
    /// </summary>
    void ViewMyArmy()
    {
        (App.Instance.GameStateMgr.CurrentState as Battle3DState).CameraMoveTo(Battle3DState.EBattleCameraMoveType.eViewMyArmy, true);
    }

    /// <summary>
    /// Out-of-range pages wrap around, which gives WarriorPageUp and WarriorPageDown their circular
    /// paging. Heroes fill the slots before warriors, and unused slots are hidden.
    /// </summary>
    private void RefreshPage(int page)
    {
        if (page > m_lastPage)
        {
            page = 0;
        }
        else if (page < 0)
        {
            page = m_lastPage;
        }

        m_currentPage = page;
        
        int begin = m_currentPage * m_countInPage;
        int cur = 0;
        // Skips the hero pass when this page starts past the heroes. Example: 3 heroes and 10
        // warriors on page 1 give begin 8, so there are no heroes; warriors 5 to 9 go into slots 0
        // to 4, and slots 5 to 7 are hidden.
        if (m_currentPage * m_countInPage < m_carriedHeroIDs.Count)
        {
            for (int i = begin; i < m_carriedHeroIDs.Count && cur < m_countInPage; ++cur, ++i)
            {
                WarriorObjects[cur].SetActive(true);
                WarriorObjects[cur].GetComponent<WarriorItem>().InitHeroID(m_carriedHeroIDs[i]);
            }
        }
        
        int index = begin + cur;
        // Continues in the same slot counter, so on page 0 of that example heroes 0 to 2 take
        // slots 0 to 2 and warriors 0 to 4 take slots 3 to 7; subtracting the hero count turns the
        // combined index into a warrior index.
        for(int i = index; i < m_carriedHeroIDs.Count + m_carriedWarroirIDs.Count && cur < m_countInPage; ++cur, ++i)
        {
            WarriorObjects[cur].SetActive(true);
            WarriorObjects[cur].GetComponent<WarriorItem>().InitWarriorID(m_carriedWarroirIDs[i - m_carriedHeroIDs.Count]);
        }
      
        for (int i = cur; i < m_countInPage; ++i)
        {
            WarriorObjects[i].SetActive(false);
        }
       // Reused slots may still be blinking from an earlier item, so every slot's alpha tween is
       // reset after a page change.
       StopAllAlphaTween();
    }

    /// <summary>
    /// Runs every frame for each registered hero: a dead hero gets an empty skill bar, no ready
    /// blink and a grey icon. A live hero's bar shows ExtDelta of its tap spell, and the ready
    /// blink is on when that value reaches 1 and the caster has energy.
    /// </summary>
    private void Update()
    {
        for (int i = 0; i < m_heros.Count; ++i)
        {
            if (m_heros[i].IsDead)
            {
                SkillButtons[i].SetProgress(0, 0); 
                HeroSkillReadyIcon[i].value = 0;
                HeroSkillReadyIcon[i].enabled = false;
                HerosIcon[i].color = new Color(0.5f, 0.5f, 0.5f);

            }
            else
            {
                VALRORIO.Spell autoSpellSkill = m_heros[i].Spells[m_tapToLaunchSkill[i]];
                
                SkillButtons[i].SetProgress(autoSpellSkill.ExtDelta,0);
             		
                if(autoSpellSkill.ExtDelta >= 1 && autoSpellSkill.mCaster.Energy > 0)
                {
                    // The blink is only switched when its state changes, so it is not reset to
                    // zero every frame while it stays ready.
                    if(!HeroSkillReadyIcon[i].enabled)
                    {
                        HeroSkillReadyIcon[i].value = 0;
                        HeroSkillReadyIcon[i].enabled = true;
                    }
                }
                else
                {
                    if(HeroSkillReadyIcon[i].enabled)
                    {
                        HeroSkillReadyIcon[i].value = 0;
                        HeroSkillReadyIcon[i].enabled = false;
                    }
               }
            }
            
            HerosHP[i].SetProgress(m_heros[i].HpRate,0);
        }

        if (m_leftWall != null)
        {
            LeftWall.SetProgress(m_leftWall.HpRate,0);
            // Current HP is truncated to an int and kept at 0 or more, so the label reads like
            // "0/5000" and never shows a negative number.
            int count = (int)m_leftWall.CurrHp;

            if(count < 0)
                count = 0;

            leftWallNum.text = count.ToString() + "/" + m_leftWall.wholeHp_.ToString();
        }

        if (m_rightWall != null)
        {
            RightWall.SetProgress(m_rightWall.HpRate,0);
            int count = (int)m_rightWall.CurrHp;

            if(count < 0)
                count = 0;

            rightWallNum.text = count.ToString() + "/" + m_rightWall.wholeHp_.ToString();
        }
    }

    private void PreparePEV()
    {
        ConfirmButton.SetActive(false);
        QuitButton.SetActive(false);
        PlayPlaybackButton.SetActive(false);
        SkipBattleButton.SetActive(false);
        SpeedUpButton.SetActive(false);
        foreach (var sprite in HerosIcon)
        {
            sprite.gameObject.SetActive(false);
        }
        SmallControlBoard.SetActive(false);
    }

    /// <summary>
    /// Zeroes the losing side's wall (the left wall when leftWin is false, the right wall
    /// otherwise), hides the battle controls, then clears the hero and wall references so Update
    /// stops refreshing them.
    /// </summary>
    public void FinishBattle(bool leftWin)
    {
        if(!leftWin)
        {
            if (m_leftWall != null)
            {
                LeftWall.SetProgress(0,0);
                leftWallNum.text = 0 + "/" + m_leftWall.wholeHp_.ToString();
            }
        }
        else
        {
            if (m_rightWall != null)
            {
                RightWall.SetProgress(0,0);
                rightWallNum.text = 0 + "/" + m_rightWall.wholeHp_.ToString();
            }
        }
        ConfirmButton.SetActive(false);
        QuitButton.SetActive(false);
        PlayPlaybackButton.SetActive(false);
        SkipBattleButton.SetActive(false);
        SpeedUpButton.SetActive(false);
        foreach (var sprite in HerosIcon)
        {
            sprite.gameObject.SetActive(false);
        }
        SoldierPanel.SetActive(false);
        SmallControlBoard.SetActive(false);
        ClearTempData();
    }

    /// <summary>
    /// Like FinishBattle but keeps the Quit button visible, leaves the walls alone and does not
    /// touch the playback button.
    /// </summary>
    private void DemoFinishBattle()
    {
        ConfirmButton.SetActive(false);
        QuitButton.SetActive(true);
        SkipBattleButton.SetActive(false);
        SpeedUpButton.SetActive(false);
        foreach (var sprite in HerosIcon)
        {
            sprite.gameObject.SetActive(false);
        }
        SmallControlBoard.SetActive(false);
        SoldierPanel.SetActive(false);
        ClearTempData();
    }

    /// <summary>
    /// Called after a playback ends: offers replay and the playback quit button in place of the
    /// normal quit button.
    /// </summary>
    public void ShowPlayBackEndUI()
    {
        PlayBackQuit.SetActive(true);
        PlayPlaybackButton.SetActive(true);
        QuitButton.SetActive(false);
    }

    /// <summary>
    /// Fills in both name plates; every user level gets +1 before display. A battle report takes
    /// both sides from BattleMainFrame extras and overwrites the local user on the left. Any type
    /// not listed shows an empty right side with level "?".
    /// </summary>
    public void RefreshUserInfo()
    {
        DataSysUser userDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;  
        string userIconPath = UIUtils.GetUserIcon(userDataSys.user.userInfo.icon);
        SetLeftIconAndName(userIconPath, userDataSys.user.userInfo.name, userDataSys.user.level+1);
        if (Battle3DState.battleType == Battle3DState.EBattleType.eArena)
        {
            string enermyIconPath = UIUtils.GetUserIcon(DataSysBattleList.opponentBattleData.userSimple.icon);
            SetRightIconAndName(enermyIconPath, DataSysBattleList.opponentBattleData.userSimple.name, DataSysBattleList.opponentBattleData.userSimple.level + 1);
        }
        else if (Battle3DState.battleType == Battle3DState.EBattleType.eLoot)
        {
            string enermyIconPath = UIUtils.GetUserIcon(DataSysPlayBackData.opponentInfo.userSimple.icon);
            SetRightIconAndName(enermyIconPath, DataSysPlayBackData.opponentInfo.userSimple.name, DataSysPlayBackData.opponentInfo.userSimple.level + 1);
        }
        else if (Battle3DState.battleType == Battle3DState.EBattleType.eBattleReport)
        {
            string leftIconPath = UIUtils.GetUserIcon(BattleMainFrame.ExtraValue3);
            SetLeftIconAndName(leftIconPath, BattleMainFrame.ExtraText2, BattleMainFrame.ExtraValue4 + 1);
            string rightIconPath = UIUtils.GetUserIcon(BattleMainFrame.ExtraValue1);
            SetRightIconAndName(rightIconPath, BattleMainFrame.ExtraText1, BattleMainFrame.ExtraValue2 + 1);
        }
        else if (Battle3DState.battleType == Battle3DState.EBattleType.eExpand)
        {
            // An expansion battle's opponent comes from the enlarge config at city level + 1 and
            // the current enlarge progress, then from the warrior config of that entry's
            // uiMasterId.
            com.zenmera.highlordserver.proto.config.PBEnlargeInstanceConf enlargeInstanceData = App.Instance.configMgr.GetEnlargeInstanceConf(userDataSys.user.cityLevel + 1, userDataSys.user.enlargeProgress);
            com.zenmera.highlordserver.proto.config.PBWarriorConf enermy = App.Instance.configMgr.GetWarriorConf(enlargeInstanceData.uiMasterId, 0);
            SetRightIconAndName(enermy.icon, App.Instance.TextMgr.GetMutiText(enermy.nameId), -1);
        }
        else if(Battle3DState.battleType == Battle3DState.EBattleType.eInstance)
        {
            SetRightIconAndName(Battle3DState.instanceConf.monsterIcon, App.Instance.TextMgr.GetMutiText(Battle3DState.instanceConf.monsterName), -1);
        }
        else if(Battle3DState.battleType == Battle3DState.EBattleType.eRaidInstance)
        {
            SetRightIconAndName(Battle3DState.raidInstanceConf.monsterIcon, App.Instance.TextMgr.GetMutiText(Battle3DState.raidInstanceConf.monsterName), -1);
        }
        else
        {
            SetRightIconAndName(string.Empty, string.Empty, -1);
        }
    }

    /// <summary>
    /// Sets up the pre-battle screen for the current battle type. Battle reports only refresh the
    /// name plates and return early; every other type ends by clearing the hero and wall state.
    /// </summary>
    public void PrepareBattle()
    {
        RefreshUserInfo();

        if (Battle3DState.battleType == Battle3DState.EBattleType.eBattleReport)
        {
            return;
        }
        PlayBackQuit.SetActive(false);
        PlayPlaybackButton.SetActive(false);
        FromationBoard.SetActive(true);
        ConfirmButton.SetActive(true);
        QuitButton.SetActive(true);
        SkipBattleButton.SetActive(false);
        SpeedUpButton.SetActive(false);
        EnemyHeadInfoObject.SetActive(false);
        UserHeadInfoObject.SetActive(false);

        foreach (var sprite in HerosIcon)
        {
            sprite.gameObject.SetActive(false);
        }

        SoldierPanel.SetActive(true);

        DataSysUser userDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        // Only the wall labels are set here, to full/full; the bars are left alone until
        // InitLeftWall or InitRightWall gives Update a wall to track.
        SetLeftWallHp(userDataSys.user.wallHp);

        if (Battle3DState.battleType == Battle3DState.EBattleType.eEmbattle)
        {
            SmallControlBoard.SetActive(true);
        }
        else if (Battle3DState.battleType == Battle3DState.EBattleType.eArena)
        {
            SmallControlBoard.SetActive(true);
            viewOther.SetActive(false);
            Challenge.SetActive(false);
        }
        else if (Battle3DState.battleType == Battle3DState.EBattleType.eLoot)
        {
            SmallControlBoard.SetActive(true);
            viewOther.SetActive(false);
            Challenge.SetActive(false);
        }
        else if (Battle3DState.battleType == Battle3DState.EBattleType.eInstance || Battle3DState.battleType == Battle3DState.EBattleType.eExpand ||
            Battle3DState.battleType == Battle3DState.EBattleType.eRaidInstance)
        {
            // Instance, expansion and raid battles hide the main panel and show the challenge and
            // view-other objects; each then sets the enemy wall label from its own config.
            MainPlane.SetActive(false);
            Challenge.SetActive(true);
            viewOther.SetActive(true);
            if (Battle3DState.battleType == Battle3DState.EBattleType.eInstance)
            {
                com.zenmera.highlordserver.proto.config.PBInstanceConf mapinfo = App.Instance.configMgr.GetInstancePBConf(DataSysPlayBackData.instanceId);
                SetRightWallHp(mapinfo.wallHp);
                DataSysAdventure adventureDataSys = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
                int levelRank = adventureDataSys.GetLevelRank(Battle3DState.instanceConf.levelId);
                // Same test as in InitCarriedWarriors: when it holds, the main panel is opened,
                // and the delayed camera move is not scheduled there.
                if (Battle3DState.rank < levelRank || Battle3DState.instanceConf.type == 0)
                {
                    OpenMainPanel();
                }
            }
            else if(Battle3DState.battleType == Battle3DState.EBattleType.eRaidInstance)
            {
                SetRightWallHp(Battle3DState.raidInstanceConf.wallHp);
            }
            else if (Battle3DState.battleType == Battle3DState.EBattleType.eExpand)
            {
                com.zenmera.highlordserver.proto.config.PBEnlargeInstanceConf enlargeInstanceData = App.Instance.configMgr.GetEnlargeInstanceConf(userDataSys.user.cityLevel + 1, userDataSys.user.enlargeProgress);
                SetRightWallHp(enlargeInstanceData.wallHp);
            }
        }
        else if (Battle3DState.battleType == Battle3DState.EBattleType.eBattleReport)
        {
            Challenge.SetActive(false);
            viewOther.SetActive(false);
        }

        ClearTempData();
    }

    /// <summary>
    /// Order matters: OpenMainPanel runs first, so PrepareBattle's per-type settings win; for
    /// instance, expansion and raid battles PrepareBattle hides MainPlane again unless its own
    /// instance test reopens it.
    /// </summary>
    public void ResetBattle()
    {
        OpenMainPanel();
        PrepareBattle();
        ShowSoldierPanel(true);
        BattleMainFrame.InitCarryedWarroirDic(true);
    }

    private void OpenMainPanel()
    {
        MainPlane.SetActive(true);
        SmallControlBoard.SetActive(true);
        Challenge.SetActive(false);
    }

    private void EnableAllUI(bool visible)
    {

        myCamera.gameObject.SetActive(visible);
    }

    /// <summary>
    /// Switches to the fighting layout: the first five hero icons are hidden, and then
    /// UpdateVisableHeros shows one per registered hero.
    /// </summary>
    public void StartBattle()
    {
        ChangeSpeedUpText(1);
        FromationBoard.SetActive(false);

        for (int i = 0; i < 5; i++)
        {
            HerosIcon[i].gameObject.SetActive(false);
        }
        ConfirmButton.SetActive(false);
        QuitButton.SetActive(false);
        PlayBackQuit.SetActive(false);
        PlayPlaybackButton.SetActive(false);
        SpeedUpButton.SetActive(false);
        SmallControlBoard.SetActive(false);
        SoldierPanel.SetActive(false);
        UpdateVisableHeros();
        viewOther.SetActive(false);
        EnemyHeadInfoObject.SetActive(true);
        UserHeadInfoObject.SetActive(true);

        // The skip button is visible for battle reports, arena and loot; the check below also
        // shows it whenever the battle is already over, whatever the type.
        if (Battle3DState.battleType == Battle3DState.EBattleType.eInstance)
        {
            DataSysAdventure adventureDataSys = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
            int levelRank = adventureDataSys.GetLevelRank(Battle3DState.instanceConf.levelId);
            SkipBattleButton.SetActive(false);
        }
        else if(Battle3DState.battleType == Battle3DState.EBattleType.eBattleReport || Battle3DState.battleType == Battle3DState.EBattleType.eArena
            || Battle3DState.battleType == Battle3DState.EBattleType.eLoot)
        {
            SkipBattleButton.SetActive(true);
        }
        else
        {
            SkipBattleButton.SetActive(false);
        }

        if (Battle3DState.battleIsOver)
        {
            SkipBattleButton.SetActive(true);
        }
        // Activates the HUD camera's GameObject.
        EnableAllUI(true);
    }

    public void CloseChallenge()
    {
        Challenge.SetActive(false);
    }

    public void ShowSoldierPanel(bool show)
    {
		Logger.LogError ("ShowSoldierPanel");
		SoldierPanel.SetActive(show);
    }

    /// <summary>
    /// 显示/隐藏控制面板.
    /// </summary>
    private void ShowHideControlBoard()
    {
        // Instant toggle between the origin and an offset of 160 on x. Unlike ShowOrHideDashboard,
        // it uses no tween and does not touch the collider.
        if(SmallControlBoard.transform.localPosition == Vector3.zero)
        {
            SmallControlBoard.transform.localPosition = new Vector3(160.0f, 0.0f, 0.0f);
        }
        else
        {
            SmallControlBoard.transform.localPosition = Vector3.zero;
        }
    }


    private void OnDrop(GameObject go)
    {
    }

    private void ClearSoldierItem()
    {
        foreach (GameObject go in WarriorObjects)
        {
			// DontRequireReceiver lets slots without a ClearItem handler be skipped without an
			// error.
			go.SendMessage("ClearItem", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void RefreshWarroirNum()
    {
        foreach (GameObject go in WarriorObjects)
        {
            go.GetComponent<WarriorItem>().RefreshNum();
        }
    }

    /// <summary>
    /// 添加英雄
    /// </summary>
    /// <param name="hero"></param>
    public void AddHero(Warrior hero)
    {
        // At most five heroes are kept, matching the five hero slots; extra heroes are ignored.
        if (m_heros.Count >= 5)
        {
            return;
        }

        // Only one hero per config id is shown. A second hero with the same id is dropped.
        foreach (var existHero in m_heros)
        {
            if (hero.TypeConfigID == existHero.TypeConfigID)
            {
                return;
            }
        }
        m_heros.Add(hero);
        // Both lists get one entry here, so index i in m_heros and in m_tapToLaunchSkill refers to
        // the same hero; the new hero's slot is the last index.
        m_tapToLaunchSkill.Add(GetTapToLaunchSkill(hero));
		HerosIcon[m_heros.Count - 1].gameObject.SetActive(true);
		HerosIcon[m_heros.Count - 1].color = new Color(1.0f, 1.0f, 1.0f);
		// Assumes the hero's inf_ is a HeroInfo; the star value from it selects the config entry
		// that gives the icon and quality frame.
		com.zenmera.highlordserver.proto.config.PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(hero.TypeConfigID, ((HeroInfo)hero.inf_).star); 
        HerosIcon[m_heros.Count - 1].spriteName = conf.icon;
        HeroQualityIcon[m_heros.Count - 1].spriteName = UIUtils.GetSpriteNameByQuality(conf.hero.quality);
        // In battle reports, loot and arena battles, the slot's LockSkill object is shown; for all
        // other types it is hidden.
        if (Battle3DState.battleType == Battle3DState.EBattleType.eBattleReport 
			||Battle3DState.battleType == Battle3DState.EBattleType.eLoot
			||Battle3DState.battleType == Battle3DState.EBattleType.eArena)
        {
            LockSkill[m_heros.Count - 1].SetActive(true);
        }
        else
        {
            LockSkill[m_heros.Count -1].SetActive(false);
        }
    }

    /// <summary>
    /// Re-applies icon, quality frame and LockSkill state for each registered hero; StartBattle
    /// calls it after hiding all five icons.
    /// </summary>
    private void UpdateVisableHeros()
    {
        for(int i = 0; i < m_heros.Count; ++i)
        {
            HerosIcon[i].gameObject.SetActive(true);
            
            HerosIcon[m_heros.Count - 1].color = new Color(1.0f, 1.0f, 1.0f);
            com.zenmera.highlordserver.proto.config.PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(m_heros[i].TypeConfigID, ((HeroInfo)m_heros[i].inf_).star); 
            HerosIcon[i].spriteName = conf.icon;
            HeroQualityIcon[i].spriteName = UIUtils.GetSpriteNameByQuality(conf.hero.quality);
            if (Battle3DState.battleType == Battle3DState.EBattleType.eBattleReport
				||Battle3DState.battleType == Battle3DState.EBattleType.eLoot
			     ||Battle3DState.battleType == Battle3DState.EBattleType.eArena)
            {
                LockSkill[i].SetActive(true);
            }
            else
            {
                LockSkill[i].SetActive(false);
            }
        }
    }

    public void InitLeftWall(Warrior leftWall)
    {
        InitWall(leftWall, true);
    }

    public void InitRightWall(Warrior rightWall)
    {
        InitWall(rightWall, false);
    }

    private void SetLeftWallHp(int hp)
    {
        leftWallNum.text = hp.ToString() + "/" + hp.ToString();
    }

    private void SetRightWallHp(int hp)
    {
        rightWallNum.text = hp.ToString() + "/" + hp.ToString();
    }

    /// <summary>
    /// Storing the wall lets Update track its HP each frame; ClearTempData sets it back to null.
    /// </summary>
    private void InitWall(Warrior wall, bool isLeft)
    {
        if(isLeft)
        {
            m_leftWall = wall;
        }
        else
        {
            m_rightWall = wall;
        }
    }

    /// <summary>
    /// Both hero lists are cleared together, so the two stay the same length.
    /// </summary>
    private void ClearTempData()
    {
        m_heros.Clear();
        m_tapToLaunchSkill.Clear();
        m_leftWall = null;
        m_rightWall = null;
    }

    /// <summary>
    /// Casts the tapped hero's spell once charged (ExtDelta at least 1). It does nothing once the
    /// battle is over or while no heroes are registered, and it posts the spell's ExtIndex rather
    /// than its position in the list.
    /// </summary>
    public void AutoSpellSkill(int index)
    {

        if (Battle3DState.battleIsOver)
        {
            return;
        }
        if (m_heros.Count < 1)
        {
            return;
        }
        // Assumes the registered warrior is a Hero.
        Hero hero = (Hero)m_heros[index];
        if (hero.Spells[m_tapToLaunchSkill[index]].ExtDelta < 1)
        {
            return;
        }

        hero.PostTapSpell(hero.Spells[m_tapToLaunchSkill[index]].ExtIndex);
        Logger.Log("AutoSpellSkill : " + hero.Spells[m_tapToLaunchSkill[index]].ExtIndex);
    }

    public void StopAllAlphaTween()
    {
        foreach(GameObject go in WarriorObjects)
        {
            // Only the first TweenAlpha found under each slot is reset: it is made fully opaque
            // and stopped.
            TweenAlpha alpha  = go.GetComponentInChildren<TweenAlpha>();
            if( null != alpha)
            {
               alpha.value = 1;
               alpha.enabled = false;
            }
        }
    }

    /// <summary>
    /// Moving up from page 0 wraps to the last page, through RefreshPage.
    /// </summary>
    public void WarriorPageUp()
    {
        RefreshPage(m_currentPage - 1);
    }

    /// <summary>
    /// Moving down from the last page wraps to page 0.
    /// </summary>
    public void WarriorPageDown()
    {
        RefreshPage(m_currentPage + 1);
    }
}
