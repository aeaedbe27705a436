/*
 * Shows a decoration building's information. On opening it reads the building data component of
 * buildingObj, looks up the building's config by its type, and sends the config and then the level
 * to the wrapper.
 */
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Information on a decoration building: its config and level, handed to the wrapper.
    /// BuildingMenuSelectFrame sets the building before opening it.
    /// </summary>
    class DecoBuildingInfoFrame : GUIFrame
    {
        /// <summary>
        /// Must be set before the frame opens; when it is null, the frame opens without sending
        /// anything.
        /// </summary>
        public LogicObj buildingObj;

        public DecoBuildingInfoFrame(int frameID) : base(frameID)
        {
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseDecoBuildingInfoMsg"), HandleCloseMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseDecoBuildingInfoMsg"), HandleCloseMsg);
        }

        public override void Active()
        {
            base.Active();
            if (buildingObj == null)
            {
                return;
            }
            SampleBuildingDataComp data = buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            // The config is found by the building's type, while the level is read from the
            // building itself.
            PBBuildingConf conf = App.Instance.configMgr.GetBuildingConf(data.viewData.type);
            CallWapperFunction("InitDecoBuildingInfo", conf);
            CallWapperFunction("SetDecoBuildingLevel", data.viewData.level);
        }

        private void HandleCloseMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.DecoBuildingInfo, false);
        }
    }
}
