/*
 * Runs the screen that shows the battle lineup: a row of numbered slots, a strip of hero models
 * that pages sideways, and the equipment and artifact slots of the selected hero. Refresh rebuilds
 * the screen in a fixed order. AddHerosWithPos fills showModelHeros and the slot objects,
 * AddHeroModels adds one model per entry, and SetCur picks curHero. CallWapperFunction then pushes
 * that hero to the view. Clicks, swipes and drag ends on the model panel change
 * curSelectModelIndex and call SetCurHeroData, which keeps curHero equal to the entry at that
 * index. Each equipment slot message writes the static clickedEquipType first, because OpenFrame
 * reads it to choose the list and the frame to open. Active subscribes to DataSysUser.Change and
 * DeActive removes that handler, so the two must stay paired.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base;
using com.zenmera.highlordserver.proto.view;
using System;
using LittleEmpire2.GameLogic.DataSystem;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.Base.Util;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic;

namespace LittleEmpire2.GameLogic.UI
{
    //编队英雄界面
    class HeroToBattleFrame : GUIFrame
    {
        /// <summary>
        /// Static, so the selection outlives the frame's deactivation. GetCurHeroIndex finds it by
        /// reference, so it must be an element of showModelHeros for the index lookup to hit.
        /// </summary>
        public static PBViewHero curHero = null;
        /// <summary>
        /// Index into showModelHeros, or -1 when nothing is selected. The model strip shows this
        /// page at x = index * -buttonWidth.
        /// </summary>
        public int curSelectModelIndex = -1;
        /// <summary>
        /// Lineup position to select on the next SetCur. SetCur resets it to -1 after use, so it
        /// takes effect once.
        /// </summary>
        public int posWillSelected = -1;
        /// <summary>
        /// Number of lineup slots. Outside trial mode it is the activeCount of the user's level
        /// config; in trial mode it is the number of trial heroes.
        /// </summary>
        int allHeroCount = 0;
        /// <summary>
        /// Width of one page of the model strip, in the panel's local units. Page offsets and the
        /// snap threshold in OnHeroModelDragFinish are both derived from it.
        /// </summary>
        int buttonWidth = 350;
        /// <summary>
        /// Width of one slot in the hero list, used to scroll the list so that a slot past the
        /// sixth stays in view.
        /// </summary>
        int heroItemWidth = 98;
        /// <summary>
        /// Source of lineup heroes in trial mode, and the list that IsHeroActive searches.
        /// </summary>
        public List<PBViewHero> allHeros = new List<PBViewHero>();
        public List<PBViewEquip> allEquips = new List<PBViewEquip>();
        /// <summary>
        /// Searched by IsActiveCompositeId to find the artifact a hero wears.
        /// </summary>
        public List<PBViewHeroArtifact> allArtifacts = new List<PBViewHeroArtifact>();
        /// <summary>
        /// Heroes of the lineup in position order, with one model page per entry. Filled by
        /// AddHerosWithPos or AddHeros.
        /// </summary>
        public List<PBViewHero> showModelHeros = new List<PBViewHero>();
        /// <summary>
        /// Written by AddHeros and AddHerosWithPos; the swipe bounds in HandleDragHeroToBattleMsg
        /// read it, so they depend on one of them having run.
        /// </summary>
        int sHeroCount = 0;
        int beginX = 0;
        int moveX = 0;
       
        //是不是试玩英雄

        public bool isTrial = false;
        public int maxHero = 0;

        /// <summary>
        /// Set once the group view has been built; HandleChangeToHeroGroup builds it only while
        /// this is false.
        /// </summary>
        public bool isChangeHeroGroup = false;

        /// <summary>
        /// State of an automatic add or a targeted battle; MainUIFrame resets it before opening
        /// the frame from the main screen.
        /// </summary>
        public bool autoAddheroState = false;
        public static object heroActionInfo = null;
        public int targetBattleType = -1;

        /// <summary>
        /// True while an item of the lineup is being dragged; the slots ignore clicks meanwhile.
        /// </summary>
        public bool IsDragItem = false;

        /// <summary>
        /// Slot code of the last equipment click. OpenFrame's comment lists codes 1 to 5; 6 marks
        /// the artifact slot.
        /// </summary>
        public static int clickedEquipType = 0;

        /// <summary>
        /// Stores itself in strThis, asks for per-frame updates and hides the resource bar.
        /// </summary>
        public HeroToBattleFrame(int _type)
            : base(_type)
        {
            strThis = this;
            needUpdate = true;
            needResBarType = ENeedResBarType.eNotNeed;
        }

        /// <summary>
        /// Holds the most recently constructed instance, written by the constructor.
        /// </summary>
        public static HeroToBattleFrame strThis = null;

        /// <summary>
        /// Binds each hashed message name to its handler. UnRegisterHandlers must remove exactly
        /// the same pairs, or handlers stay bound after the frame is torn down.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr a)
        {
            base.RegisterHandlers(a);
            a.RegisterHandler(SysUtil.StringToHash("HeroToBattleClose"), HandleHeroToBattleClose);
            a.RegisterHandler(SysUtil.StringToHash("BattleHeroItemMsg"), HandleBattleHeroItemMsg);
            a.RegisterHandler(SysUtil.StringToHash("ClkHeroToBattleMsg"), HandleClkHeroToBattleMsg);
            a.RegisterHandler(SysUtil.StringToHash("DragHeroToBattleMsg"), HandleDragHeroToBattleMsg);
            a.RegisterHandler(SysUtil.StringToHash("ChangeArmetMsg"), HandleChangeArmetMsg);
            a.RegisterHandler(SysUtil.StringToHash("ChangeArtifactMsg"), HandleChangeArtifactMsg);
            a.RegisterHandler(SysUtil.StringToHash("ChangeClothsMsg"), HandleChangeClothsMsg);
            a.RegisterHandler(SysUtil.StringToHash("ChangeDecorationLeftMsg"), HandleChangeDecorationLeftMsg);
            a.RegisterHandler(SysUtil.StringToHash("ChangeDecorationRightMsg"), HandleChangeDecorationRightMsg);
            a.RegisterHandler(SysUtil.StringToHash("ChangeWeaponMsg"), HandleChangeWeaponMsg);
            a.RegisterHandler(SysUtil.StringToHash("ChangeToHeroGroup"), HandleChangeToHeroGroup);
            a.RegisterHandler(SysUtil.StringToHash("ActiveHeroMsg"), HandleActiveHeroMsg);
            a.RegisterHandler(SysUtil.StringToHash("HeroDetailInfoMsg"), HandleHeroDetailInfoMsg);
            a.RegisterHandler(SysUtil.StringToHash("ChangeBattleHeroMsg"), HandleChangeBattleHeroMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr a)
        {
            base.UnRegisterHandlers(a);
            a.UnRegisterHandler(SysUtil.StringToHash("HeroToBattleClose"), HandleHeroToBattleClose);
            a.UnRegisterHandler(SysUtil.StringToHash("BattleHeroItemMsg"), HandleBattleHeroItemMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("ClkHeroToBattleMsg"), HandleClkHeroToBattleMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("DragHeroToBattleMsg"), HandleDragHeroToBattleMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("ChangeArmetMsg"), HandleChangeArmetMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("ChangeArtifactMsg"), HandleChangeArtifactMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("ChangeClothsMsg"), HandleChangeClothsMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("ChangeDecorationLeftMsg"), HandleChangeDecorationLeftMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("ChangeDecorationRightMsg"), HandleChangeDecorationRightMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("ChangeWeaponMsg"), HandleChangeWeaponMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("ChangeToHeroGroup"), HandleChangeToHeroGroup);
            a.UnRegisterHandler(SysUtil.StringToHash("ActiveHeroMsg"), HandleActiveHeroMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("HeroDetailInfoMsg"), HandleHeroDetailInfoMsg);
            a.UnRegisterHandler(SysUtil.StringToHash("ChangeBattleHeroMsg"), HandleChangeBattleHeroMsg);
        }

        /// <summary>
        /// Swapping a lineup hero needs at least one hero at home, so an empty home list shows the
        /// text_423 box and stops. Otherwise the selected hero's position is passed to the chooser,
        /// so a hero must be selected.
        /// </summary>
        void HandleChangeBattleHeroMsg(GUIMsg _msg)
        {
            DataSysWarrior warriorDataSys = (DataSysWarrior)App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior);
            int[] ids = warriorDataSys.GetAllOnHomeHeroGid();
            if (ids.Length == 0)
            {
                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_423"));
                return;
            }

            HeroChooseFrame.location = curHero.pos;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroChoose);
        }

        void HandleHeroDetailInfoMsg(GUIMsg _msg)
        {
            if (curHero == null)
                return;
            CallWapperFunction("ShowHeroDetailAttr", curHero);
        }

        /// <summary>
        /// Hides the group view first, even in trial mode. It then clears any preset choice in
        /// HeroChooseFrame and opens the chooser for the position carried by the message, but only
        /// if a hero is at home.
        /// </summary>
        void HandleActiveHeroMsg(GUIMsg _msg)
        {
            CallWapperFunction("ShowGroup", false);

            //英雄试玩状态
            if (isTrial)
                return;

            DataSysWarrior warriorDataSys = (DataSysWarrior)App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior);
            int[] ids = warriorDataSys.GetAllOnHomeHeroGid();

            if (ids.Length == 0)
            {

                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_423"));
                return;
            }

            ActiveHeroMsg ahmsg = _msg as ActiveHeroMsg;
            HeroChooseFrame.needSelectHeroIds = null;
            HeroChooseFrame.location = ahmsg.iHeroId;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroChoose);
        }

        /// <summary>
        /// Left empty on purpose of behaviour: SetOnHeroItemDragFinish assigns it, so the hero
        /// list's drag end does nothing.
        /// </summary>
        void OnHeroItemDragFinish()
        {
        }

        /// <summary>
        /// Snaps the model strip to a whole page after a drag and selects the hero on that page. It
        /// then scrolls the slot list so the selected hero's slot is visible.
        /// </summary>
        void OnHeroModelDragFinish()
        {
          
            Transform heroModelPanel = RootObject.transform.FindChild("HeroModelPanel");

            // A drag that started on a model item itself springs the panel back to x 0 and leaves
            // the selection unchanged.
            if(UICamera.currentTouch.dragged!=null &&  UICamera.currentTouch.dragged.gameObject.name== "HeroModelPanel/Grid/HeroModelItem(Clone)")
            {
                SpringPanel.Begin(heroModelPanel.gameObject, new Vector3(0, 0, 0), 10);
                return;
            }



            // Target x of the page selected now. Example: index 1 with width 350 gives -350.
            moveX = curSelectModelIndex * -buttonWidth;
            float moveXOfButton = heroModelPanel.localPosition.x - moveX;
            int oldSelectModelIndex = curSelectModelIndex;

            // A drag turns the page only when it moves more than a quarter page (350 / 4 = 87 in
            // integer math). Example: panel at -500 from -350 is -150, so it moves to -700 and
            // index 2. Panel at -400 is only -50, so it springs back to -350.
            if (System.Math.Abs(moveXOfButton) > buttonWidth / 4)
            {
                if (moveXOfButton < 0)
                {
                    if (curSelectModelIndex < showModelHeros.Count - 1)
                        moveX = moveX - buttonWidth;
                }
                else
                {
                    if (curSelectModelIndex > 0)
                        moveX = moveX + buttonWidth;
                }
                // moveX is always a multiple of buttonWidth, so the absolute quotient is the new
                // page index; moveX stays between the first and the last page.
                curSelectModelIndex = System.Math.Abs(moveX / buttonWidth);
            }
            SpringPanel.Begin(heroModelPanel.gameObject, new Vector3(moveX, 0, 0), 10);

            // Pushes hero data to the view only when the page actually changed.
            if (oldSelectModelIndex != curSelectModelIndex)
            {
                SetCurHeroData();          
            }
            Transform heroListPanel = RootObject.transform.FindChild("HeroListPanel");

            // Positions up to 6 leave the list at its start. Beyond that the list shifts one slot
            // width per extra position. Example: pos 8 gives (8 - 6) * -98 = -196.
            if (curHero != null && curHero.pos > 6)
            {
                SpringPanel.Begin(heroListPanel.gameObject, new Vector3((curHero.pos-6) * -heroItemWidth, 0, 0), 10);
            }
            else
            {
                SpringPanel.Begin(heroListPanel.gameObject, Vector3.zero, 10);
            }
        }

       
        /// <summary>
        /// Selects showModelHeros[curSelectModelIndex] and pushes it to the view. An index outside
        /// the list leaves curHero as it was.
        /// </summary>
        void SetCurHeroData()
        {
            if (curSelectModelIndex >= showModelHeros.Count || curSelectModelIndex < 0)
            {
                return;
            }
            curHero = showModelHeros[curSelectModelIndex];
            if (curHero != null)
            {
                CallWapperFunction("SetHeroData", curHero);
                CallWapperFunction("ShowHeroModel", curHero);
                CallWapperFunction("SetHeroEquip", curHero);
                CallWapperFunction("SetHeroSelected", curHero);
            }
        }

        /// <summary>
        /// True while any of the four equipment or artifact windows is open, so a second click
        /// cannot stack another window over it.
        /// </summary>
        bool IsEquipOrArtifactActive()
        {
            if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.EquipChoose) ||
            App.Instance.GUIFrameMgr.IsActive(GUIFrameID.EquipInformation) ||
            App.Instance.GUIFrameMgr.IsActive(GUIFrameID.ArtifactEnhance) ||
            App.Instance.GUIFrameMgr.IsActive(GUIFrameID.ArtifactInfo))
                return true;

            return false;
        }

        /// <summary>
        /// Builds the group view once, only when a hero is selected.
        /// </summary>
        void HandleChangeToHeroGroup(GUIMsg _msg)
        {
            if (!isChangeHeroGroup)
            {
                if (curHero == null)
                    return;

                CallWapperFunction("ShowGroup", true);
                AddHeroGroup();
                isChangeHeroGroup = true;
            }
            
        }

        /// <summary>
        /// All five equipment handlers follow the same pattern. Each ignores the click with no hero
        /// selected, in trial mode, or with an equipment window already open. Otherwise it records
        /// the slot code and opens the equipped item's id.
        /// </summary>
        void HandleChangeArmetMsg(GUIMsg _msg)
        {
            //英雄试玩状态
            if (curHero == null || isTrial || IsEquipOrArtifactActive())
                return;

            clickedEquipType = 3;
            OpenFrame(curHero.armetId);
        }

        /// <summary>
        /// With an artifact equipped, opens its details for this hero. Without one, opens the wear
        /// list if the user owns any artifacts, or shows the text_427 toast if not. Slot code 6 is
        /// recorded in every branch that gets past the guard.
        /// </summary>
        void HandleChangeArtifactMsg(GUIMsg _msg)
        {
            if (curHero == null || isTrial || IsEquipOrArtifactActive())
                return;

            DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            PBViewHeroArtifact artifact = dataSysUser.GetArtifactByID(curHero.artifactId);
            if (artifact != null)
            {
                // This branch activates the frame before setting its properties, while the wear
                // branch below sets the target first.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.ArtifactInfo);//进入神器详细信息界面
                ArtifactInfoFrame f = (ArtifactInfoFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ArtifactInfo);
                f.Artifact = artifact;
                f.TargetHeroID = curHero.id;
                f.RichMode = true;
                f.PreviewMode = false;
            }
            else
            {
                if (dataSysUser.user.artifacts.Count > 0)
                {
                    ArtifactWearFrame frame = (ArtifactWearFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ArtifactWear);
                    frame.TargetHeroID = curHero.id;
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.ArtifactWear);
                }
                else
                {
                    UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_427"));
                }
            }
            clickedEquipType = 6;
        }

        void HandleChangeClothsMsg(GUIMsg _msg)
        {
            if (curHero == null || isTrial || IsEquipOrArtifactActive())
                return;

            clickedEquipType = 2;
            OpenFrame(curHero.clothId);
        }

        void HandleChangeDecorationLeftMsg(GUIMsg _msg)
        {
            if (curHero == null || isTrial || IsEquipOrArtifactActive())
                return;

            clickedEquipType = 4;
            OpenFrame(curHero.decorationLeftId);
        }

        void HandleChangeDecorationRightMsg(GUIMsg _msg)
        {
            if (curHero == null || isTrial || IsEquipOrArtifactActive())
                return;

            clickedEquipType = 5;
            OpenFrame(curHero.decorationRightId);
        }

        void HandleChangeWeaponMsg(GUIMsg _msg)
        {
            if (curHero == null || isTrial || IsEquipOrArtifactActive())
                return;

            clickedEquipType = 1;
            OpenFrame(curHero.weaponId);
        }

        /// <summary>
        /// Rebuilds the bag list first so the lookups see current items. A gid that resolves to an
        /// equip means the slot is filled, so its details open in take-off mode. Otherwise it
        /// counts bag items of the slot's kind and opens the chooser if any exist, or shows the
        /// text_425 toast if none do. Code 6 has no list, so it always reaches the toast.
        /// </summary>
        void OpenFrame(long gid)
        {
            DataSysItem itemDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
            itemDataSys.ReBuildBagList();
            PBViewEquip equip = itemDataSys.GetEquip(gid);
            if (equip != null)
            {
                EquipInformationFrame.viewEquip = equip;
                EquipInformationFrame.Index = clickedEquipType;//1代表武器，2代表盔甲，3代表头盔,4左边的饰品,5右边的饰品
                EquipInformationFrame.FromWhere = EquipInformationFrame.EquipTakeoff;

                App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipInformation);//进入装备详细信息界面
            }
            else
            {
                int can = 0;
                if (clickedEquipType == 1)
                {
                    can = GetCanUseEquipNum(gid, itemDataSys.GetWeaponList(), 0);
                }
                else if (clickedEquipType == 2)
                {
                    can = GetCanUseEquipNum(gid, itemDataSys.GetArmorList(), 0);
                }
                else if (clickedEquipType == 3)
                {
                    can = GetCanUseEquipNum(gid, itemDataSys.GetHelmetList(), 0);
                }
                else if (clickedEquipType == 4)
                {
                    // Decorations share one list, so the item worn in the other decoration slot is
                    // excluded from the count, and likewise below for the right slot.
                    can = GetCanUseEquipNum(gid, itemDataSys.GetDecorationList(), curHero.decorationRightId);
                }
                else if (clickedEquipType == 5)
                {
                    can = GetCanUseEquipNum(gid, itemDataSys.GetDecorationList(), curHero.decorationLeftId);
                }
                else if (clickedEquipType == 6)
                {

                }
                if (can > 0)
                {
                    // Every slot kind passes 0 here.
                    EquipChooseFrame.location = 0;//（装备位置，第几个装备）url传入，0表示武器，1表示防具，2表示头盔
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipChoose);
                }
                else
                {
                    UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_425"));
                }
            }
        }

        /// <summary>
        /// Counts the items whose equip id matches neither argument. Example: ids {5, 7, 9} with
        /// selectedId 7 and StynergyItemId 0 gives 2. With the default 0, an item whose id is 0 is
        /// also skipped.
        /// </summary>
        public int GetCanUseEquipNum(long selectedId, List<UIGameItem> itemList, long StynergyItemId = 0)
        {
            int num = 0;
            foreach (UIGameItem item in itemList)
            {
                if (selectedId == item.Equip.id || StynergyItemId == item.Equip.id)
                {
                    continue;
                }
                num++;
            }
            return num;
        }

        /// <summary>
        /// Clears the index so SetCur starts from posWillSelected or the first hero. Refresh runs
        /// before the drag callbacks are installed.
        /// </summary>
        public override void Active()
        {
            base.Active();

            CallWapperFunction("ShowGroup", false);

            if (curSelectModelIndex != -1)
            {
                curSelectModelIndex = -1;
            }
            Refresh();
            SetOnHeroModelDragFinish();
            SetOnHeroItemDragFinish();
            DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            // Added on every activation, so DeActive must remove it, or the handler runs once more
            // for each reopen.
            dataSysUser.Change += this.OnArtDataChange;
            beginX = 0;
        }

        public override void DeActive()
        {
            base.DeActive();
            DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            dataSysUser.Change -= this.OnArtDataChange;
        }

        /// <summary>
        /// Refreshes equipment and stats when user data changes, but only while the root object is
        /// shown and a hero is selected.
        /// </summary>
        void OnArtDataChange(DataSysUser obj)
        {
            if (RootObject.activeSelf && curHero != null)
            {
                CallWapperFunction("SetHeroEquip", curHero);
                CallWapperFunction("SetHeroData", curHero);
            }
        }

        /// <summary>
        /// Lets other code redraw the equipment slots of the selected hero.
        /// </summary>
        public void UpdateEquip()
        {
            if (curHero != null)
            {
                CallWapperFunction("SetHeroEquip", curHero);
            }
        }

        /// <summary>
        /// Assigns rather than adds the callback, so repeated activations leave only one handler.
        /// </summary>
        void SetOnHeroModelDragFinish()
        {
            Transform heroModelPanel = RootObject.transform.FindChild("HeroModelPanel");
            UIScrollView scrollView = heroModelPanel.gameObject.GetComponent<UIScrollView>();
            scrollView.onDragFinished = new UIScrollView.OnDragNotification(OnHeroModelDragFinish);
        }

        void SetOnHeroItemDragFinish()
        {
            Transform heroListPanel = RootObject.transform.FindChild("HeroListPanel");
            UIScrollView scrollView = heroListPanel.gameObject.GetComponent<UIScrollView>();
            scrollView.onDragFinished = new UIScrollView.OnDragNotification(OnHeroItemDragFinish);
        }

        /// <summary>
        /// Outside trial mode, curHero is replaced by the warrior data's current record with the
        /// same id, when one exists. AddHerosWithPos must run before AddHeroModels and SetCur,
        /// because both read the showModelHeros list it fills.
        /// </summary>
        public void Refresh()
        {
            if (!isTrial)
            {
                DataSysWarrior warriorDataSys = (DataSysWarrior)App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior);
                if (curHero != null && warriorDataSys.GetHero(curHero.id) != null)
                {
                    curHero = warriorDataSys.GetHero(curHero.id);
                }
            }

            CallWapperFunction("ClearHeroToBattleObjs", null);
            AddHerosWithPos();
            AddHeroModels();
            SetCur();
            if (curHero != null)
            {
                CallWapperFunction("SetHeroData", curHero);
                CallWapperFunction("ShowHeroModel", curHero);
                CallWapperFunction("SetHeroEquip", curHero);
                CallWapperFunction("SetHeroSelected", curHero);
            }
            else
            {
                CallWapperFunction("SetNullHero", null);
            }

        }

        /// <summary>
        /// Rebuilds the group view with one entry per lineup hero.
        /// </summary>
        void AddHeroGroup()
        {

            CallWapperFunction("ClearHeroGroupObjs", null);


            foreach (PBViewHero hero in showModelHeros)
            {
                CallWapperFunction("AddHeroGroupObjs", hero);
            }
        }

        /// <summary>
        /// Returns the first hero at this position whose heroState is 1, or null. It searches the
        /// user's heroes normally and allHeros in trial mode.
        /// </summary>
        PBViewHero GetHeroByPos(int pos)
        {

            PBViewHero hero = null;

            if (!isTrial)
            {
                DataSysUser userDataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);

                foreach (PBViewHero h in userDataSys.user.heroes)
                {
                    if (h.pos == pos && h.heroState == 1)
                    {
                        hero = h;
                        break;
                    }
                }
            }
            else
            {
                foreach (PBViewHero h in allHeros)
                {
                    if (h.pos == pos && h.heroState == 1)
                    {
                        hero = h;
                        break;
                    }
                }
            }
            return hero;
        }

        /// <summary>
        /// Scans user levels 0 to 99 for the first level with a config whose activeCount reaches
        /// _heroNum. It returns 0 when none does. Example: if level 10 is the first with
        /// activeCount 5, asking for 5 returns 10.
        /// </summary>
        int GetUnLockUserLevel(int _heroNum)
        {
            int unlockLevel = 0;
            for (int i = 0; i < 100; i++)
            {
                if (App.Instance.configMgr.GetUserLevelConf(i) != null)
                {
                    int activeCountStr = App.Instance.configMgr.GetUserLevelConf(i).activeCount;

                    if (activeCountStr >= _heroNum)
                    {
                        unlockLevel = i;
                        break;
                    }
                }
            }
            return unlockLevel;
        }

        /// <summary>
        /// Builds one slot per position from 0 to allHeroCount - 1, filled or empty, and collects
        /// the filled ones in position order. Example: 4 slots with heroes at 0 and 2 give filled,
        /// empty, filled, empty, then a locked slot for the fifth; showModelHeros holds 2 heroes.
        /// </summary>
        void AddHerosWithPos()
        {
            showModelHeros.Clear();
            if (!isTrial)
            {
                DataSysUser userDataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
                // Slot count comes from the current level's config; the locked slot below appears
                // only while this is under 10.
                allHeroCount = App.Instance.configMgr.GetUserLevelConf(userDataSys.user.level).activeCount;
                int heroMaxCount = 10;
                for (int i = 0; i < allHeroCount; i++)
                {
                    PBViewHero hero = GetHeroByPos(i);
                    if (hero != null && hero.heroState == 1)
                    {
                        BattleHeroInfo argBHeroInfo = new BattleHeroInfo();
                        argBHeroInfo.hero = hero;
                        argBHeroInfo.pEmpty = false;
                        argBHeroInfo.pEmptyModel = false;
                        argBHeroInfo.pEmptyAtBottom = false;
                        argBHeroInfo.pEmptyAtRight = false;
                        argBHeroInfo.pos = i;
                        CallWapperFunction("AddHeroObjs", argBHeroInfo);
                        showModelHeros.Add(hero);
                    }
                    else
                    {
                        BattleHeroInfo argBHeroInfo = new BattleHeroInfo();
                        argBHeroInfo.hero = null;
                        argBHeroInfo.pEmpty = true;
                        argBHeroInfo.pEmptyModel = false;
                        argBHeroInfo.pEmptyAtBottom = false;
                        argBHeroInfo.pEmptyAtRight = false;
                        argBHeroInfo.pos = i;
                        CallWapperFunction("AddHeroObjs", argBHeroInfo);
                    }
                }
                if (allHeroCount < heroMaxCount)
                {
                    BattleHeroInfo argBHeroInfo = new BattleHeroInfo();
                    argBHeroInfo.hero = null;
                    argBHeroInfo.pEmpty = false;
                    argBHeroInfo.pEmptyAtBottom = false;
                    argBHeroInfo.pEmptyAtRight = true;
                    // The locked slot shows the level that first allows one more slot. Its pos is
                    // left at the default.
                    argBHeroInfo.unlockLevel = GetUnLockUserLevel(allHeroCount + 1);
                    CallWapperFunction("AddHeroObjs", argBHeroInfo);
                }
            }
            else
            {
                // In trial mode the slot count is the number of trial heroes, and no locked slot
                // is added.
                allHeroCount = allHeros.Count;
                for (int i = 0; i < allHeroCount; i++)
                {
                    PBViewHero hero = GetHeroByPos(i);
                    if (hero != null && hero.heroState == 1)
                    {
                        BattleHeroInfo argBHeroInfo = new BattleHeroInfo();
                        argBHeroInfo.hero = hero;
                        argBHeroInfo.pEmpty = false;
                        argBHeroInfo.pEmptyModel = false;
                        argBHeroInfo.pEmptyAtBottom = false;
                        argBHeroInfo.pEmptyAtRight = false;
                        argBHeroInfo.pos = i;
                        CallWapperFunction("AddHeroObjs", argBHeroInfo);
                        showModelHeros.Add(hero);
                    }
                    else
                    {
                        BattleHeroInfo argBHeroInfo = new BattleHeroInfo();
                        argBHeroInfo.hero = null;
                        argBHeroInfo.pEmpty = true;
                        argBHeroInfo.pEmptyModel = false;
                        argBHeroInfo.pEmptyAtBottom = false;
                        argBHeroInfo.pEmptyAtRight = false;
                        argBHeroInfo.pos = i;
                        CallWapperFunction("AddHeroObjs", argBHeroInfo);
                    }
                }

            }
            sHeroCount = showModelHeros.Count;
        }

        /// <summary>
        /// Lists heroes with heroState 1 in the order the user data holds them, not by position. It
        /// then pads empty slots up to allHeroCount and appends a right-side placeholder and a
        /// bottom placeholder. If heroes exceed the slot count, no padding is added.
        /// </summary>
        void AddHeros()
        {

            showModelHeros.Clear();

            DataSysUser userDataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);

            foreach (PBViewHero hero in userDataSys.user.heroes)
            {
                if (hero.heroState == 1)
                {
                    BattleHeroInfo argBHeroInfo = new BattleHeroInfo();
                    argBHeroInfo.hero = hero;
                    argBHeroInfo.pEmpty = false;
                    argBHeroInfo.pEmptyModel = false;
                    argBHeroInfo.pEmptyAtBottom = false;
                    argBHeroInfo.pEmptyAtRight = false;
                    CallWapperFunction("AddHeroObjs", argBHeroInfo);
                    showModelHeros.Add(hero);
                }
            }
            sHeroCount = showModelHeros.Count;
            allHeroCount = App.Instance.configMgr.GetUserLevelConf(userDataSys.user.level).activeCount;
            for (int i = 0; i < allHeroCount - sHeroCount; i++)
            {
                BattleHeroInfo argBHeroInfo = new BattleHeroInfo();
                argBHeroInfo.hero = null;
                argBHeroInfo.pEmpty = true;
                argBHeroInfo.pEmptyModel = false;
                argBHeroInfo.pEmptyAtBottom = false;
                argBHeroInfo.pEmptyAtRight = false;
                CallWapperFunction("AddHeroObjs", argBHeroInfo);
            }

            BattleHeroInfo argBHeroInfo2 = new BattleHeroInfo();
            argBHeroInfo2.hero = null;
            argBHeroInfo2.pEmpty = false;
            argBHeroInfo2.pEmptyAtBottom = false;
            argBHeroInfo2.pEmptyAtRight = true;
            CallWapperFunction("AddHeroObjs", argBHeroInfo2);
            argBHeroInfo2 = new BattleHeroInfo();
            argBHeroInfo2.hero = null;
            argBHeroInfo2.pEmpty = false;
            argBHeroInfo2.pEmptyAtBottom = true;
            argBHeroInfo2.pEmptyAtRight = false;
            argBHeroInfo2.pEmptyModel = false;
            CallWapperFunction("AddHeroObjs", argBHeroInfo2);
        }

        /// <summary>
        /// Returns the index of the first hero at _pos. When none matches, the loop runs to the end
        /// and returns Count - 1, and -1 for an empty list. Example: positions [0, 2, 5] and _pos 3
        /// give 2.
        /// </summary>
        int GetCurHeroIndexByPos(int _pos)
        {
            int i = -1;
            foreach (PBViewHero hero in showModelHeros)
            {
                i++;
                if (hero.pos == _pos)
                {
                    break;
                }
            }
            return i;
        }

        /// <summary>
        /// Selection order is posWillSelected if set, then the kept index, then the first hero.
        /// With no heroes, both curHero and the index are cleared.
        /// </summary>
        void SetCur()
        {
            if (showModelHeros.Count > 0)
            {
                if (posWillSelected != -1)
                {
                    curSelectModelIndex = GetCurHeroIndexByPos(posWillSelected);
                    posWillSelected = -1;
                }

                if (curSelectModelIndex != -1)
                {
                    curHero = showModelHeros[curSelectModelIndex];
                }
                else
                {
                    curHero = showModelHeros[0];
                    curSelectModelIndex = 0;
                }
                SetCurModel();
            }
            else
            {
                curHero = null;
                curSelectModelIndex = -1;
            }
        }

        /// <summary>
        /// Recreates the model strip with one page per lineup hero, in the order of showModelHeros.
        /// </summary>
        void AddHeroModels()
        {
            CallWapperFunction("ClearHeroModelObjs", null);
            foreach (PBViewHero hero in showModelHeros)
            {
                CallWapperFunction("AddHeroModelObjs", hero);
            }
        }

        /// <summary>
        /// Also closes the attribute detail frame and plays the bubble sound.
        /// </summary>
        void HandleHeroToBattleClose(GUIMsg _msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroAttrDetail);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroToBattle);
            App.Instance.SoundMgr.Play(AudioResources.bubble, false);
        }

        /// <summary>
        /// Selects the clicked slot's hero and shows it. SetCurModel then recomputes the index and
        /// scrolls the model strip to that page.
        /// </summary>
        void HandleBattleHeroItemMsg(GUIMsg _msg)
        {
            CallWapperFunction("ShowGroup", false);

            BattleHeroItemMsg bhmsg = _msg as BattleHeroItemMsg;
            curHero = bhmsg.Hero;
            curSelectModelIndex = GetCurHeroIndex();
            CallWapperFunction("SetHeroData", bhmsg.Hero);
            CallWapperFunction("ShowHeroModel", bhmsg.Hero);
            CallWapperFunction("SetHeroEquip", bhmsg.Hero);
            CallWapperFunction("SetHeroSelected", bhmsg.Hero);
            SetCurModel();
        }

        /// <summary>
        /// Recomputes the index from curHero and springs the model strip to that page. Example:
        /// index 2 moves it to x -700.
        /// </summary>
        void SetCurModel()
        {
            Transform heroModelPanel = RootObject.transform.FindChild("HeroModelPanel");
            UIScrollView pos = heroModelPanel.GetComponent<UIScrollView>();
            curSelectModelIndex = GetCurHeroIndex();
            SpringPanel.Begin(heroModelPanel.gameObject, new Vector3(curSelectModelIndex * -buttonWidth, 0, 0), 10);
        }

        /// <summary>
        /// Opens the selected hero's information on tab 2; ignored in trial mode.
        /// </summary>
        void HandleClkHeroToBattleMsg(GUIMsg _msg)
        {

            //英雄试玩状态
            if (isTrial)
                return;

            if (curHero != null)
            {
                HeroInformationFrame.curSelectHero = curHero;
                HeroInformationFrame.curSelectTab = 2;
                App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroInformation);//进入到英雄详细信息界面
            }
        }

        /// <summary>
        /// Matches by reference. A hero not in the list yields Count - 1, and an empty list yields
        /// -1.
        /// </summary>
        int GetCurHeroIndex()
        {
            int i = -1;
            foreach (PBViewHero hero in showModelHeros)
            {
                i++;
                if (hero == curHero)
                {
                    break;
                }
            }
            return i;
        }

        /// <summary>
        /// A true direction moves to the next hero and false to the previous one. At either end of
        /// the first sHeroCount entries, or with nothing selected, the message does nothing.
        /// </summary>
        void HandleDragHeroToBattleMsg(GUIMsg _msg)
        {
            Logger.Log("HandleDragHeroToBattleMsg invoked.");
         
            if (curSelectModelIndex == -1)
            {
                return;
            }
            DragHeroToBattleMsg dhmsg = _msg as DragHeroToBattleMsg;
            if (dhmsg.direction)
            {
                if (curSelectModelIndex >= sHeroCount - 1)
                {
                    return;
                }
                ++curSelectModelIndex;
                SetCurHeroData();

            }
            else
            {
                if (curSelectModelIndex <= 0)
                {
                    return;
                }
                --curSelectModelIndex;
                SetCurHeroData();
            }
        }

        /// <summary>
        /// Finds the artifact in allArtifacts whose gid equals the hero's artifactId, keeping the
        /// last match. It reports true when that gid equals the itemId configured for artifactId.
        /// </summary>
        public bool IsActiveCompositeId(PBViewHero hero, int artifactId)
        {
            bool active = false;
            PBHeroArtifactConf artConf= App.Instance.configMgr.GetHeroArtifactConf(artifactId);
            PBViewHeroArtifact herArt = null;
            foreach(PBViewHeroArtifact art in allArtifacts)
            {
                if(art.gid==hero.artifactId)
                {
                    herArt = art;
                }
            }
            if(herArt!=null && herArt.gid== artConf.itemId)
            {
                active = true;
            }

            return active;
        }

        /// <summary>
        /// True only if every hero id in the team config is active; a team with no hero ids counts
        /// as active.
        /// </summary>
        public bool IsActiveTeamId(PBViewHero hero, int teamID)
        {
            bool active = true;
            PBHeroTeamConf cfg = App.Instance.configMgr.GetHeroTeamConf(teamID);
            foreach(int id in cfg.heroId)
            {
                if(!IsHeroActive(id))
                {
                    active = false;
                    break;
                }
            }
            return active;
        }

        /// <summary>
        /// True if allHeros has a hero with this gid and heroState 1.
        /// </summary>
        public bool IsHeroActive(int hid)
        {

            bool active = false;
            foreach (PBViewHero hero in allHeros)
            {
                if (hero.heroState == 1 && hero.gid == hid)
                {
                    active = true;
                    break;
                }

            }
            return active;
        }
    }



}
