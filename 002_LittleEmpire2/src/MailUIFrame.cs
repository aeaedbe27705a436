/*
 * Mail window frame. Its only handled message, CloseMailUIFrame, logs the click and deactivates
 * the MailUI frame.
 */
using LittleEmpire2.Base.Util;
using UnityEngine;

namespace LittleEmpire2.GameLogic .UI.LogicFrame
{
    public class MailUIFrame : GUIFrame
    {

        public MailUIFrame(int iResID) : base(iResID)
        {
            isRebuildFrame = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgManger)
        {
            base.RegisterHandlers(msgManger);
            msgManger.RegisterHandler(SysUtil.StringToHash("CloseMailUIFrame"), new GUIMsgMgr.GUIMsgHandler(OnCloseMailUIFrame));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            // This frame's own handler is removed before the base unregisters, which reverses the
            // registration order.
            msgManager.UnRegisterHandler(SysUtil.StringToHash("CloseMailUIFrame"), new GUIMsgMgr.GUIMsgHandler(OnCloseMailUIFrame));
            base.UnRegisterHandlers(msgManager);
        }

        public void OnCloseMailUIFrame(GUIMsg iMsg)
        {
            Logger.Log("MailUIFrame: Close button clicked.");
            // Deactivates by the fixed GUIFrameID.MailUI instead of this instance's FrameID.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.MailUI);
        }

        void Start()
        {

        }

    }
}
