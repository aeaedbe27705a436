/*
 * Two popup frames: one for the player's own profile and one for acting on another player.
 * PlayerInfoFrame fills its view through the wrapper and records the signature text when it opens.
 * On close it stores and sends the signature only if that text changed. PlayerInteractionFrame is
 * filled in by other frames through its public userId, userName and type fields, and it turns its
 * buttons into social requests whose kind depends on type. Both frames register each GUI message
 * by the hash of its name and unregister the same set.
 */
using System;
using Pathfinding.Serialization.JsonFx;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    class PlayerInfoFrame : GUIFrame
    {
        
        /// <summary>
        /// Assigned in the constructor, so it refers to the most recently constructed frame and
        /// stays null until one is built.
        /// </summary>
        public static PlayerInfoFrame instance = null;

        /// <summary>
        /// Signature text captured in Active; HandleClosePlayerInfoMsg compares the current text
        /// against it to decide whether anything was edited.
        /// </summary>
        private string canceledSign;

        public PlayerInfoFrame(int type)
            : base(type)
        {
            instance = this;
            IsPopup = true;

        }

        /// <summary>
        /// Each handler is keyed by the hash of its message name, and UnRegisterHandlers removes
        /// the same six pairs, so a message added here has to be removed there as well.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ClosePlayerInfoMsg"), HandleClosePlayerInfoMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ChangePasswordMsg"), HandleChangePasswordMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ChangeAccountMsg"), HandleChangeAccountMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ChangeHeadMsg"), HandleChangeHeadMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AdviseMsg"), HandleAdviseMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("SettingMsg"), HandleSettingMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ClosePlayerInfoMsg"), HandleClosePlayerInfoMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ChangePasswordMsg"), HandleChangePasswordMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ChangeAccountMsg"), HandleChangeAccountMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ChangeHeadMsg"), HandleChangeHeadMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AdviseMsg"), HandleAdviseMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SettingMsg"), HandleSettingMsg);
        }

        private void HandleSettingMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.Setting);
        }

        private void HandleAdviseMsg(GUIMsg msg)
        {
            CallWapperFunction("HandleAdvise", null);
        }

        private void HandleChangeHeadMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.ChangeHead);
        }

        private void HandleChangePasswordMsg(GUIMsg msg)
        {
        }

        //转换账号
        private void HandleChangeAccountMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Castle);

            // The flag is set before the Login state is queued as the waiting state, and both
            // happen before the switch to Loading with the "Login" scene, so they are in place
            // when Loading begins.
            GameLogic.GameState.LoginState.bUse3366 = true;
            App.Instance.GameStateMgr.PushWaitingState(GameLogic.GameState.GameStateID.Login, new GameLogic.GameState.LoginStateParam());

            GameLogic.GameState.LoadingStateParam param = new GameLogic.GameState.LoadingStateParam("Login", true);
            App.Instance.GameStateMgr.SwitchTo((int)GameLogic.GameState.GameStateID.Loading, param);
            App.Instance.NewbieGuideMgr.Shutdown();
        }
        public override void Active()
        {
            base.Active();
            Refresh();
            // Read after Refresh has called the wrapper's SetPlayerInfo, so it captures the text
            // as it stands once the frame has been filled.
            canceledSign = this.RootObject.GetComponent<PlayerInfoFrameWrapper>().Sign.text;
        }
        public void Refresh()
        {
            CallWapperFunction("SetPlayerInfo", null);
        }

        private void HandleClosePlayerInfoMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.PlayerInfo);

            string newSign = this.RootObject.GetComponent<PlayerInfoFrameWrapper>().Sign.text;
            // String.Compare with no options compares culture-sensitively, and two nulls compare
            // equal; zero means unchanged and nothing is sent. E.g. opening with "hi" and closing
            // with "hello" stores "hello" and sends one request.
            if (String.Compare(newSign,canceledSign)!= 0)
            {
                DataSysUser dUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
                // The new sign is written into the user data before the request is sent, because
                // the send call takes no arguments.
                dUser.user.userInfo.sign = newSign;

                HttpSocialSender.SendChangeSignRequset();
            }


            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }
    }


    class PlayerInteractionFrame : GUIFrame
    {
        public static PlayerInteractionFrame instance;

        /// <summary>
        /// Set by other frames, such as the mail content frame's social button; the delete, invite
        /// and visit requests use userId, and the mail compose path uses both fields.
        /// </summary>
        public long userId = 0;
        public string userName = string.Empty;
        //type=> 0:好友  //社交关系类型  0 -- 好友   1 -- 推荐好友    2 -- 添加好友   3 --黑名单 
        public int type = -1;
        public PlayerInteractionFrame(int type)
            : base(type)
        {
            instance = this;
            IsPopup = true;

        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {

            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("DeleteFriendMsg"), HandleDeleteFriendMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("InviteFriendMsg"), HandleInviteFriendMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("VisitFriendMsg"), HandleVisitFriendMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ClosePlayerInteractionMsg"), HandleClosePlayerInteractionMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("SendMailMsg"), HandleSendMailMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("DeleteFriendMsg"), HandleDeleteFriendMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("InviteFriendMsg"), HandleInviteFriendMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("VisitFriendMsg"), HandleVisitFriendMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ClosePlayerInteractionMsg"), HandleClosePlayerInteractionMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SendMailMsg"), HandleSendMailMsg);
        }

        private void HandleSendMailMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.MailCompose);
            // The compose frame is activated before it is fetched and cast, and only then is
            // originMail assigned: a new MailItem whose sender is this player.
            var frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.MailCompose) as LogicFrame.MailComposeFrame;

            frame.originMail = new GameLogic.Storage.Data.Mail.v0.MailItem();
            frame.originMail.SenderId = userId;
            frame.originMail.SenderName = userName;
        }

        private void HandleClosePlayerInteractionMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.PlayerInteraction);
        }
        /// <summary>
        /// type selects the request: 0 deletes the friend, 2 rejects their request and 3 removes
        /// them from the blacklist, while 1 and the default -1 send nothing. E.g. type 2 with
        /// userId 42 sends one reject request for 42.
        /// </summary>
        private void HandleDeleteFriendMsg(GUIMsg msg)
        {
            Logger.Log("HandleDeleteFriendMsgHandleDeleteFriendMsg");
            if(this.type == 0) //删除好友
            {
                HttpSocialSender.SendDeleteFriendRequset(userId);
            }
            else if (this.type == 2) //删除申请
            {
                HttpSocialSender.SendRejectInviteRequset(userId);
            }
            else if (this.type == 3) //从黑名单移除
            {
                HttpSocialSender.SendRemoveFromBlackListRequset(userId);
            }
        }


        private void HandleInviteFriendMsg(GUIMsg msg)
        {
            Logger.Log("HandleInviteFriendMsgHandleInviteFriendMsg");
            // Only types 1 (add) and 2 (accept) send a request; types 0, 3 and -1 do nothing.
            if(this.type == 1)//添加好友
            {
                HttpSocialSender.SendAddFriendRequset(userId);
            }
            else if(this.type == 2)//添加申请
            {
                HttpSocialSender.SendAgreeInviteRequset(userId);
            }
        }

        private void HandleVisitFriendMsg(GUIMsg msg)
        {
            Logger.Log("HandleVisitFriendMsgHandleVisitFriendMsg");

            // This frame closes first, then type is stored in the friends data before the visit
            // request goes out, and the store frame is pushed last.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.PlayerInteraction);

            DataSysFriends dataSysFriends = (DataSysFriends)App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends);
            dataSysFriends.UserinfoTyep = type;

            HttpSocialSender.SendVisitUserRequset(userId);
            App.Instance.GUIFrameMgr.PushStoreFrame();
        }


        public override void Active()
        {
            base.Active();

            // Passes type and userName to the wrapper as they stand at the moment Active runs.
            CallWapperFunction("InitPlayerInteractionFrame", type);
            CallWapperFunction("SetPlayerInteractionName", userName);
        }
        private void HandleOk(GUIMsg msg)
        {
        }

    }
}
