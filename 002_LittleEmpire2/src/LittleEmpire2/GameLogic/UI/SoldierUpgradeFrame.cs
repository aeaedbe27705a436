/*
 * Soldier upgrade list for one building. A caller sets mBuilding, and each activation clears the
 * list, has the upgrade data system rebuild allUpgradeInfo from the building's DataID, and adds
 * one wrapper item per entry. Choosing an item stores its SoldierUpgradeInfo on
 * SoldierUpgradeInformationFrame and opens that frame, which later reads mBuilding from here to
 * send the upgrade request.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    class SoldierUpgradeFrame : GUIFrame
    {
        public static SoldierUpgradeFrame Instance = null;
        /// <summary>
        /// Must be set before Active, because Refresh reads its DataID;
        /// SoldierUpgradeInformationFrame also reads it when the upgrade is confirmed.
        /// </summary>
        public LogicObj mBuilding;
        
        public SoldierUpgradeFrame(int id)
            : base(id)
        {
            Instance = this;
            AutoClose = true;
            needResBarType = ENeedResBarType.eNeed;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("SoldierUpgradeCloseMsg"), HandleSoldierUpgradeCloseMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("SoldierUpgradeItemInfoMsg"), HandleSoldierUpgradeItemInfoMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SoldierUpgradeCloseMsg"), HandleSoldierUpgradeCloseMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SoldierUpgradeItemInfoMsg"), HandleSoldierUpgradeItemInfoMsg);
        }

        public override void Active()
        {
            base.Active();
            Refresh();
        }

        /// <summary>
        /// Public so the list can be rebuilt without reactivating; it clears the wrapper items
        /// first so entries are not added twice.
        /// </summary>
        public void Refresh()
        {
            CallWapperFunction("SoldierUpgradeItemClear", null);
            DataSysSoldierUpgrade dataSysSoldierUpgrade = (DataSysSoldierUpgrade)App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierUpgrade);
            dataSysSoldierUpgrade.InitSoldierUpgradeInfo(mBuilding.DataID);

            foreach (SoldierUpgradeInfo info in dataSysSoldierUpgrade.allUpgradeInfo)
            {
                CallWapperFunction("AddSoldierUpgradeItem", info);
            }
        }

        /// <summary>
        /// Close button: hides the frame and plays the bubble sound, as the other frames' close
        /// handlers do.
        /// </summary>
        void HandleSoldierUpgradeCloseMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SoldierUpgrade, false);
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }

        void HandleSoldierUpgradeItemInfoMsg(GUIMsg msg)
        {
            SoldierUpgradeItemInfoMsg soldierUpgradeItemInfoMsg = msg as SoldierUpgradeItemInfoMsg;
            SoldierUpgradeInformationFrame frame = (SoldierUpgradeInformationFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.SoldierUpgradeInformation) as SoldierUpgradeInformationFrame;
            // Stored before Active because the information frame hands mSoldierUpgradeInfo to the
            // wrapper during activation.
            frame.mSoldierUpgradeInfo = soldierUpgradeItemInfoMsg.soldierupgradeinfo;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.SoldierUpgradeInformation);
        }
    }
}
