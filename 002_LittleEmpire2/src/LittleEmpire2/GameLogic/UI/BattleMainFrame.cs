/*
 * Tracks which heroes and soldiers the player can still place on the battle map, and turns
 * battle-screen button messages into calls on the current Battle3DState. InitCarryedWarroirDic
 * fills two static tables from the user and warrior data systems. UseOneWarrior and BackOneWarrior
 * move single units out of and back into those tables, and each change asks the frame's
 * BattleMainFrameWapper to redraw the counts. The static methods reach that wrapper through
 * BattleMainFrameSelf, which only the constructor sets, so a frame must exist before they run. The
 * confirm handler saves the formation, then starts a local fight or sends a server request,
 * depending on Battle3DState.battleType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The handlers assume the current game state is a Battle3DState. If it is not, the `as` cast
    /// gives null and the call that follows throws NullReferenceException.
    /// </summary>
    class BattleMainFrame : GUIFrame
    {
        /// <summary>
        /// Soldier counts keyed by soldier type, filled from the user's army with only the types
        /// whose count is above zero. UseOneWarrior and BackOneWarrior change a count by one.
        /// </summary>
        public static Dictionary<int, int> CarriedWarrior = new Dictionary<int, int>();
        /// <summary>
        /// Hero availability keyed by hero id. A value of 1 means the hero can still be placed, and
        /// 0 means UseOneWarrior has taken it. Only heroes whose heroState equals HeroStatus.Locked
        /// get an entry.
        /// </summary>
        public static Dictionary<long, int> CarriedHero = new Dictionary<long, int>();
        public static string ExtraText1 { get; set; }
        public static int ExtraValue1 { get; set; }
        public static int ExtraValue2 { get; set; }
        public static string ExtraText2 { get; set; }
        public static int ExtraValue3 { get; set; }
        public static int ExtraValue4 { get; set; }

        /// <summary>
        /// Each constructor call overwrites this, so it refers to the most recently built frame.
        /// The static methods below dereference it without a null check.
        /// </summary>
        public static BattleMainFrame BattleMainFrameSelf = null;

        public BattleMainFrame(int winid)
            : base(winid)
        {
            BattleMainFrameSelf = this;
            isLevelFrame = true;
            isBlockedFrame = false;
            isMyCreateBlockFrame = false;
        }

        /// <summary>
        /// Counts the hero entries set to 0 and compares that count with battleCount from the
        /// config for the user's level. For example, with battleCount 3, two entries at 0 give
        /// false, and a third UseOneWarrior on a hero makes it true.
        /// </summary>
        public static bool EnoughHerosInBattle()
        {
            DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            int warriorMaxInBattle = App.Instance.configMgr.GetUserLevelConf(userData.user.level).battleCount;

            int heroNotInBattled = 0;
            foreach (var x in CarriedHero.Values)
            {
                if (x == 0)
                {
                    ++heroNotInBattled;
                }
            }
            return (heroNotInBattled >= warriorMaxInBattle);
        }

        /// <summary>
        /// Gives the same count as EnoughHerosInBattle without the limit: the number of CarriedHero
        /// entries whose value is 0.
        /// </summary>
        public static int CurrentHeroInBattleCount()
        {
            int heroNotInBattled = 0;
            foreach (var x in CarriedHero.Values)
            {
                if (x == 0)
                {
                    ++heroNotInBattled;
                }
            }
            return heroNotInBattled;
        }

        /// <summary>
        /// Hero data is looked up in CarriedHero by soldierId, and soldiers are looked up in
        /// CarriedWarrior by heroId. An absent key, or a value of 0 or less, gives false.
        /// </summary>
        public static bool HaveThisWarrior(SelectCharacterIDs warriorId)
        {
            if (warriorId.IsHeroData())
            {
                return CarriedHero.ContainsKey(warriorId.soldierId) && CarriedHero[warriorId.soldierId] > 0;
            }
            else
            {
                if (CarriedWarrior.ContainsKey(warriorId.heroId) && CarriedWarrior[warriorId.heroId] > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Takes one unit out of its table: a hero's entry drops to 0, and a soldier count drops by
        /// one. Absent keys are left alone. The soldier count has no floor here, so 0 would become
        /// -1; HaveThisWarrior is the check that reports whether one is left.
        /// </summary>
        public static void UseOneWarrior(SelectCharacterIDs warriorId)
        {
            if (warriorId.IsHeroData())
            {
                if (CarriedHero.ContainsKey(warriorId.soldierId))
                {
                    CarriedHero[warriorId.soldierId] = 0;
                }
            }
            else
            {
                if (CarriedWarrior.ContainsKey(warriorId.heroId))
                {
                    CarriedWarrior[warriorId.heroId]--;
                }
            }
            
            // While the frame has no RootObject the redraw is skipped, but the table change above
            // has already been made.
            if (null != BattleMainFrameSelf.RootObject)
            {
                BattleMainFrameSelf.RootObject.GetComponent<BattleMainFrameWapper>().RefreshWarroirNum();
            }
        }

        /// <summary>
        /// Reverses UseOneWarrior: a hero entry returns to 1, and a soldier count rises by one, for
        /// example from 4 back to 5. A soldier type with no entry cannot be returned, since only
        /// types counted above zero at init got a key.
        /// </summary>
        public static void BackOneWarrior(SelectCharacterIDs warriorId)
        {
            if (warriorId.IsHeroData())
            {
                if (CarriedHero.ContainsKey(warriorId.soldierId))
                {
                    CarriedHero[warriorId.soldierId] = 1;
                }
            }
            else
            {
                if (CarriedWarrior.ContainsKey(warriorId.heroId))
                {
                    CarriedWarrior[warriorId.heroId]++;
                }
            }

            if (null != BattleMainFrameSelf.RootObject)
            {
                BattleMainFrameSelf.RootObject.GetComponent<BattleMainFrameWapper>().RefreshWarroirNum();
            }
        }

        /// <summary>
        /// Rebuilds both tables from the data systems, so every unit taken out with UseOneWarrior
        /// counts as available again. bRefresh decides whether the wrapper redraws afterwards.
        /// </summary>
        public static void InitCarryedWarroirDic(bool bRefresh)
        {
            DataSysWarrior warriorData = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            // Clearing first lets the Add calls below start from empty tables. Add throws
            // ArgumentException if the same key arrives twice, for example a soldier type listed
            // twice in the army.
            CarriedHero.Clear();
            CarriedWarrior.Clear();
            Dictionary<long, PBViewHero> heroDic = warriorData.GetHeroDic();
            foreach (PBViewHero viewHero in heroDic.Values)
            {
                if (viewHero.heroState == (int)HeroStatus.Locked)
                {
                    CarriedHero.Add(viewHero.id, 1);
                }
            }

            // Soldier types with a count of 0 or less get no key, so HaveThisWarrior reports false
            // for them and BackOneWarrior ignores them.
            foreach (PBViewArmy.PBViewArmySoldierCount armySoldier in userData.user.army.soldiers)
            {
                if (armySoldier.count > 0)
                {
                    CarriedWarrior.Add(armySoldier.type, armySoldier.count);
                }
            }

            if (bRefresh && null != BattleMainFrameSelf.RootObject)
            {
                BattleMainFrameSelf.RootObject.GetComponent<BattleMainFrameWapper>().RefreshWarroirNum();
            }
        }
        
        /// <summary>
        /// Each message name is hashed with SysUtil.StringToHash and bound to its handler.
        /// UnRegisterHandlers must list the same name and handler pairs, or a handler stays bound
        /// after the frame unregisters.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr msgmgr)
        {
            base.RegisterHandlers(msgmgr);
            msgmgr.RegisterHandler(SysUtil.StringToHash("ViewOtherFormation"), HandleViewOtherFormation);
            msgmgr.RegisterHandler(SysUtil.StringToHash("ClearFormation"), HandleClearFormation);
            msgmgr.RegisterHandler(SysUtil.StringToHash("SaveFormation"), HandleSaveFormation);
            msgmgr.RegisterHandler(SysUtil.StringToHash("LoadFormation"), HandleLoadFormation);
            msgmgr.RegisterHandler(SysUtil.StringToHash("BattleSkip"), HandleBattleSkip);
            msgmgr.RegisterHandler(SysUtil.StringToHash("BattleSpeedUp"), HandleBattleSpeedUp);
            msgmgr.RegisterHandler(SysUtil.StringToHash("BattleQuit"), HandleBattleQuit);
            msgmgr.RegisterHandler(SysUtil.StringToHash("BattlePlayPlayBack"), HandleBattlePlayPlayBack);
            msgmgr.RegisterHandler(SysUtil.StringToHash(GUIAutoSpellMsg.GUIAutoSpellMsgHash), HandleAutoSkillManaged);
            msgmgr.RegisterHandler(SysUtil.StringToHash("BattleConfirmButton"), HandleBattleConfirmButton); 
            msgmgr.RegisterHandler(SysUtil.StringToHash("StartChallenge"), HandleChallenge);
            msgmgr.RegisterHandler(SysUtil.StringToHash("ViewMyFormation"), HandleMyOtherFormation);
            msgmgr.RegisterHandler(SysUtil.StringToHash("AutoFormation"), HandleAutoFormation);
            msgmgr.RegisterHandler(SysUtil.StringToHash("AutoSpellSkill"), HandleAutoSpellSkill);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgmgr)
        {
            base.UnRegisterHandlers(msgmgr);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("ViewOtherFormation"), HandleViewOtherFormation);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("ClearFormation"), HandleClearFormation);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("SaveFormation"), HandleSaveFormation);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("LoadFormation"), HandleLoadFormation);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("BattleSkip"), HandleBattleSkip);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("BattleSpeedUp"), HandleBattleSpeedUp);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("BattleQuit"), HandleBattleQuit);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("BattlePlayPlayBack"), HandleBattlePlayPlayBack);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash(GUIAutoSpellMsg.GUIAutoSpellMsgHash), HandleAutoSkillManaged);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("BattleConfirmButton"), HandleBattleConfirmButton); 
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("StartChallenge"), HandleChallenge);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("ViewMyFormation"), HandleMyOtherFormation);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("AutoFormation"), HandleAutoFormation);
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("AutoSpellSkill"), HandleAutoSpellSkill);
        }

        /// <summary>
        /// After the base activation, the wrapper is asked to prepare the battle first and then to
        /// set up the carried warriors, in that order.
        /// </summary>
        public override void Active()
        {
            base.Active();
            CallWapperFunction("PrepareBattle", null);
            CallWapperFunction("InitCarriedWarriors", null);
        }

        void HandleAutoFormation(GUIMsg msg)
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).AutoFormation();
        }

        void HandleMyOtherFormation(GUIMsg msg)
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).SwithViewBattle(Battle3DState.EBattleCameraMoveType.eViewMyArmy);
        }

        void HandleViewOtherFormation(GUIMsg msg)
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).SwithViewBattle(Battle3DState.EBattleCameraMoveType.eViewEnemy);
        }

        void HandleChallenge(GUIMsg msg)
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).CameraMoveTo(Battle3DState.EBattleCameraMoveType.eViewMyArmy, true);
        }
        
        void HandleClearFormation(GUIMsg msg)
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).ClearFormation();
        }

        /// <summary>
        /// Opens the formation frame at index 0 only when at least one soldier-type logic object
        /// has character data with non-null IDs and isInBattle set. With none of them on the field,
        /// a toast is shown instead.
        /// </summary>
        void HandleSaveFormation(GUIMsg msg)
        {
            List<LogicObj> logicObjs = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.SoldierType);
            foreach (var i in logicObjs)
            {
                CharacterDataComp characterDataComp = i.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                if (null != characterDataComp && characterDataComp.characterIDs != null && characterDataComp.isInBattle)
                {
                    FormationFrame.curIndex = 0;
                    App.Instance.GUIFrameMgr.Active (GUIFrameID.Formation);
                    // Returning on the first match activates the formation frame once and skips
                    // the toast.
                    return;
                }
            }
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_821"));
        }

        void HandleLoadFormation(GUIMsg msg)
        {
            // The OnlyRead flag value is stored as the index, so the formation frame opens in that
            // mode rather than at slot 0.
            FormationFrame.curIndex = (int)FormationFrame.eFormationFrameFlag.OnlyRead;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.Formation);
        }

        void HandleBattleSkip(GUIMsg msg)
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).BattleSkip();
        }

        void HandleBattleSpeedUp(GUIMsg msg)
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).BattleSpeedUp();
            // This runs after BattleSpeedUp, so the label gets the value that call left in
            // Battle3DState.battleSpeedUp.
            CallWapperFunction("ChangeSpeedUpText", Battle3DState.battleSpeedUp);
        }

        // A tapped hero icon (its slot in the button's int) casts that hero's tap skill.
        void HandleAutoSpellSkill(GUIMsg msg)
        {
            // The cast to QuickParamMsg throws InvalidCastException for any other message type.
            CallWapperFunction("AutoSpellSkill", ((QuickParamMsg)msg).IntParam);
        }

        void HandleBattleQuit(GUIMsg msg)
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).BattleQuit();
        }

        void HandleBattlePlayPlayBack(GUIMsg msg)
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).BattlePlayPlayBack();
            // Starting playback resets the speed label to 1.
            CallWapperFunction("ChangeSpeedUpText", 1);
        }

        void HandleAutoSkillManaged(GUIMsg msg)
        {
            // The message's open flag switches automatic spell casting on or off for the left
            // side.
            GUIAutoSpellMsg autoSpellMsg = (GUIAutoSpellMsg)msg;
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).AutoSpellLeftSide(autoSpellMsg.open);
        }

        /// <summary>
        /// Refuses to start with a message box when the player has no warrior on the field; nothing
        /// is saved in that case. StartFightScenePrepare then runs before the battle-type check, so
        /// it has already run even when the expand branch returns early or no type matches.
        /// </summary>
        void HandleBattleConfirmButton(GUIMsg msg)
        {
            bool bHaveMyWarriorInBattleField = (App.Instance.GameStateMgr.CurrentState as Battle3DState).HaveMyWarriorInBattleField();
            if (!bHaveMyWarriorInBattleField)
            {
                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("hero_mebattle_nowarrior_in_battle"));
                return;
            }

            DataSysFormantion dataSysFormation = App.Instance.DataSysMgr.GetDataSys(DataSysID.Formation) as DataSysFormantion;
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).StartFightScenePrepare();

            // Embattle saves the generated layout to slot 0 and sends it with
            // SendLayoutArmyMessageRequset.
            if (Battle3DState.battleType == Battle3DState.EBattleType.eEmbattle)
            {
                PBViewLayout viewLayout = dataSysFormation.GenerateFormantionByActorList();
                dataSysFormation.SaveFormationToDisk(0, viewLayout, string.Empty);
                HttpBattleSender.SendLayoutArmyMessageRequset(viewLayout);
            }
            else if (Battle3DState.battleType == Battle3DState.EBattleType.eArena)
            {
                // m_warrior is cleared so it holds only the heroes picked from this fight's
                // layout.
                BattleResultFrame.m_warrior.Clear();
                // This second reference comes from the same DataSysID.Formation lookup as
                // dataSysFormation. It is used to generate the layout, while saving below goes
                // through dataSysFormation.
                DataSysFormantion dataSysFormantion = App.Instance.DataSysMgr.GetDataSys(DataSysID.Formation) as DataSysFormantion;
                PBViewLayout viewLayout = dataSysFormantion.GenerateFormantionByActorList();
                // Takes every fourth entry of heroLayoutData starting at index 0, so an 8-entry
                // list adds entries 0 and 4 to BattleResultFrame.m_warrior.
                for (int i = 0; i < viewLayout.heroLayoutData.Count; i += 4)
                {
                    BattleResultFrame.m_warrior.Add(viewLayout.heroLayoutData[i]);
                }
                dataSysFormation.SaveFormationToDisk(0, viewLayout, string.Empty);
                // The request carries the opponent's id from DataSysBattleList.opponentBattleData
                // together with the generated layout.
                HttpBattleSender.SendArenaPVPFightMessageRequset(DataSysBattleList.opponentBattleData.userSimple.id, viewLayout);
                BattleMainFrame battleMainFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
                // The battle UI is disabled after the request is sent, through the BattleMain
                // frame fetched from GUIFrameMgr.
                battleMainFrame.CallWapperFunction("EnableAllUI", false);
            } else if (Battle3DState.battleType == Battle3DState.EBattleType.eLoot)
            {
                // Loot follows the arena steps, but its opponent comes from DataSysPlayBackData.
                BattleResultFrame.m_warrior.Clear();
                DataSysFormantion dataSysFormantion = App.Instance.DataSysMgr.GetDataSys(DataSysID.Formation) as DataSysFormantion;
                PBViewLayout viewLayout = dataSysFormantion.GenerateFormantionByActorList();
                for (int i = 0; i < viewLayout.heroLayoutData.Count; i += 4)
                {
                    BattleResultFrame.m_warrior.Add(viewLayout.heroLayoutData[i]);
                }
                dataSysFormation.SaveFormationToDisk(0, viewLayout, string.Empty);
                // The loot request also carries DataSysPlayBackData.cityId along with the
                // opponent's id and the layout.
                HttpLootListSender.SendLootRequest(DataSysPlayBackData.opponentInfo.userSimple.id, viewLayout, DataSysPlayBackData.cityId);
                BattleMainFrame battleMainFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
                battleMainFrame.CallWapperFunction("EnableAllUI", false);
            }
            else if (Battle3DState.battleType == Battle3DState.EBattleType.eInstance)
            {
                // The wall HP for StartInstanceFight comes from the instance config for
                // DataSysPlayBackData.instanceId. The instance branches save slot 0 with a null
                // layout.
                PBInstanceConf instanceConf = App.Instance.configMgr.GetInstancePBConf(DataSysPlayBackData.instanceId);
                dataSysFormation.SaveFormationToDisk(0, null, string.Empty);
                (App.Instance.GameStateMgr.CurrentState as Battle3DState).StartInstanceFight(DataSysPlayBackData.AdventureInstancePlayBackData, instanceConf.wallHp);
			} else if (Battle3DState.battleType == Battle3DState.EBattleType.eRaidInstance)
			{
				// Raid takes the wall HP from the raid level config.
				dataSysFormation.SaveFormationToDisk(0, null, string.Empty);
				(App.Instance.GameStateMgr.CurrentState as Battle3DState).StartInstanceFight(DataSysPlayBackData.RaidInstancePlayBackData, Battle3DState.raidInstanceConf.wallHp);
            }
            else if (Battle3DState.battleType == Battle3DState.EBattleType.eExpand)
            {
                DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                // Looks up the config for the next city level and the current enlargeProgress. For
                // example, cityLevel 4 with progress 2 looks up (5, 2).
                PBEnlargeInstanceConf enlargeExpandConf = App.Instance.configMgr.GetEnlargeInstanceConf(userData.user.cityLevel + 1, userData.user.enlargeProgress);
                // A missing expand config is logged, and no fight starts without its wall HP.
                if (null == enlargeExpandConf)
                {
                    Logger.LogError("UserData.ViewUser.cityLevel+1 " + (userData.user.cityLevel + 1) + "  UserData.ViewUser.enlargeProgress " + userData.user.enlargeProgress);
                    return;
                }

                dataSysFormation.SaveFormationToDisk(0, null, string.Empty);

                (App.Instance.GameStateMgr.CurrentState as Battle3DState).StartInstanceFight(DataSysPlayBackData.ExpandInstancePlayBackData, enlargeExpandConf.wallHp);
            }
        }
    }
}
