/*
 * Shows a network wait overlay that also works as a timeout. Each Update adds the clock's elapsed
 * time, and once the total passes 30 the frame resets the HTTP manager, shows the timeout text and
 * closes the wait. Active and DeActive zero the counter, so each wait is timed from its own start.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class NetWaitUIFrame : GUIFrame
    {
        public static NetWaitUIFrame mThis = null;
		
		private float waitingTime = 0;
        public NetWaitUIFrame(int tabId) : base(tabId)
        {
            mThis = this;
			canvasGroupEnable = true;
			this.uiCanvasForRenderQueueEnabled = false;
			this.uiCanvasForTextScaleEnabled = false;
			this.needResBarType = ENeedResBarType.eIgnore;
        }
		
		public override void Active()
        {
            base.Active();
			
			waitingTime = 0;
			this.uiCanvasForRenderQueueEnabled = false;
        }

        public override void DeActive()
        {
            base.DeActive();
			
			waitingTime = 0;
			this.uiCanvasForRenderQueueEnabled = false;
        }

        public override void Update()
        {
            base.Update();
			
			waitingTime += App.Instance.Clock.ElapsedTimeFloat;
			// The comparison is strictly greater. With steps of 0.5, the timeout fires on the step
			// that reaches 30.5, not at 30.
			if(waitingTime > 30)
			{
				App.Instance.HttpMgr.ResetWWW();

				string s = App.Instance.TextMgr.GetMutiText("text_299");
                UICommon.ShowTimeOut(s);
				UICommon.CloseNetWait();
				waitingTime = 0;
			}
			
        }
		
		internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        private void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg mxmsg = msg as XGUIMsg;
            if (mxmsg == null) return;
        }
    }
}
