/*
 * Static helpers that send friend and social requests. Each one builds a typed message with
 * HttpMessageBuilder.BuildCommonMessage, copies its arguments or cached user fields into the
 * request, and wraps it in a PBBaseMessage. The wrapper is tagged with the matching action and
 * payload slot, then queued through HttpMgr.Request. Three senders take nothing from the caller
 * and read what to send from the DataSysUser cache, so callers must update that cache first. Only
 * the blacklist-add sender can attach a response callback.
 */
using UnityEngine;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.rpc;

namespace LittleEmpire2.GameLogic.HttpMsgSender{
	internal class HttpSocialSender  {
		
		public HttpSocialSender(){
                         
                         
        }
        
        /*
        * 获取好友列表请求
        */
        public static void SendGetFriendListRequset()
        {
        }
        
         /*
        * 获取周边玩家列表请求
        */
        public static void SendGetAroundPlayerListRequset()
        {
        	// No request fields are set here beyond those BuildCommonMessage supplies.
        	PBGetRandomUserMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetRandomUserMessage>();
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.GET_RANDOM_USER;
            sendMsg.getRandomUser = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
        	
        	Logger.Log("SendGetAroundPlayerListRequset");
        }
        
         /*
        * 加入黑名单请求
        * long id 玩家Id
        */
        public static void SendAddBlackListRequset(long id, System.Action<PBBaseMessage> responseAction = null)
        {
        	PBFriendAddBlackMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBFriendAddBlackMessage>();
        	
        	msg.request.friendId = id;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.FRIENDADD_BLACK;
            sendMsg.friendAddBlack = msg;
        	
        	// This is the only sender in the class that forwards a callback into HttpMsg, so a
        	// caller can react to the reply. With the default null, no callback is given.
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, responseAction, false, false));
        	
        	Logger.Log("SendAddBlackListRequsetSendAddBlackListRequset");
        }
        
        /*
        * 移除玩家黑名单请求
        * long name 被移除黑名单的玩家Id
        */
        public static void SendRemoveFromBlackListRequset(long name)
        {
        	PBFriendRemBlackMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBFriendRemBlackMessage>();
        	
        	// Despite its name, the parameter is a player id of type long, and it is copied
        	// straight into friendId.
        	msg.request.friendId = name;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.FRIENDREM_BLACK;
            sendMsg.friendRemBlack = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
        	
        	Logger.Log("SendRemoveFromBlackListRequset");
        }
        
         /*
        * 添加好友请求
        * long friendId 玩家Id
        */
        public static void SendAddFriendRequset(long friendId)
        {
        	PBInviteFriendMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBInviteFriendMessage>();
        	
        	// The target player's id is sent as friendId, the same field the blacklist and delete
        	// requests use.
        	msg.request.friendId = friendId;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.INVITE_FRIEND;
            sendMsg.inviteFriend = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
        	
        	Logger.Log("SendAddFriendRequsetSendAddFriendRequset");
        }
        
        /*
        * 删除好友请求
        * long friendId 好友Id
        */
        public static void SendDeleteFriendRequset(long friendId)
        {
        	PBDeleteFriendMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBDeleteFriendMessage>();
        	
        	// This has the same shape as the add-friend request, differing only in message type
        	// and action.
        	msg.request.friendId = friendId;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.DELETE_FRIEND;
            sendMsg.deleteFriend = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
        	
        	Logger.Log("SendDeleteFriendRequsetSendDeleteFriendRequset");
        }
        
        /*
        * 访问玩家请求
        * long userId 玩家Id
        */
        public static void SendVisitUserRequset(long userId)
        {
        	PBVisitUserMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBVisitUserMessage>();
        	
        	// The visited player is identified by userId here, not friendId.
        	msg.request.userId = userId;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.VISITUSER;
            sendMsg.visitUser = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
        	
        	Logger.Log("SendVisitUserRequsetSendVisitUserRequset");
        }
        
        /*
        * 同意好友邀请请求
        * long inviter 邀请者Id
        */
        public static void SendAgreeInviteRequset(long inviter)
        {
        	PBAgreeInviteMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAgreeInviteMessage>();
        	
        	// The id of the player who sent the invitation goes into inviter; the reject request
        	// below has the same shape.
        	msg.request.inviter = inviter;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.AGREE_INVITE;
            sendMsg.agreeInvite = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
                    
             Logger.Log("SendAgreeInviteRequsetSendAgreeInviteRequset");
        }
        
        /*
        * 拒绝好友邀请请求
        * long inviter 邀请者Id
        */
        public static void SendRejectInviteRequset(long inviter)
        {
        	PBRejectInviteMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBRejectInviteMessage>();
        	
        	// Only the message type and action differ from the agree request; the inviter id is
        	// filled the same way.
        	msg.request.inviter = inviter;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.REJECT_INVIT;
            sendMsg.rejectInvite = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
                    
             Logger.Log("SendRejectInviteRequsetSendRejectInviteRequset");
        }
        
         /*
        * 好友帮助加速请求
        * long targetUserId 玩家Id
        * long buildingId 建筑Id
        */
        public static void SendHelpSpeedUpRequset(long targetUserId, long buildingId)
        {
        	PBHelpBuildingSpeedMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBHelpBuildingSpeedMessage>();
            // Both ids are needed: the target user owns the building, and buildingId picks the
            // building to speed up.
            msg.request.targetUserId = targetUserId;
            msg.request.buildingId = buildingId;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.HELP_BUILDINGSPEED;
            sendMsg.helpBuildingSpeed = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
                    
             Logger.Log("SendHelpSpeedUpRequsetSendHelpSpeedUpRequset");
        }
        
        /*
        * 查询玩家请求
        * string name 玩家名字
        */
        public static void SendFindUserRequset(string name)
        {
        	PBFindUserMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBFindUserMessage>();
        	
        	// The name is sent exactly as given, with no trimming or empty check, so an empty or
        	// null string goes out unchanged.
        	msg.request.name = name;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.FINDUSER;
            sendMsg.findUser = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
        	
        	Logger.Log("SendFindUserRequsetSendFindUserRequset");
        }
        
         /*
        * 扩充好友数量上限请求
        */
        public static void SendExtendFriendRequset()
        {
        	// As in the two senders below, the value to send is read from the cached user rather
        	// than passed in. A missing user data system makes the cast yield null and the
        	// following access throw.
        	DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        	PBEnlargeFriendMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBEnlargeFriendMessage>();
        	
        	// The server receives whatever addFriend holds at call time, so it must be set before
        	// calling.
        	msg.request.addFriendNum = user.user.addFriend;
        	
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.ENLARGEFRIEND;
            sendMsg.enlargeFriend = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
        	
        	Logger.Log("SendExtendFriendRequsetSendExtendFriendRequset");
        }
        
         /*
        * 更换头像请求
        */
        public static void SendChangeHeadIconRequset()
        {
        	DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        	PBChangeIconMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBChangeIconMessage>();
        	
        	// The new icon id is taken from the cached userInfo.icon and sent as gid, so the
        	// caller must store the chosen icon there first.
        	msg.request.gid = user.user.userInfo.icon;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.CHANGEICON;
            sendMsg.changeIcon = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
        	
        	Logger.Log("SendChangeHeadIconRequsetSendChangeHeadIconRequset");
        }
        
         /*
        * 修改签名请求
        */
        public static void SendChangeSignRequset()
        {
        	DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        	PBChangeSignMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBChangeSignMessage>();
        	
        	// The signature text is read from the cached userInfo.sign, so it must already hold
        	// the new value when this is called.
        	msg.request.sign = user.user.userInfo.sign;
        	
        	PBBaseMessage sendMsg = new PBBaseMessage();
            sendMsg.action = PBBaseMessage.Action.CHANGESIGN;
            sendMsg.changeSign = msg;
        	HttpMgr.Instance.Request(new HttpMsg(sendMsg, false, false));
        	
        	Logger.Log("SendChangeSignRequsetSendChangeSignRequset");
        }
	}
}
