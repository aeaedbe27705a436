/*
 * Loading frame that publishes its latest instance through a static field, sets isRebuildFrame,
 * turns cacheLayer off, and listens for the XMessage GUI message while registered.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.GameEvent;

namespace LittleEmpire2.GameLogic.UI
{
    class LoadingFrame : GUIFrame
    {
        public static LoadingFrame instance = null;

        public LoadingFrame(int iResID): base(iResID)
        {
            // Replaced by each construction, so the field refers to the most recently created
            // LoadingFrame.
            instance = this;
            isRebuildFrame = true;
            cacheLayer = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgManger)
        {
            base.RegisterHandlers(msgManger);

            msgManger.RegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(HandleXMessage));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);
            // Removal works with a new delegate because it matches the registered handler by
            // target and method.
            msgManager.UnRegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(HandleXMessage));
        }

        void HandleXMessage(GUIMsg iMsg)
        {
            XGUIMsg msg = iMsg as XGUIMsg;
            if (msg == null)
                return;
        }
    }
}
