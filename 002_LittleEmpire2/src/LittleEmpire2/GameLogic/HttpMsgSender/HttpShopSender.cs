/*
 * Static helpers that send shop requests. Each one builds a typed message with
 * HttpMessageBuilder.BuildCommonMessage, fills in its request fields, and wraps it in a new
 * PBBaseMessage. The wrapper is tagged with the matching action and its payload slot is set, then
 * it is passed to HttpMgr.Request and the send is logged. None of these methods passes a response
 * callback, and the instance constructor is empty because every member is static.
 */
using UnityEngine;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.rpc;

namespace LittleEmpire2.GameLogic.HttpMsgSender{
	public class HttpShopSender  {
		
		public HttpShopSender(){
				
				
		}

		/* 神秘商店兑换 */
		public static void MysteryShopExchangeRequest(int id){
			PBMysteryExchangeMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBMysteryExchangeMessage>();
			msg.request.gid = id;

			PBBaseMessage exmsg = new PBBaseMessage ();
			exmsg.action = PBBaseMessage.Action.MYSTERY_EXCHANGE;
			exmsg.mysteryExchange = msg;
			HttpMgr.Instance.Request(new HttpMsg(exmsg,false,false));
			
			Logger.Log ("SendMysteryShopExchangeRequest");
		}

		/* 神秘商店自动刷新请求 */
		public static void MysterShopAutoRefreshRequest(){
			// The user id comes from the cached user data system. If that system is missing or is
			// not a DataSysUser, the `as` cast yields null and the next line throws.
			DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

			PBMysteryAutoRefreshMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBMysteryAutoRefreshMessage>();
			msg.request.uid = user.user.userInfo.id;
			
			PBBaseMessage exmsg = new PBBaseMessage ();
			exmsg.action = PBBaseMessage.Action.MYSTERY_AUTOREFRESH;
			exmsg.mysteryAutoRefresh = msg;
			HttpMgr.Instance.Request(new HttpMsg(exmsg,false,false));
			
			Logger.Log ("SendMysteryShopAutoRefreshRequest: \t\t" + "uid: " + msg.request.uid);
		}

		/* 神秘商店手动刷新请求 */
		public static void MysteryShopRefreshRequest(){
			// Manual refresh sets no request fields beyond those BuildCommonMessage supplies.
			PBMysteryRefreshMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBMysteryRefreshMessage>();
			
			PBBaseMessage exmsg = new PBBaseMessage ();
			exmsg.action = PBBaseMessage.Action.MYSTERY_REFRESH;
			
			exmsg.mysteryRefresh = msg;
			HttpMgr.Instance.Request(new HttpMsg(exmsg,false,false));
			
			Logger.Log ("SendMysteryShopRefreshRequest");
		}
		/* 竞技场商店兑换 */
		public static void BattleShopExchangeRequest(int id){
			// Follows the same flow as the mystery shop exchange, but the goods id goes into an
			// arena shop message under the ARENASHOP_EXCHANGE action.
			PBArenaShopExchangeMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaShopExchangeMessage>();
			msg.request.gid = id;
			
			PBBaseMessage exmsg = new PBBaseMessage ();
			exmsg.action = PBBaseMessage.Action.ARENASHOP_EXCHANGE;
			exmsg.arenaShopExchange = msg;
			HttpMgr.Instance.Request(new HttpMsg(exmsg,false,false));
			
			Logger.Log ("SendBattleShopExchangeRequest");
		}
	}
}
