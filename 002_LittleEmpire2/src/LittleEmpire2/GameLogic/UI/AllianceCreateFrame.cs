/*
 * Alliance-creation screen whose one registered message, CloseAllianceCreate, hides the frame.
 */
using UnityEngine;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceCreateFrame : GUIFrame
    {
        public static AllianceCreateFrame instance;

        public AllianceCreateFrame(int zorder)
            : base(zorder)
        {
            // Stored in the static instance so other code can reach the most recently constructed
            // frame.
            instance = this;
        }

        // RegisterHandlers
        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseAllianceCreate"),
               HandleCloseAllianceCreate);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            // Unregistering removes the same close handler that RegisterHandlers added, after the
            // base removes its own.
            base.UnRegisterHandlers(msgMgr);

            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseAllianceCreate"),
              HandleCloseAllianceCreate);
        }
 
        private void HandleCloseAllianceCreate(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceCreate);
        }

        void HandleCreateAlliance(GUIMsg msg)
        {
            
        }
    }
}
