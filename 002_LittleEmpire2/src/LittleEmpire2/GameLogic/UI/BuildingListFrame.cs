/*
 * Lists the buildings that can be created and lets the player pick one to place. Active asks the
 * building-create data system to rebuild its list, sends every entry to the wrapper and keeps the
 * same entries in mShownInfos. ShowTab then shows only the entries whose category equals the
 * chosen tab, and that tab stays chosen when the frame is closed and reopened. Picking an entry
 * closes the frame and, when the game is in BuildingState, switches that state to creating the
 * chosen type. Closing the frame instead returns the main UI to its normal state.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// List of the buildings the player can create, in three tabs. Tab n shows the buildings of
    /// category n; picking one starts placing it in the city.
    /// </summary>
    class BuildingListFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor to the most recently created frame and never cleared here.
        /// </summary>
        public static BuildingListFrame instance = null;

        /// <summary>
        /// The tab shown on the next open; it starts at 1 and keeps the last tab picked.
        /// </summary>
        private int mCurTab = 1;
        /// <summary>
        /// Mirrors the items sent to the wrapper, so ShowTab can show or hide each one without
        /// asking the data system again.
        /// </summary>
        private List<BuildingCreateInfo> mShownInfos = new List<BuildingCreateInfo>();

        public BuildingListFrame(int frameID) : base(frameID)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            // Each name is hashed the same way and passed the same method as in
            // UnRegisterHandlers, so every handler registered here can be removed again.
            msgMgr.RegisterHandler(SysUtil.StringToHash("BuildingListTab1"), HandleTab1);
            msgMgr.RegisterHandler(SysUtil.StringToHash("BuildingListTab2"), HandleTab2);
            msgMgr.RegisterHandler(SysUtil.StringToHash("BuildingListTab3"), HandleTab3);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CreateBuildingMsg"), HandleCreateBuildingMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseBuildingListMsg"), HandleCloseBuildingListMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuildingListTab1"), HandleTab1);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuildingListTab2"), HandleTab2);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuildingListTab3"), HandleTab3);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CreateBuildingMsg"), HandleCreateBuildingMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseBuildingListMsg"), HandleCloseBuildingListMsg);
        }

        /// <summary>
        /// The list is rebuilt from the current city on every open, so counts and costs are
        /// fresh.
        /// </summary>
        public override void Active()
        {
            base.Active();

            DataSysBuildingCreate buildingCreate = App.Instance.DataSysMgr.GetDataSys(DataSysID.BuildingCreate) as DataSysBuildingCreate;
            // Rebuilt before buildingCreateList is read, so the list matches the current city.
            buildingCreate.InitBuildingCreateInfo();

            // Clearing both the wrapper and mShownInfos keeps them in step; without this, items
            // from the last open would stay in the list.
            CallWapperFunction("BuildingListClear");
            mShownInfos.Clear();
            foreach (BuildingCreateInfo info in buildingCreate.buildingCreateList)
            {
                CallWapperFunction("AddBuildingItem", info);
                mShownInfos.Add(info);
            }
            // Restores the last tab, so entries of other categories are hidden right after they
            // are added.
            ShowTab(mCurTab);
        }

        private void HandleTab1(GUIMsg msg)
        {
            ShowTab(1);
        }

        private void HandleTab2(GUIMsg msg)
        {
            ShowTab(2);
        }

        private void HandleTab3(GUIMsg msg)
        {
            ShowTab(3);
        }

        private void ShowTab(int tab)
        {
            mCurTab = tab;
            // Tab 2, for example, calls BuildingListTab2Show.
            CallWapperFunction("BuildingListTab" + tab + "Show");
            foreach (BuildingCreateInfo info in mShownInfos)
            {
                // An entry of category 3 is hidden while tab 1 is shown, and an entry whose
                // category is none of 1 to 3 is hidden on every tab.
                CallWapperFunction(info.category == tab ? "ShowBuildingItem" : "HideBuildingItem", info);
            }
            // Lays the grid out again once the visibility changes are done.
            CallWapperFunction("RepositionNow");
        }

        /// <summary>
        /// Closes the list and starts placing the picked building type.
        /// </summary>
        private void HandleCreateBuildingMsg(GUIMsg msg)
        {
            CreateBuildingMsg createMsg = msg as CreateBuildingMsg;
            BuildingState state = App.Instance.GameStateMgr.CurrentState as BuildingState;
            // Returns silently when the message is not a CreateBuildingMsg, carries no bci, or the
            // game is not in BuildingState.
            if (createMsg == null || createMsg.bci == null || state == null)
            {
                return;
            }

            // The list is closed before the placing operation starts.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BuildingList, false);
            state.ToCreateBuildingOperation(createMsg.bci.type);
        }

        private void HandleCloseBuildingListMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BuildingList, false);
            // The main frame may not exist, so it is only returned to its normal state when it is
            // set.
            if (MainUIFrame.mThis != null)
            {
                MainUIFrame.mThis.NormalState();
            }
        }
    }
}
