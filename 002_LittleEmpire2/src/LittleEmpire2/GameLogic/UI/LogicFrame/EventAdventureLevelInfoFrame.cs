/*
 * Shows the event adventure level info window with a resource bar. Active passes eqType to the
 * wrapper through SetType, and the close button message hides the frame by its fixed frame id.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class EventAdventureLevelInfoFrame : GUIFrame
    {
        /// <summary>
        /// Read only in Active, so it must be set before activation; a change made afterwards
        /// reaches the wrapper only on the next activation.
        /// </summary>
        public int eqType=0;

        public EventAdventureLevelInfoFrame(int id)
            : base(id)
        {
            needClose = true;
            needResBarType = ENeedResBarType.eNeed;

        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(SysUtil.StringToHash(UIMessageStr.OnEventAdventureLevelInfoCloseBtn), OnCloseBtn);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            pMgr.UnRegisterHandler(SysUtil.StringToHash(UIMessageStr.OnEventAdventureLevelInfoCloseBtn), OnCloseBtn);

            base.UnRegisterHandlers(pMgr);
        }

        private void OnCloseBtn(GUIMsg pMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EventAdventureLevelInfo);
        }

        public override void Active()
        {
            base.Active();

            CallWapperFunction(UIMessageStr.SetType, eqType);
        }
    }
}
