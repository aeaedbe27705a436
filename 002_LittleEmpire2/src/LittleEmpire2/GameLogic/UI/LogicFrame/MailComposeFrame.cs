/*
 * Mail compose frame that works from originMail, which callers set before activation. Active hands
 * originMail to SetOriginMailOfReceiver. The send message calls OnSendBtn with a callback that
 * closes the frame on success. The close message closes the frame directly.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using System;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class MailComposeFrame : GUIFrame
    {
        /// <summary>
        /// Must be set before Active. If it is null or its Id is -1, the send button does nothing.
        /// </summary>
        public MailItem originMail;
        public MailComposeFrame(int FrameID)
            : base(FrameID)
        {
            isRebuildFrame = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgManger)
        {
            base.RegisterHandlers(msgManger);
            msgManger.RegisterHandler(SysUtil.StringToHash("OnUICloseBtn"), new GUIMsgMgr.GUIMsgHandler(OnUICloseBtn));
            msgManger.RegisterHandler(SysUtil.StringToHash("OnUISendBtn"), new GUIMsgMgr.GUIMsgHandler(OnUISendBtn));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            msgManager.UnRegisterHandler(SysUtil.StringToHash("OnUICloseBtn"), new GUIMsgMgr.GUIMsgHandler(OnUICloseBtn));
            msgManager.UnRegisterHandler(SysUtil.StringToHash("OnUISendBtn"), new GUIMsgMgr.GUIMsgHandler(OnUISendBtn));
            // The base unregistration runs after this frame's own handlers are removed, which
            // reverses the registration order.
            base.UnRegisterHandlers(msgManager);
        }

        void OnUICloseBtn(GUIMsg iMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(FrameID);
        }

        void OnUISendBtn(GUIMsg iMsg)
        {
            if (this.originMail != null)
            {
                // An Id of -1 blocks sending; any other id, for example 0 or 42, reaches
                // OnSendBtn.
                if (this.originMail.Id != -1)
                {
                    // The frame stays open here and closes only if the wrapper invokes
                    // OnSendSuccess.
                    this.CallWapperFunction("OnSendBtn", new Action(this.OnSendSuccess));
                }
            }
        }

        void OnSendSuccess()
        {
            App.Instance.GUIFrameMgr.DeActive(FrameID);
        }

        public override void Active()
        {
            base.Active();
            this.CallWapperFunction("SetOriginMailOfReceiver", originMail);
        }
    }
}
