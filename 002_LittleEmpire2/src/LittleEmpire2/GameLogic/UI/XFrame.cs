/*
 * Registers one handler for the XMessage hash; the handler casts the message to XGUIMsg and,
 * whether or not that succeeds, takes no further action.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class XFrame : GUIFrame
    {
        /// <summary>
        /// Each constructor call overwrites this, so it holds the latest instance.
        /// </summary>
        public static XFrame Instance = null;
        public XFrame(int frameID) : base(frameID)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);

        }

        private void HandleXMessage(GUIMsg guiMsg)
        {
            XGUIMsg msg = guiMsg as XGUIMsg;
            if (msg == null) return;
        }
    }
}
