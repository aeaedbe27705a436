/*
 * Asks the player to confirm extending the friend list. OK sends the extend request and then hides
 * the frame; Cancel only hides it.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    class ExtendFriendFrame : GUIFrame
    {
        public static ExtendFriendFrame instance = null;

        public string strExpandFriendDesc = string.Empty;

        public ExtendFriendFrame(int id)
            : base(id)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            // Both handlers are registered here and removed as the same pair in
            // UnRegisterHandlers.
            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.ExtendFriendOkMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleExtendFriendOkMsg));

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.ExtendFriendCancelMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleExtendFriendCancelMsg));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.ExtendFriendOkMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleExtendFriendOkMsg));

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.ExtendFriendCancelMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleExtendFriendCancelMsg));
        }

        void HandleExtendFriendOkMsg(GUIMsg pMsg)
        {
            // The frame is hidden as soon as the send call returns.
            HttpSocialSender.SendExtendFriendRequset();

            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ExtendFriend);
        }

        void HandleExtendFriendCancelMsg(GUIMsg pMsg)
        {
            // Cancel sends no request.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ExtendFriend);
        }
    }	
}
