/*
 * Shows a message box whose text comes from msgDesc and runs the confirm callbacks when the OK
 * message arrives. Set msgDesc and subscribe to OnMessageBoxConfirm before activation, because
 * Active pushes the text once and DeActive drops every subscriber.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
namespace LittleEmpire2.GameLogic.UI
{
    class MessageBoxFrame : GUIFrame
    {
        public static MessageBoxFrame mThis	= null;
		public string msgDesc                = string.Empty;

        /// <summary>
        /// Private backing delegate of the event, so DeActive can clear all subscribers at once.
        /// </summary>
        private MessageBoxEventHandler _onConfirm;
        public event MessageBoxEventHandler OnMessageBoxConfirm 
		{
			add 
			{
				_onConfirm += value;
			}
			remove
			{
				_onConfirm -= value;
			}
		}

        public MessageBoxFrame(int tabId) : base(tabId)
        {
            mThis = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("MessageBoxOkMsg"), HandleOk);
        }
		
		internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
			mgr.UnRegisterHandler(SysUtil.StringToHash("MessageBoxOkMsg"), HandleOk);
        }
		
        public override void Active()
        {
            base.Active();
            Refresh();
        }

        private void HandleOk(GUIMsg msg)
        {
			// Callbacks run before the frame closes. The null check covers a box with no
			// subscribers.
			if(_onConfirm != null)
                _onConfirm();
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.MessageBox,false);
        }

        public void Refresh()
        {
			CallWapperFunction("SetMessageBoxDesc", msgDesc);
        }

		public override void DeActive()
		{
			base.DeActive();
			
			this._onConfirm = null;
		}
    }
}
