/*
 * Alliance browsing screen: the find message sends a name search using the view wrapper's static
 * strName, the create message swaps this frame for the alliance-creation frame, and the close
 * message hides it.
 */
using UnityEngine;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceListFrame : GUIFrame
    {

        /// <summary>
        /// Set by the constructor, so other code reaches the most recently constructed list frame.
        /// </summary>
        public static AllianceListFrame instance = null ;      

        public AllianceListFrame(int zorder)
            : base(zorder)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        { 
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceListCloseMsg"),
               HandleCloseMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceListFind"),
               HandleFindMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceListCreate"),
               HandleCreateMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceListRefresh"),
               HandleRefreshMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            // Unregistering removes the same four handlers RegisterHandlers added, after the base
            // removes its own.
            base.UnRegisterHandlers(msgMgr);

            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceListCloseMsg"),
              HandleCloseMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceListFind"),
              HandleFindMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceListCreate"),
              HandleCreateMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceListRefresh"),
              HandleRefreshMessage);
        }

        private void HandleCloseMessage(GUIMsg msg)
        { 
          

            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceList);
        }

        private void HandleCreateMessage(GUIMsg msg)
        {

            // The creation frame is activated before the list frame is hidden.
            App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceCreate);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceList);
        }

        private void HandleRefreshMessage(GUIMsg msg)
        {  
           
           
        }

        private void HandleFindMessage(GUIMsg msg)
        {
            // The search term is taken from AllianceListFrameWrapper.strName, a static filled on
            // the view side, not from the incoming message.
            HttpAllianceSender.SendAllianceSearchNameRequset(AllianceListFrameWrapper.strName);        
        }
    }
}
