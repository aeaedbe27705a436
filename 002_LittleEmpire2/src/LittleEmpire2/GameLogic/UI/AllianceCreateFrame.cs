using UnityEngine;
using com.zenmera.framework.graphics3d;
using com.zenmera.framework.graphics3d.objects;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using com.zenmera.framework.graphics2d;
using LittleEmpire2.GameLogic.Flow;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.MsgStruct;
using com.zenmera.framework.service;
using LittleEmpire2.GameLogic.Network;
using LittleEmpire2.GameLogic.Network.Msg;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Alliance creation screen; this frame only handles closing, and the create request is sent
    /// from the crest-choice frame.
    /// </summary>
    class AllianceCreateFrame : GUIFrame
    {
        public static AllianceCreateFrame instance;

        public AllianceCreateFrame(int zorder)
            : base(zorder)
        {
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
            base.UnRegisterHandlers(msgMgr);

            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseAllianceCreate"),
              HandleCloseAllianceCreate);
        }
 
        private void HandleCloseAllianceCreate(GUIMsg msg)
        {
            // Closes only this frame without reopening the alliance list.
            App.Instance.GUIFrameMgr.DeActive((int)GUIFrameID.AllianceCreate);
        }

        void HandleCreateAlliance(GUIMsg msg)
        {
            
        }
    }
}
