/*
 * Frame that exposes its most recently constructed instance through a static field and listens for
 * the XMessage GUI message while registered.
 */
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class LatestLoginAccountFrame : GUIFrame
    {
        /// <summary>
        /// Each constructor call overwrites this field, so it refers to the newest instance.
        /// </summary>
        public static LatestLoginAccountFrame instance = null;

        public LatestLoginAccountFrame(int iResID): base(iResID)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgManger)
        {
            base.RegisterHandlers(msgManger);

            msgManger.RegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(HandleXMessage));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);
            // The fresh delegate matches the registered one by target and method, so this undoes
            // the registration above.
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
