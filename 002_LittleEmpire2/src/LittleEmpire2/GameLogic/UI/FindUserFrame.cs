/*
 * Searches for a user by name and sends friend requests. The find message reads the typed name
 * from the input label and sends a search request. userInfo holds the found user and is public for
 * other code to fill; UpdateFindUser hands it to the wrapper. The add-friend message sends a
 * request for userInfo's id.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.view;


namespace LittleEmpire2.GameLogic.UI
{
    class FindUserFrame : GUIFrame
    {
        public static FindUserFrame instance = null;

        /// <summary>
        /// Null until a search result is stored; HandleAddFriendMsg sends nothing while it is null.
        /// </summary>
        public PBViewUserSimple userInfo = null;

        public FindUserFrame(int id)
            : base(id)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(
               SysUtil.StringToHash(UIMessageStr.CloseFindUserMsg),
               new GUIMsgMgr.GUIMsgHandler(HandleCloseFindUserMsg));

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.AddFriendMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleAddFriendMsg));

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.FindUserMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleFindUserMsg));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
               SysUtil.StringToHash(UIMessageStr.CloseFindUserMsg),
               new GUIMsgMgr.GUIMsgHandler(HandleCloseFindUserMsg));

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.AddFriendMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleAddFriendMsg));

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.FindUserMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleFindUserMsg));
        }

        void HandleCloseFindUserMsg(GUIMsg pMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.FindUser);
        }

        public void UpdateFindUser()
        {
            // userInfo may be null here; the wrapper receives it as is.
            CallWapperFunction(UIMessageStr.UpdateFindUser, userInfo);
        }

        void HandleFindUserMsg(GUIMsg pMsg)
        {
            // Reads the label under the input rather than an input component, so the frame must
            // contain Anchor/Panel/InputName/Label.
            Transform trans = RootObject.transform.Find("Anchor/Panel/InputName/Label");
            UILabel labeInput = trans.gameObject.GetComponent<UILabel>();
            string strNeedSearchName = labeInput.text;
            // An empty or null name is only logged; no request goes out.
            if (string.IsNullOrEmpty(strNeedSearchName))
            {
                Logger.Log("User name is null");
                return;
            }
            HttpSocialSender.SendFindUserRequset(strNeedSearchName);
        }

        void HandleAddFriendMsg(GUIMsg pMsg)
        {
            if (userInfo == null)
            {
                Logger.Log("Can not find user!!!");
                return;
            }

            HttpSocialSender.SendAddFriendRequset(userInfo.id);
        }
    }
}
