/*
 * Soldier recruitment dialog for one building at a time. The data system's mDefaultDic maps
 * building instance ids to a SoldierRecruitmentUnit holding recruitable soldiers (mInfoList) and
 * the pending queue (mProductInfoList), and mCurrBuildingInstanceId picks the unit shown. Active
 * snapshots the user's used population and gold, then fills both lists through wrapper calls.
 * Queuing a soldier reserves population and gold in the shared user data at once, and cancelling
 * gives one soldier's share back. Close restores the snapshot and empties the queue, while Ok
 * sends it to the server; mIsOk lets only the first of these two act.
 */
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LNodeHashTable = System.Collections.Generic.Dictionary<long, LittleEmpire2.GameLogic.DataSystem.SoldierRecruitmentUnit>.Enumerator;

namespace LittleEmpire2.GameLogic.UI
{
    class SoldierRecruitmentFrame : GUIFrame
    {
        public static SoldierRecruitmentFrame Instance = null;
        /// <summary>
        /// Building whose upgrade config sets the queue capacity and whose DataID is stamped on new
        /// queue entries and sent with the produce request; it must be set before a soldier is
        /// queued or Ok is pressed.
        /// </summary>
        public LogicObj mBuilding;

        /// <summary>
        /// This field and mOldUseGold hold the user's usedPopulation and gold as read by the latest
        /// Active.
        /// </summary>
        private int mOldUsePalaceUser;
        private int mOldUseGold;

        /// <summary>
        /// False while the frame is open; set by whichever of Ok or Close runs first, so the other
        /// does nothing until Active resets it.
        /// </summary>
        private bool mIsOk = false;

        /// <summary>
        /// Last value computed by GetEmptySpace; it is not kept up to date between calls.
        /// </summary>
        public int EmptySpace;
        public int MaxCount;

        public SoldierRecruitmentFrame(int id)
            : base(id)
        {
            Instance = this;
            AutoClose = true;
            needResBarType = ENeedResBarType.eNeed;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("SoldierItemMsg"), HandleSoldierItemMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("RecruitmentItemMsg"), HandleRecruitmentItemMsg);
            
            msgMgr.RegisterHandler(SysUtil.StringToHash("SoldierRecruimentCloseMsg"), HandleCloseMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("SoldierRecruimentOkMsg"), HandleOkMsg);

            msgMgr.RegisterHandler(SysUtil.StringToHash("PreRecruitMsg"), HandlePreRecruitMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("NextRecruitMsg"), HandleNextRecruitMsg);

            msgMgr.RegisterHandler(SysUtil.StringToHash("SoldierItemInfoMsg"), HandleSoldierItemInfoMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SoldierItemMsg"), HandleSoldierItemMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("RecruitmentItemMsg"), HandleRecruitmentItemMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("PreRecruitMsg"), HandlePreRecruitMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("NextRecruitMsg"), HandleNextRecruitMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SoldierItemInfoMsg"), HandleSoldierItemInfoMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SoldierRecruimentCloseMsg"), HandleCloseMsg);
        }

        public override void Active()
        {
            base.Active();

            DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            // The snapshot is taken before any queue change so that Close can roll back to it;
            // reactivation from the previous/next handlers takes a fresh snapshot.
            mOldUsePalaceUser = dataSysUser.user.usedPopulation;
            mOldUseGold = dataSysUser.user.gold;

            // The recruitment items are cleared before RefreshRecruitment because that method only
            // appends.
            RefreshSoldier();
            CallWapperFunction("RecruitmentItemClear", null);
            RefreshRecruitment();
            CallWapperFunction("RefreshSoldierRecruitmentFrame", null);
            // SetGroup gets false here, true once a soldier is queued, and false again when
            // cancelling empties the queue.
            CallWapperFunction("SetGroup", false);
            mIsOk = false;
        }

        /// <summary>
        /// Clears the soldier items and re-adds one per entry of the current building's mInfoList;
        /// the dictionary indexer throws if the current id has no unit.
        /// </summary>
        public void RefreshSoldier()
        {
            CallWapperFunction("SoldierItemClear", null);
            DataSysSoldierRecruitment dataSysSoldierRecruitment =
                (DataSysSoldierRecruitment)App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment);

            SoldierRecruitmentUnit soldierRecruitmentUnit = dataSysSoldierRecruitment.mDefaultDic[dataSysSoldierRecruitment.mCurrBuildingInstanceId];
            foreach (SoldierRecruitmentInfo info in soldierRecruitmentUnit.mInfoList)
            {
                Logger.LogWarning("RefreshSoldierRefreshSoldierRefreshSoldier");
                CallWapperFunction("AddSoldierItem", info);
            }
        }

        /// <summary>
        /// Appends one item per queue entry without clearing first, then asks the wrapper to
        /// reposition; callers clear beforehand when they need a full rebuild.
        /// </summary>
        public void RefreshRecruitment()
        {
            DataSysSoldierRecruitment dataSysSoldierRecruitment =
                 (DataSysSoldierRecruitment)App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment);

            SoldierRecruitmentUnit soldierRecruitmentUnit = dataSysSoldierRecruitment.mDefaultDic[dataSysSoldierRecruitment.mCurrBuildingInstanceId];
            foreach (SoldierProduceInfo produceInfo in soldierRecruitmentUnit.mProductInfoList)
            {
                CallWapperFunction("AddRecruitmentItem", produceInfo);
            }
            CallWapperFunction("RepositionNow", null);
        }

        /// <summary>
        /// Free queue slots are produceSoldierCount from the upgrade config for the building's type
        /// and level, minus the count of every queued entry. For example, a capacity of 5 with
        /// entries of count 2 and 1 gives 2. The result is also stored in EmptySpace; it can reach
        /// zero, which callers treat as full.
        /// </summary>
        public int GetEmptySpace()
        {
            DataSysSoldierRecruitment dataSysSoldierRecruitment =
              (DataSysSoldierRecruitment)App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment);

            SampleBuildingDataComp dataComp = mBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            PBBuildingUpgradeConf conf = App.Instance.configMgr.GetBuildingUpgradeConf(dataComp.viewData.type, dataComp.viewData.level);

            EmptySpace = conf.produceSoldierCount;
            SoldierRecruitmentUnit soldierRecruitmentUnit = dataSysSoldierRecruitment.mDefaultDic[dataSysSoldierRecruitment.mCurrBuildingInstanceId];
            foreach (SoldierProduceInfo info in soldierRecruitmentUnit.mProductInfoList)
            {
                EmptySpace -= info.mCount;
            }
            return EmptySpace;
        }

        private void HandleSoldierItemMsg(GUIMsg msg)
        {
            Logger.Log("HandleSoldierItemMsgHandleSoldierItemMsg");
            DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            SoldierItemMsg soldierItemMsg = msg as SoldierItemMsg;
            MessageBoxFrame messageBoxFrame = (MessageBoxFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.MessageBox) as MessageBoxFrame;

            // The checks run in order gold, population, then queue space, and each failure returns
            // before anything is reserved.
            if (dataSysUser.user.gold < soldierItemMsg.Soldier.mGold)
            {
                ShopFrame.Instance.DealInsufficientGold(string.Empty);
                return;
            }

            // Headroom is max minus used population. For example, max 50, used 45 and a soldier
            // needing 6 gives 5 < 6, so the text_186 toast shows.
            if (dataSysUser.GetMaxPopulation() - dataSysUser.user.usedPopulation < soldierItemMsg.Soldier.mWorkforce)
            {
                string toastContent = App.Instance.TextMgr.GetMutiText("text_186");
                UICommon.ShowToast(toastContent);
                return;
            }

            // GetEmptySpace counts the queue before this soldier is added, so one free slot is
            // enough.
            if (GetEmptySpace() <= 0)
            {
                string toastContent = App.Instance.TextMgr.GetMutiText("text_185");
                UICommon.ShowToast(toastContent);
                return;
            }
            DataSysSoldierRecruitment dataSysSoldierRecruitment =
                 (DataSysSoldierRecruitment)App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment);
            SampleBuildingDataComp dataComp = mBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            PBBuildingUpgradeConf conf = App.Instance.configMgr.GetBuildingUpgradeConf(dataComp.viewData.type, dataComp.viewData.level);

            SoldierRecruitmentUnit soldierRecruitmentUnit = dataSysSoldierRecruitment.mDefaultDic[dataSysSoldierRecruitment.mCurrBuildingInstanceId];

            // Population and gold are reserved locally as soon as the soldier is queued, so later
            // clicks see the reduced headroom. Cancelling an item or closing the frame gives them back.
            dataSysUser.user.usedPopulation += soldierItemMsg.Soldier.mWorkforce;
            dataSysUser.user.gold -= soldierItemMsg.Soldier.mGold;
            // Entries are keyed by soldier id and level together; a match only bumps the count and
            // adds this soldier's time to mHarvestTime, so one entry can stand for several
            // soldiers.
            bool isNotNew = false;

            foreach (SoldierProduceInfo info in soldierRecruitmentUnit.mProductInfoList)
            {
                if (soldierItemMsg.Soldier.mSoldierID == info.mSoldierId && soldierItemMsg.Soldier.mSoldierLevel == info.mSoldierLevel)
                {
                    isNotNew = true;
                    info.mCount++;
                    info.mHarvestTime += soldierItemMsg.Soldier.mTime;
                }
            }
            // A new entry starts with count 1 and stores the per-soldier workforce and gold in
            // mUseUnit and mGoldCost, which cancelling gives back one soldier at a time;
            // mInterTime keeps one soldier's time for the same purpose.
            if (isNotNew == false)
            {
                SoldierProduceInfo info = new SoldierProduceInfo();
                info.mSoldierId = soldierItemMsg.Soldier.mSoldierID;
                info.mSoldierLevel = soldierItemMsg.Soldier.mSoldierLevel;
                info.mHarvestTime = soldierItemMsg.Soldier.mTime;
                info.mCreaterInterTime = soldierItemMsg.Soldier.mTime;
                info.mInterTime = soldierItemMsg.Soldier.mTime;
                info.mTrainBillingSeconds = soldierItemMsg.Soldier.mTime;
                info.mCount = 1;
                // mSoldierUUID takes the building's DataID, not a soldier id.
                info.mSoldierUUID = mBuilding.DataID;
                info.mUseUnit = soldierItemMsg.Soldier.mWorkforce;
                info.mGoldCost = soldierItemMsg.Soldier.mGold;
                soldierRecruitmentUnit.mProductInfoList.Add(info);
            }

            RefreshRecruitment();

            // Shows the group now that the queue has at least one entry.
            CallWapperFunction("SetGroup", true);
            CallWapperFunction("RefreshSoldierRecruitmentFrame", null);
            CallWapperFunction("InvalidatePanel", null);
        }

        void HandleRecruitmentItemMsg(GUIMsg msg)
        {
            Logger.Log("HandleRecruitmentItemMsgHandleRecruitmentItemMsg");
            DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            DataSysSoldierRecruitment dataSysSoldierRecruitment =
                 (DataSysSoldierRecruitment)App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment);
            RecruitmentItemMsg recruitmentItemMsg = msg as RecruitmentItemMsg;

            // Gives back the population and gold reserved for one soldier of this entry.
            dataSysUser.user.usedPopulation -= recruitmentItemMsg.soldierproduceinfo.mUseUnit;
            dataSysUser.user.gold += recruitmentItemMsg.soldierproduceinfo.mGoldCost;
            SoldierRecruitmentUnit soldierRecruitmentUnit = dataSysSoldierRecruitment.mDefaultDic[dataSysSoldierRecruitment.mCurrBuildingInstanceId];

            // Each matching entry loses one soldier and one mInterTime from mHarvestTime. An entry
            // whose count reaches zero is remembered and removed after the loop, since removing it
            // inside a foreach over the same list would throw.
            SoldierProduceInfo info2 = null;
            foreach (SoldierProduceInfo info in soldierRecruitmentUnit.mProductInfoList)
            {
                if (recruitmentItemMsg.soldierproduceinfo.mSoldierId == info.mSoldierId && recruitmentItemMsg.soldierproduceinfo.mSoldierLevel == info.mSoldierLevel)
                {
                    info.mCount--;
                    info.mHarvestTime -= recruitmentItemMsg.soldierproduceinfo.mInterTime;
                    if (info.mCount == 0)
                    {
                        info2 = info;
                    }
                }
            }

            // When an entry disappears, the wrapper's recruitment items are cleared so that
            // RefreshRecruitment rebuilds them without the removed one.
            if (info2 != null)
            {
                soldierRecruitmentUnit.mProductInfoList.Remove(info2);
                CallWapperFunction("RecruitmentItemClear", null);
            }

            RefreshRecruitment();

            CallWapperFunction("RefreshSoldierRecruitmentFrame", null);
            CallWapperFunction("InvalidatePanel", null);

            // Hides the group again once the last queued soldier has been cancelled.
            if (soldierRecruitmentUnit.mProductInfoList.Count == 0)
            {
                CallWapperFunction("SetGroup", false);
            }
        }

        void HandleCloseMsg(GUIMsg msg)
        {
            if (mIsOk == false)
            {
                //回退
                DataSysSoldierRecruitment dataSysSoldierRecruitment =
                    (DataSysSoldierRecruitment)App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment);
                //将之前生产栏的东西都清空
                foreach (long key in dataSysSoldierRecruitment.mDefaultDic.Keys)
                {
                    // Only the current building's queue is emptied; units of other buildings keep
                    // their lists.
                    if (key == dataSysSoldierRecruitment.mCurrBuildingInstanceId)
                        dataSysSoldierRecruitment.mDefaultDic[key].mProductInfoList.Clear();
                }

                DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
                // Restores the values captured in Active, undoing every population and gold change
                // made while the frame was open.
                dataSysUser.user.usedPopulation = mOldUsePalaceUser;
                dataSysUser.user.gold = mOldUseGold;

                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SoldierRecruitment, false);
                // Set after DeActive so that a second close, or an Ok arriving before the next
                // Active, does nothing.
                mIsOk = true;

                App.Instance.SoundMgr.Play(AudioResources.bubble);
            }
        }

        void HandleOkMsg(GUIMsg msg)
        {
            if (mIsOk == false)
            {
                // The reserved population and gold stay deducted in the user data; setting mIsOk
                // afterwards stops a later close from restoring the snapshot.
                Http_Building_Sender.BuildingProduceRequest(mBuilding);
                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SoldierRecruitment, false);
                App.Instance.SoundMgr.Play(AudioResources.produce4);
                mIsOk = true;
            }
        }

        private void HandlePreRecruitMsg(GUIMsg msg)
        {
            DataSysSoldierRecruitment dataSysSoldierRecruitment =
                 (DataSysSoldierRecruitment)App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment);
            // Picks the first key in dictionary order that differs from the current one. With two
            // buildings this toggles between them, and with a single building the current id is
            // left unchanged.
            foreach (long key in dataSysSoldierRecruitment.mDefaultDic.Keys)
            {
                if (key != dataSysSoldierRecruitment.mCurrBuildingInstanceId)
                {
                    dataSysSoldierRecruitment.mCurrBuildingInstanceId = key;
                    break;
                }
            }

            // Deactivating and reactivating reruns Active, which re-snapshots population and gold
            // and rebuilds both lists for the newly chosen building.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SoldierRecruitment, false);
            App.Instance.GUIFrameMgr.Active(GUIFrameID.SoldierRecruitment);
        }

        private void HandleNextRecruitMsg(GUIMsg msg)
        {
            DataSysSoldierRecruitment dataSysSoldierRecruitment =
                 (DataSysSoldierRecruitment)App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment);
            // Uses the same selection as HandlePreRecruitMsg, the first key that is not current,
            // so both buttons move to the same building.
            foreach (long key in dataSysSoldierRecruitment.mDefaultDic.Keys)
            {
                if (key != dataSysSoldierRecruitment.mCurrBuildingInstanceId)
                {
                    dataSysSoldierRecruitment.mCurrBuildingInstanceId = key;
                    break;
                }
            }

            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SoldierRecruitment, false);
            App.Instance.GUIFrameMgr.Active(GUIFrameID.SoldierRecruitment);
        }

        private void HandleSoldierItemInfoMsg(GUIMsg msg)
        {
            SoldierItemInfoMsg soldierItemInfoMsg = msg as SoldierItemInfoMsg;
            SoldierInformationFrame frame = (SoldierInformationFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.SoldierInformation) as SoldierInformationFrame;
            // The info must be stored before Active, because SoldierInformationFrame passes it to
            // the wrapper during activation.
            frame.mSoldierRecruitmentInfo = soldierItemInfoMsg.Soldierinfo;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.SoldierInformation);
        }
    }

}
