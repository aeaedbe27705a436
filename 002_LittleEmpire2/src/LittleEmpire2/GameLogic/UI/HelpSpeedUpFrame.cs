/*
 * Sends a help-speed-up request for the building held in the public obj field. Callers must set
 * obj before a HelpSpeedUpMsg arrives, because the message does nothing while obj is null. When a
 * building is set, the handler switches it to state 15 and sends the current user's id together
 * with the building's data id.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.Operation;

using LittleEmpire2.Base.Util; 
 
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.HttpMsgSender; 

namespace LittleEmpire2.GameLogic.UI
{
    class HelpSpeedUpFrame : GUIFrame
    {
		public HelpSpeedUpFrame(int frameId)
            : base(frameId)
        {
			instance = this;
        }
		public static HelpSpeedUpFrame instance;

        /// <summary>
        /// obj is not cleared after a request, so a later message acts on the same building again.
        /// </summary>
        public LogicObj obj = null;

        internal override void RegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.RegisterHandlers(ingmsg);

            ingmsg.RegisterHandler(SysUtil.StringToHash("HelpSpeedUpMsg"), HandleHelpSpeedUpMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.UnRegisterHandlers(ingmsg);

            ingmsg.UnRegisterHandler(SysUtil.StringToHash("HelpSpeedUpMsg"), HandleHelpSpeedUpMsg);
        }

        private void HandleHelpSpeedUpMsg(GUIMsg ingmsg)
        {
            Logger.Log("HandleHelpSpeedUpMsgHandleHelpSpeedUpMsg");

            if (obj != null)
            {
                // The state change is made before the request is sent.
                obj.StateMgr.ChangeToState(15);

                var data_user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                HttpSocialSender.SendHelpSpeedUpRequset(data_user.user.userInfo.id, obj.DataID);
            }
        }
    }
}
