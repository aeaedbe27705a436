/*
 * Alliance donation dialog: each activation runs the view's InitUI after base activation, and the
 * close message hides the frame. The statics mDonateMoney and skillIndex are shared values
 * reachable without an instance.
 */
#region

using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

#endregion

namespace LittleEmpire2.GameLogic.UI
{
    internal class AllianceDonateFrame : GUIFrame
    {
        /// <summary>
        /// Static and starting at zero, so its value persists across openings of the dialog instead
        /// of resetting with each frame.
        /// </summary>
        public static int mDonateMoney = 0;

        public AllianceDonateFrame(int zorder) : base(zorder)
        {
            instance = this;
        }

        public static AllianceDonateFrame instance;
        public static int skillIndex;

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceDonateClose"),
                HandleAllianceDonateClose);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceDonateConfirm"),
                HandleAllianceDonate);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceDonateClose"),
                HandleAllianceDonateClose);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceDonateConfirm"),
                HandleAllianceDonate);
        }

        public override void Active()
        {
            base.Active();
            // InitUI runs on every activation and receives no argument.
            CallWapperFunction("InitUI", null);
        }

        private void HandleAllianceDonateClose(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceDonate);
        }

        private void HandleAllianceDonate(GUIMsg msg)
        {
           
        }
    }
}
