/*
 * Speed-up prompt for construction. On confirm it closes itself, takes the building with the least
 * time left from the scene manager, and prices the speed-up in mojo from the remaining time. If
 * the user has enough mojo, it sends the speed-up request for that building. Nothing happens when
 * no building is found or the found building is in its normal state.
 */
using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class SpeedUpBuildingFrame : GUIFrame
    {
        public static SpeedUpBuildingFrame Instance = null;

        public SpeedUpBuildingFrame(int id)
            : base(id)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("SpeedUpBuildingMsg"), HandleSpeedUpBuildingMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseSpeedUpBuildingMsg"), HandleCloseSpeedUpBuildingMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SpeedUpBuildingMsg"), HandleSpeedUpBuildingMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseSpeedUpBuildingMsg"), HandleCloseSpeedUpBuildingMsg);
        }

        private void HandleSpeedUpBuildingMsg(GUIMsg msg)
        {
            // The frame closes before any check, so it is gone even when nothing is sent or the
            // shop opens.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SpeedUpBuilding, false);

            //找到正在升级并且剩余时间最少的那个建筑
            LogicObj building = App.Instance.LogicSceneMgr.GetMinLeftTimeBuilding();

            if (building == null)
            {
                return;
            }

            // A building in SampleBuildingNormalState is skipped before its data component is
            // read.
            if (building.StateMgr.CurState is SampleBuildingNormalState)
            {
                return;
            }
            SampleBuildingDataComp dataComp = building.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;

            float mojoNeeds = 0;
            // timeLeft is in seconds, so the cost is computed from fractional hours. Examples:
            // 0.25 h costs 1.5, 1 h costs 4*1+1 = 5, 6 h costs 3*6+3 = 21, 20 h costs 2*20+15 =
            // 55, and 30 h costs 30+39 = 69.
            float needHours = dataComp.viewData.timeLeft/3600.0f;
            // Adjacent pieces meet at each boundary: 0.5 h gives 3 from both the first and second
            // formulas, 2 h gives 9, 12 h gives 39 and 24 h gives 63, so the price has no jumps.
            if (needHours < 0.5)
            {
                mojoNeeds = 6*needHours;
            }
            else if (needHours <= 2)
            {
                mojoNeeds = 4*needHours + 1;
            }
            else if (needHours <= 12)
            {
                mojoNeeds = 3*needHours + 3;
            }
            else if (needHours <= 24)
            {
                mojoNeeds = 2 * needHours + 15;
            }
            else if (needHours > 24)
            {
                mojoNeeds = needHours + 39;
            }

            DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            // The comparison uses the fractional cost; the cost is only a local check and is not
            // passed to the request call.
            if (dataSysUser.user.mojo < mojoNeeds)//不足
            {
                ShopFrame.Instance.DealInsufficientMojo(null);
                return;
            }

            Http_Building_Sender.SpeedUpBuildingRequest(building);
        }

        private void HandleCloseSpeedUpBuildingMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SpeedUpBuilding, false);
        }
    }
}
