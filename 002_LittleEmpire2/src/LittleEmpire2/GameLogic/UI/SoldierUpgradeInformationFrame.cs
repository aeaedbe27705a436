/*
 * Confirmation popup for one soldier upgrade. SoldierUpgradeFrame stores the chosen
 * SoldierUpgradeInfo in mSoldierUpgradeInfo and activates the frame, and Active passes that info
 * to the wrapper. On confirm it records the info as the upgrade data system's currentUpgradeInfo.
 * It then stops at the shop's insufficient-gold handling when gold is below levelCost, and
 * otherwise sends the upgrade request for SoldierUpgradeFrame's building and closes both frames.
 */
using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class SoldierUpgradeInformationFrame : GUIFrame
    {
        public static SoldierUpgradeInformationFrame Instance = null;
        /// <summary>
        /// Assigned by SoldierUpgradeFrame before activation; read by Active and by the confirm
        /// handler.
        /// </summary>
        public SoldierUpgradeInfo mSoldierUpgradeInfo;

        public SoldierUpgradeInformationFrame(int id)
            : base(id)
        {
            Instance = this;
            AutoClose = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseSoldierUpgradeInformationMsg"), HandleCloseSoldierUpgradeInformationMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("SoldierInformationOkMsg"), HandleSoldierInformationOkMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseSoldierUpgradeInformationMsg"), HandleCloseSoldierUpgradeInformationMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SoldierInformationOkMsg"), HandleSoldierInformationOkMsg);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SoldierUpgradeInformationFrameInit", mSoldierUpgradeInfo);
        }

        private void HandleCloseSoldierUpgradeInformationMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SoldierUpgradeInformation, false);
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }

        private void HandleSoldierInformationOkMsg(GUIMsg msg)
        {
            DataSysSoldierUpgrade dataSysSoldierUpgrade = (DataSysSoldierUpgrade)App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierUpgrade);
            // Recorded before the gold check, so it holds this info even when the request is not
            // sent.
            dataSysSoldierUpgrade.currentUpgradeInfo = mSoldierUpgradeInfo;

            //进行判断，如果金币不足的话，就进行相应处理
            DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            // For example, 800 gold against a levelCost of 1000 opens the shop handling and leaves
            // both frames open.
            if (dataSysUser.user.gold < mSoldierUpgradeInfo.levelCost)
            {
                ShopFrame.Instance.DealInsufficientGold(string.Empty);
                return;
            }

            // The building comes from SoldierUpgradeFrame rather than this frame, so that frame's
            // mBuilding must still be set; no gold is deducted here.
            SoldierUpgradeFrame soldierUpgradeFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.SoldierUpgrade) as SoldierUpgradeFrame;
            Http_Building_Sender.BuildingUpgradeSoldierRequest(soldierUpgradeFrame.mBuilding);
            
            // Both frames close after the request is sent, the information frame first.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SoldierUpgradeInformation, false);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SoldierUpgrade, false);

        }
    }
}
