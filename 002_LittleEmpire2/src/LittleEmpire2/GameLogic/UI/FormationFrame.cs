/*
 * Hosts the formation list window. Construction publishes the frame through the static instance
 * and sets its display flags. Activation has the wrapped UI run InitUI, and a CloseFormationUI
 * message closes the window through the frame manager. The static curIndex is read by other code
 * to choose the window's mode, using the values on eFormationFrameFlag.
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
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.UI
{
    class FormationFrame : GUIFrame
    {
        public FormationFrame(int frameId)
            : base(frameId)
        {
			// Each construction overwrites the static instance, so the last frame built is the one
			// other code reaches.
			instance = this;
            //need hero

            show_hero = true;
            use_top_space = false;
        }
        public static FormationFrame instance;
        public static int curIndex = 0;

        /// <summary>
        /// Values of curIndex: 0 opens the list for saving, OnlyRead for loading.
        /// </summary>
        public enum eFormationFrameFlag
        {
            OnlyRead = 1
        }

        internal override void RegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.RegisterHandlers(ingmsg);

            // The same hash and handler are removed in UnRegisterHandlers; keep the two lists
            // matched when adding messages.
            ingmsg.RegisterHandler(SysUtil.StringToHash("CloseFormationUI"), HandleCloseMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.UnRegisterHandlers(ingmsg);

            ingmsg.UnRegisterHandler(SysUtil.StringToHash("CloseFormationUI"), HandleCloseMessage);
        }
        private void HandleCloseMessage(GUIMsg ingmsg)
        {
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Formation, false);
        }

        public override void Active()
        {
            base.Active();
            // Runs after base.Active, so the wrapped UI initialises on a frame that is already
            // active.
            CallWapperFunction("InitUI");
        }
    }
}
