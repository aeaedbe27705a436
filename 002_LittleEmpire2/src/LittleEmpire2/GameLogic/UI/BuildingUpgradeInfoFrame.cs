using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Cost and unlocks of a building's next level, with the button that orders the upgrade.
    /// BuildingMenuSelectFrame sets the building and its data before opening it.
    /// </summary>
    class BuildingUpgradeInfoFrame : GUIFrame
    {
        public LogicObj buildingObj;
        public BuildingUpgradeInfoData infoData;

        public BuildingUpgradeInfoFrame(int frameID) : base(frameID)
        {
            isRebuildFrame = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("BuildingUpgradeOkMsg"), HandleUpgradeOk);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseBuildingUpgradeMsg"), HandleClose);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuildingUpgradeOkMsg"), HandleUpgradeOk);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseBuildingUpgradeMsg"), HandleClose);
        }

        public override void Active()
        {
            base.Active();
            if (infoData != null)
            {
                CallWapperFunction("BuildingUpgradeFrameInit", infoData);
            }
        }

        /// <summary>
        /// The upgrade is ordered only when the gold for the next level is there; otherwise the
        /// shop offers gold and the dialog stays open.
        /// </summary>
        private void HandleUpgradeOk(GUIMsg msg)
        {
            if (buildingObj == null || infoData == null)
            {
                return;
            }

            PBBuildingUpgradeConf upgradeConf = App.Instance.configMgr.GetBuildingUpgradeConf(infoData.buildingId, infoData.buildingLevel + 1);
            if (upgradeConf == null)
            {
                return;
            }
            int cost = App.Instance.configMgr.GetCostGold(upgradeConf);
            if (!ShopFrame.Instance.HasEnoughGold(cost, null))
            {
                return;
            }

            Http_Building_Sender.UpgradeBuildingRequest(buildingObj);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BuildingUpgradeInfo, false);
        }

        private void HandleClose(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BuildingUpgradeInfo, false);
        }
    }
}
