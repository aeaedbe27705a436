/*
 * Handles replies for social features: nearby players, friend and blacklist operations, invites,
 * help speed-up, user search, visiting a city, and icon or sign changes. Most handlers only pass
 * commonResponse to CommonResponseHandle.Handle on success and show the net error code on failure.
 * The nearby-player and find-user replies also fill data or frames. The visit reply closes frames
 * and switches game state through SwitchRole with a cloud transition.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    class HttpSocialHandle
    {
        public HttpSocialHandle()
        {
        }

        /// <summary>
        /// Empty body: friend list replies change nothing.
        /// </summary>
        public static void HandleGetFriendListResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBGetRandomUserMessage
        public static void HandleGetAroundPlayerListResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            // Random users are stored as nearby players.
            com.zenmera.highlordserver.proto.rpc.PBGetRandomUserMessage getAroundUserMessage = message.getRandomUser;
            if (getAroundUserMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getAroundUserMessage.commonResponse);
                DataSysFriends dataFriends = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
                // Rebuilt from scratch on each reply.
                dataFriends.AroundPlayers.Clear();//clear first and than set
                foreach (var item in getAroundUserMessage.response.users)
                {
                    AroundPlayerInfo data = new AroundPlayerInfo();
                    data.User = item;
                    // Keyed by user id with Dictionary.Add, so a repeated id in the reply throws.
                    dataFriends.AroundPlayers.Add(data.User.id, data);
                }
                // The frame is fetched through GUIFrameMgr and refreshed only after the dictionary
                // is complete.
                FriendsFrame friendFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Friends) as FriendsFrame;
                friendFrame.Refresh(1);
            }
            else
            {
                Logger.Log("error code:" + getAroundUserMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getAroundUserMessage.commonResponse.error);
            }
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBInviteFriendMessage
        public static void HandleAddFriendResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            // A successful invite only applies the common response; no frame is refreshed here.
            com.zenmera.highlordserver.proto.rpc.PBInviteFriendMessage addFriendMessage = message.inviteFriend;
            if (addFriendMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(addFriendMessage.commonResponse);
            }
            else
            {
                Logger.Log("error code:" + addFriendMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(addFriendMessage.commonResponse.error);
            }
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBDeleteFriendMessage
        public static void HandleDeleteFriendResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            // Same pattern as the invite reply: nothing beyond the common response changes on
            // success.
            com.zenmera.highlordserver.proto.rpc.PBDeleteFriendMessage getDeleteFriendMessage = message.deleteFriend;
            if (getDeleteFriendMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getDeleteFriendMessage.commonResponse);
            }
            else
            {
                Logger.Log("error code:" + getDeleteFriendMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getDeleteFriendMessage.commonResponse.error);
            }
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBFriendAddBlackMessage
        public static void HandleAddBlackListResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            // Blacklist replies follow the same apply-or-show-error pattern.
            com.zenmera.highlordserver.proto.rpc.PBFriendAddBlackMessage getAddBlackMessage = message.friendAddBlack;
            if (getAddBlackMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getAddBlackMessage.commonResponse);
            }
            else
            {
                Logger.Log("error code:" + getAddBlackMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getAddBlackMessage.commonResponse.error);
            }
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBFriendRemBlackMessage
        public static void HandleRemoveFromBlackListResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            // Same pattern as adding to the blacklist.
            com.zenmera.highlordserver.proto.rpc.PBFriendRemBlackMessage getDeleteBlackMessage = message.friendRemBlack;
            if (getDeleteBlackMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getDeleteBlackMessage.commonResponse);
            }
            else
            {
                Logger.Log("error code:" + getDeleteBlackMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getDeleteBlackMessage.commonResponse.error);
            }
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBVisitUserMessage
        public static void HandleVisitUserResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            com.zenmera.highlordserver.proto.rpc.PBVisitUserMessage getVisitUserMessage = message.visitUser;
            if (getVisitUserMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getVisitUserMessage.commonResponse);
                // The friends frame is closed only when leaving a BuildingState.
                if (App.Instance.GameStateMgr.CurrentState is BuildingState)
                {
                    App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Friends);
                }
                // Closes the adventure level info frame if it is open, whatever the current state.
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AdventureLevelInfo))
                {
                    App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AdventureLevelInfo);
                }
                // From an instance battle, the reply leads to the adventure chapter scene, not to
                // a city. The visited city's buildings are not stored on this path.
                if (Battle3DState.battleType == Battle3DState.EBattleType.eInstance)
                {
                    // SwitchRole is an intermediate state. It switches to switchToStateId with the
                    // given resource and transition style.
                    SwitchingStateParam param = new SwitchingStateParam();
                    param.resName = "InstanceChapterSelectScene";
                    param.switchToStateId = (int)GameStateID.AdventureChapter;
                    param.switchToStateParam = new GameStateParam();
                    param.switchingStyle = SwitchingStateParam.SwitchingStyle.Cloud;
                    App.Instance.GameStateMgr.SwitchTo(GameStateID.SwitchRole, param);
                }
                else
                {
                    SwitchingStateParam param = new SwitchingStateParam();
                    // Defaults to the player's own city and changes only when the city belongs to
                    // someone else.
                    param.switchToStateId = (int)GameStateID.Building;
                    // Another player's city is shown by the view-other state, which builds its
                    // buildings from mThisBuildings; the own city (the way back) by the city state.
                    DataSysLocalAccount localAccount = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
                    // Compares the city owner's id with the last logged-in account id.
                    // mThisBuildings is set before SwitchTo so the view-other state can read it.
                    if (getVisitUserMessage.commonResponse.city.userInfo.id != localAccount.GetLastLoginedAccountID())
                    {
                        (App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings).mThisBuildings = getVisitUserMessage.commonResponse.city.buildings;
                        param.switchToStateId = (int)GameStateID.ViewOther;
                    }
                    // The own-city and view-other targets load the same resource name.
                    param.resName = "zhucheng";
                    param.switchingStyle = SwitchingStateParam.SwitchingStyle.Cloud;

                    //回到主界面,restore the city camera
                    if(App.Instance.GameStateMgr.CurrentState.ID == (int)GameStateID.AdventureChapter)
                    {
                        // A direct cast, so in AdventureChapter the current camera AI must be an
                        // AdventureChapterCameraAI. MoveAway runs before the state switch starts.
                        Camera.AdventureChapterCameraAI cameraMode = (Camera.AdventureChapterCameraAI)App.Instance.LogicSceneMgr.GameCamera.CurCameraAI;
                        cameraMode.MoveAway();
                    }
                    
                    // Both the own-city and view-other targets go through the same SwitchRole
                    // call.
                    App.Instance.GameStateMgr.SwitchTo(GameStateID.SwitchRole, param);
                }
            }
            else
            {
                Logger.Log("error code:" + getVisitUserMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getVisitUserMessage.commonResponse.error);
            }
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBAgreeInviteMessage
        public static void HandleAgreeInviteResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            com.zenmera.highlordserver.proto.rpc.PBAgreeInviteMessage getAgreeInviteMessage = message.agreeInvite;
            if (getAgreeInviteMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getAgreeInviteMessage.commonResponse);
            }
            else
            {
                // Failure is only logged; unlike its sibling handlers, no error dialog is shown.
                Logger.Log("error code:" + getAgreeInviteMessage.commonResponse.error);
            }
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBRejectInviteMessage
        public static void HandleRejectInviteResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
            com.zenmera.highlordserver.proto.rpc.PBRejectInviteMessage getRejectInviteMessage = msg.rejectInvite;
            if (getRejectInviteMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getRejectInviteMessage.commonResponse);
            }
            else
            {
                Logger.Log("error code:" + getRejectInviteMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getRejectInviteMessage.commonResponse.error);
            }
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBHelpBuildingSpeedMessage
        public static void HandleHelpSpeedUpResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
            // Help speed-up replies only apply the common response.
            com.zenmera.highlordserver.proto.rpc.PBHelpBuildingSpeedMessage getSpeedUpMessage = msg.helpBuildingSpeed;
            if (getSpeedUpMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getSpeedUpMessage.commonResponse);
            }
            else
            {
                Logger.Log("error code:" + getSpeedUpMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getSpeedUpMessage.commonResponse.error);
            }
        }

        public static void HandleFindUserResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            com.zenmera.highlordserver.proto.rpc.PBFindUserMessage getFindUserMessage = message.findUser;
            if (getFindUserMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getFindUserMessage.commonResponse);
                // The frame is fetched before the null check and is used only when a user was
                // found.
                FindUserFrame userFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.FindUser) as FindUserFrame;
                // If the search returns no user, the frame is left as it was and no message is
                // shown.
                if (getFindUserMessage.response != null && getFindUserMessage.response.user != null)
                {
                    userFrame.userInfo = getFindUserMessage.response.user;
                    userFrame.UpdateFindUser();
                }
            }
            else
            {
                Logger.Log("error code:" + getFindUserMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getFindUserMessage.commonResponse.error);
            }
        }


        public static void HandleExtendFriendResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
            // Replies to enlarge the friend list only apply the common response.
            com.zenmera.highlordserver.proto.rpc.PBEnlargeFriendMessage getExpandFriendMessage = msg.enlargeFriend;
            if (getExpandFriendMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getExpandFriendMessage.commonResponse);
            }
            else
            {
                Logger.Log("error code:" + getExpandFriendMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getExpandFriendMessage.commonResponse.error);
            }
        }


        public static void HandleChangeHeadIconResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            com.zenmera.highlordserver.proto.rpc.PBChangeIconMessage changeIconMsg = message.changeIcon;
            if (changeIconMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(changeIconMsg.commonResponse);
                // The main UI refresh runs after CommonResponseHandle.Handle has processed the
                // reply.
                MainUIFrame.mThis.UpdateMainUIValue();
            }
            else
            {
                Logger.Log("error code:" + changeIconMsg.commonResponse.error);
                UICommon.ShowNetErrorCode(changeIconMsg.commonResponse.error);
            }
        }

        public static void HandleChangeSignResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
            // Sign change replies only apply the common response.
            com.zenmera.highlordserver.proto.rpc.PBChangeSignMessage getChangeSignMsg = msg.changeSign;
            if (getChangeSignMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(getChangeSignMsg.commonResponse);
            }
            else
            {
                Logger.Log("error code:" + getChangeSignMsg.commonResponse.error);
                UICommon.ShowNetErrorCode(getChangeSignMsg.commonResponse.error);
            }
        }
    }
}
