/*
 * Shows the event adventure window with a resource bar. Active tells the wrapper the frame is
 * active, and the close button message hides the frame. Unregistration removes this frame's
 * handler before the base class's handlers, the reverse of the registration order.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// Event adventure window, closed through its own id, FrameID.
    /// </summary>
    public class EventAdventureFrame : GUIFrame
    {
        public EventAdventureFrame(int id)
            : base(id)
        {
            needClose = true;
            needResBarType = ENeedResBarType.eNeed;

        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(SysUtil.StringToHash(UIMessageStr.OnEventAdventureCloseBtn), OnCloseBtn);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            pMgr.UnRegisterHandler(SysUtil.StringToHash(UIMessageStr.OnEventAdventureCloseBtn), OnCloseBtn);

            base.UnRegisterHandlers(pMgr);
        }

        private void OnCloseBtn(GUIMsg pMsg)
        {
            // Using FrameID closes whichever instance this is, not a fixed id.
            App.Instance.GUIFrameMgr.DeActive(FrameID);
        }

        public override void Active()
        {
            base.Active();

            // Sent after base.Active so the wrapper is notified once the base activation has run.
            CallWapperFunction(UIMessageStr.OnFrameActive, null);
        }
    }
}
