/*
 * Drives the social window, which shows one of four lists from the friends data system: friends,
 * nearby players, friend requests and the block list. Most tab messages rebuild the list in place
 * through Refresh. The nearby-players tab instead sends a server request. Item messages copy the
 * chosen user's id and name, plus a list kind, onto the player interaction frame and then open it.
 * mLastFriendsType remembers the last tab shown, so reopening the window and the nearby-players
 * refresh both act on that tab.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.LogicObjs;

using LittleEmpire2.GameLogic.Operation;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class FriendsFrame : GUIFrame
    {
        /// <summary>
        /// Holds the tab index last passed to Refresh: 0 friends, 1 nearby players, 2 requests, 3
        /// block list. It starts at 1, so the first opening shows nearby players.
        /// </summary>
        private int mLastFriendsType = 1;


        public FriendsFrame(int frameId)
            : base(frameId)
        {
            // Each construction replaces the static instance that other code uses to reach this
            // frame.
            instance = this;
        }


        public static FriendsFrame instance = null;

        internal override void RegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.RegisterHandlers(ingmsg);
            // Every handler registered here is removed in UnRegisterHandlers under the same name
            // hash. A new message must be added to both lists.
            ingmsg.RegisterHandler(SysUtil.StringToHash("FriendsMsg"), HandleFriendsMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("AroundPlayersMsg"), HandleAroundPlayersMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("RequestMsg"), HandleRequestMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("BlackListMsg"), HandleBlackListMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("FriendInfoMsg"), HandleFriendInfoMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("AroundPlayerInfoMsg"), HandleAroundPlayerInfoMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("InviteUserInfoMsg"), HandleInviteUserInfoMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("BlackListInfoMsg"), HandleBlackListInfoMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("FindUserFrameMsg"), HandleFindUserFrameMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("CloseFriendsMsg"), HandleCloseFriendsMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("ExtendFrmMsg"), HandleExtendFrmMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("RefreshAroundUserMsg"), HandleRefreshAroundUserMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.UnRegisterHandlers(ingmsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("FriendsMsg"), HandleFriendsMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("AroundPlayersMsg"), HandleAroundPlayersMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("RequestMsg"), HandleRequestMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("BlackListMsg"), HandleBlackListMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("FriendInfoMsg"), HandleFriendInfoMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("AroundPlayerInfoMsg"), HandleAroundPlayerInfoMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("InviteUserInfoMsg"), HandleInviteUserInfoMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("BlackListInfoMsg"), HandleBlackListInfoMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("FindUserFrameMsg"), HandleFindUserFrameMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("CloseFriendsMsg"), HandleCloseFriendsMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("ExtendFrmMsg"), HandleExtendFrmMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("RefreshAroundUserMsg"), HandleRefreshAroundUserMsg);
        }

        private void HandleRefreshAroundUserMsg(GUIMsg ingmsg)
        {
            Logger.Log("HandleRefreshAroundUserMsg");
            // The request is sent only while the nearby-players tab is the one shown. On any other
            // tab this message does nothing.
            if (mLastFriendsType == 1)
            {
                HttpSocialSender.SendGetAroundPlayerListRequset();
            }
        }

        private void HandleExtendFrmMsg(GUIMsg ingmsg)
        {
            Logger.Log("HandleExtendFriendMsg");
            // Opens the extend-friends frame while the friends window stays active, unlike
            // FindUserFrameMsg, which closes it first.
            App.Instance.GUIFrameMgr.Active(GUIFrameID.ExtendFriend);
        }

        private void HandleFindUserFrameMsg(GUIMsg ingmsg)
        {
            Logger.Log("HandleFindUserFrameMsg");
            // The friends window is deactivated before the find-user frame is activated, so the
            // two are not open together.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Friends, false);
            App.Instance.GUIFrameMgr.Active(GUIFrameID.FindUser);
        }

        public override void Active()
        {
            base.Active();
            // Rebuilds whichever tab was shown when the window last closed, then has the UI update
            // the friend count.
            Refresh(mLastFriendsType);
			CallWapperFunction ("UpdateFriendNum");
        }

        /// <summary>
        /// Clears all four UI lists, then fills only the list for index, using the values of the
        /// matching dictionary. An index outside 0..3 leaves every list empty but is still stored.
        /// For example, Refresh(5) shows nothing, and the next Active calls Refresh(5) again.
        /// </summary>
        public void Refresh(int index)
        {
            var pDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
			// All four lists are cleared, not only the previous tab's, so items from another tab
			// are not left on screen after a switch.
			CallWapperFunction ("ClearFriends");
			CallWapperFunction ("ClearAroundPlayers");
			CallWapperFunction ("ClearInviteUsers");
			CallWapperFunction ("ClearBlackList");
            if (index == 0)
            {
                // Items are added in the dictionary's enumeration order; no sorting is done here.
                foreach (var info in pDataSys.Friends.Values)
                {
					CallWapperFunction ("AddFriendItem",info);
                }
            }
            else if (index == 1)
            {
                foreach (var info in pDataSys.AroundPlayers.Values)
                {
					CallWapperFunction ("AddAroundPlayerItem",info);
                }
            }
            else if (index == 2)
            {
                foreach (var info in pDataSys.InviteUsers.Values)
                {
					CallWapperFunction ("AddInviteUserItem",info);
                }
            }
            else if (index == 3)
            {
                foreach (var info in pDataSys.BlackList.Values)
                {
					CallWapperFunction ("AddBlackListItem",info);
                }
            }
            // Stored after filling, so the tab is remembered when the frame is closed and
            // reopened.
            mLastFriendsType = index;
        }

        private void HandleFriendsMsg(GUIMsg ingmsg)
        {
            Refresh(0);
        }
        private void HandleAroundPlayersMsg(GUIMsg ingmsg)
        {
            // Unlike the other tabs, this sends a request instead of calling Refresh. Nothing on
            // screen changes here, and mLastFriendsType is not updated.
            HttpSocialSender.SendGetAroundPlayerListRequset();
        }

        private void HandleRequestMsg(GUIMsg ingmsg)
        {
            Refresh(2);
        }
        private void HandleBlackListMsg(GUIMsg ingmsg)
        {
            Refresh(3);
        }

        //显示好友信息界面
        private void HandleFriendInfoMsg(GUIMsg ingmsg)
        {
            // Expects a FriendInfoMsg carrying friendinfo.User. Its id and name, plus the FRIEND
            // kind, are set on the shared interaction frame before that frame is activated, so
            // they are in place when it opens.
            var renmsg = ingmsg as FriendInfoMsg;
            PlayerInteractionFrame PlayerInteractionframe = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.PlayerInteraction) as PlayerInteractionFrame;

            PlayerInteractionframe.userId = renmsg.friendinfo.User.id;
            PlayerInteractionframe.type = PlayerInteractionType.FRIEND;
            PlayerInteractionframe.userName = renmsg.friendinfo.User.name;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.PlayerInteraction);
        }

        //显示好友信息界面
        private void HandleAroundPlayerInfoMsg(GUIMsg ingmsg)
        {
            // This is the same hand-off as for friends. It takes the user from
            // itemaroundplayerinfo and marks it AROUND.
            var renmsg = ingmsg as AroundPlayerInfoMsg;
            PlayerInteractionFrame PlayerInteractionframe = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.PlayerInteraction) as PlayerInteractionFrame;

            PlayerInteractionframe.userId = renmsg.itemaroundplayerinfo.User.id;
            PlayerInteractionframe.type = PlayerInteractionType.AROUND;
            PlayerInteractionframe.userName = renmsg.itemaroundplayerinfo.User.name;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.PlayerInteraction);
        }

        //申请好友信息界面
        private void HandleInviteUserInfoMsg(GUIMsg ingmsg)
        {
            // This is the same hand-off again, using invitePlayerInfo and the INVITE_USER kind.
            var renmsg = ingmsg as InviteUserInfoMsg;
            PlayerInteractionFrame PlayerInteractionframe = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.PlayerInteraction) as PlayerInteractionFrame;

            PlayerInteractionframe.userId = renmsg.invitePlayerInfo.User.id;
            PlayerInteractionframe.type = PlayerInteractionType.INVITE_USER;
            PlayerInteractionframe.userName = renmsg.invitePlayerInfo.User.name;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.PlayerInteraction);
        }

        //黑名单列表显示玩家信息
        private void HandleBlackListInfoMsg(GUIMsg ingmsg)
        {
            // This is the same hand-off again, using blackListInfo and the BLACK_USER kind.
            var renmsg = ingmsg as BlackListInfoMsg;
            PlayerInteractionFrame PlayerInteractionframe = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.PlayerInteraction) as PlayerInteractionFrame;

            PlayerInteractionframe.userId = renmsg.blackListInfo.User.id;
            PlayerInteractionframe.type = PlayerInteractionType.BLACK_USER;
            PlayerInteractionframe.userName = renmsg.blackListInfo.User.name;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.PlayerInteraction);
        }

        private void HandleCloseFriendsMsg(GUIMsg ingmsg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Friends, false);
        }
    }
}
