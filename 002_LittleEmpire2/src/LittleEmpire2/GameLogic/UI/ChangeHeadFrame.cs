using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Picker of the player's head icon, opened from the player info screen. Its items
    /// (HeadItem) send the change themselves and close it.
    /// </summary>
    class ChangeHeadFrame : GUIFrame
    {
        public ChangeHeadFrame(int frameID) : base(frameID)
        {
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseChangeHeadMsg"), HandleCloseChangeHeadMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseChangeHeadMsg"), HandleCloseChangeHeadMsg);
        }

        /// <summary>
        /// Hands the wrapper every configured icon, one item each.
        /// </summary>
        public override void Active()
        {
            base.Active();
            CallWapperFunction("ClearHeadItems");
            foreach (PBIconConf conf in App.Instance.configMgr.GetIconConfDic().Values)
            {
                CallWapperFunction("AddHeadItem", conf);
            }
        }

        private void HandleCloseChangeHeadMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ChangeHead, false);
        }
    }
}
