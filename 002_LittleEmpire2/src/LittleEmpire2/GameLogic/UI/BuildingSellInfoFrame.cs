using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Confirms selling a building: shows the sell text and, on OK, asks the server to sell it.
    /// </summary>
    class BuildingSellInfoFrame : GUIFrame
    {
        public static BuildingSellInfoFrame Instance = null;

        public LogicObj buildingObj;

        /// <summary>
        /// Text shown in the dialog, e.g. the building's name and the gold it sells for.
        /// </summary>
        public string sellDesc = string.Empty;

        public BuildingSellInfoFrame(int frameID) : base(frameID)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("BuildingSellOkMsg"), HandleSellOk);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseBuildingSellMsg"), HandleClose);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuildingSellOkMsg"), HandleSellOk);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseBuildingSellMsg"), HandleClose);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetBuildingSellDesc", sellDesc);
        }

        private void HandleSellOk(GUIMsg msg)
        {
            if (buildingObj != null)
            {
                Http_Building_Sender.SellBuildingRequest(buildingObj);
                buildingObj = null;
            }
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BuildingSellInfo, false);
        }

        private void HandleClose(GUIMsg msg)
        {
            buildingObj = null;
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BuildingSellInfo, false);
        }
    }
}
