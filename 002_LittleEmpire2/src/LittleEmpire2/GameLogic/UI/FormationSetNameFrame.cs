/*
 * Hosts the dialog that names a saved formation. Callers set the static formationIndex before the
 * dialog opens. FormationSetName then saves the formation at that index under the given name
 * through the formation data system, and closes both this dialog and the formation list. A
 * CloseSetFormationNameUI message closes only this dialog.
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
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.UI
{
    class FormationSetNameFrame : GUIFrame
    {
       

		public FormationSetNameFrame(int frameId)
            : base(frameId)
        {
			instance = this;
            show_hero = true;
            use_top_space = false;
        }
		public static FormationSetNameFrame instance;
        /// <summary>
        /// This is the slot that FormationSetName saves into. It keeps its value between openings,
        /// so it must be set before each activation.
        /// </summary>
        public static int formationIndex = 0;
        internal override void RegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.RegisterHandlers(ingmsg);

			ingmsg.RegisterHandler(SysUtil.StringToHash("CloseSetFormationNameUI"), new GUIMsgMgr.GUIMsgHandler(HandleCloseMessage));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.UnRegisterHandlers(ingmsg);

			ingmsg.UnRegisterHandler (SysUtil.StringToHash ("CloseSetFormationNameUI"), new GUIMsgMgr.GUIMsgHandler (HandleCloseMessage));
        }
        private void HandleCloseMessage(GUIMsg ingmsg)
        {
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.FormationSetName, false);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI");
        }
		public static string formationName = string.Empty;
        public void FormationSetName(string name)
        {
            var df = App.Instance.DataSysMgr.GetDataSys(DataSysID.Formation) as DataSysFormantion;
            // The save is made before either window closes. It uses the current formationIndex and
            // passes the name as the last argument.
            df.SaveFormationToDisk(FormationSetNameFrame.formationIndex,null,name);
            // Closes the formation list as well as this dialog, so a successful save takes the
            // player out of both windows.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Formation, false);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.FormationSetName, false);
        }
    }
}
