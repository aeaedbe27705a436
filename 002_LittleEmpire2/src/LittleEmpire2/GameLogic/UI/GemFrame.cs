/*
 * Hosts the gem window and reports gem synthesis results. SendGemSynthesisMsg stores the level,
 * type and count, then sends the request. SynthesisSuccess later builds a toast from those stored
 * values, so it describes the most recent request. Activation rebuilds the bag list before the
 * wrapped UI runs Init.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.Operation;

using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
	class GemFrame : GUIFrame
	{
		public GemFrame(int frameId)
			: base(frameId)
		{
			instance = this;
			show_hero = true;
			needResBarType = ENeedResBarType.eNeed;

		}

		public static GemFrame instance = null;

		/// <summary>
		/// These fields hold the last request's values and are kept only to word the toast. A
		/// second request made before the reply overwrites them.
		/// </summary>
		private int mLastLevel = 0;
		private int mLastType = 0;
		private int mLastNum = 0;
		public void SynthesisSuccess()
		{
			// The stored type is passed one higher: a stored type of 0 reaches GetName as 1, with
			// the level cast to GlobalType.
			string lvl_str = GlobalTypeExtension.GetName((GlobalType)mLastLevel, (int)mLastType+1);
			// The localized template receives the count as its first argument and the level name
			// as its second.
			UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_693"), mLastNum.ToString(), lvl_str));
		}

		public void SendGemSynthesisMsg(int level, int type, int id, int num)
		{
			mLastLevel = level;
			mLastType = type;
			mLastNum = num;
			// num is not sent; only level, type and id go to the server.
			HttpItemSender.SendGemSynthesisRequset(level, type, id);
		}
		internal override void RegisterHandlers(GUIMsgMgr ingmsg)
		{
			base.RegisterHandlers(ingmsg);
			ingmsg.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
		}

		internal override void UnRegisterHandlers(GUIMsgMgr ingmsg)
		{
			base.UnRegisterHandlers(ingmsg);
			ingmsg.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
		}
		private void HandleXMessage(GUIMsg msg)
		{
			var cast_msg = msg as XGUIMsg;
			if (cast_msg == null)
			{
				return;
			}
		}
		public override void DeActive()
		{
			base.DeActive();
		}
		public override void Active()
		{
			base.Active();
			var data_sys_item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
			data_sys_item.ReBuildBagList();
			CallWapperFunction("Init");

		}
	}
}
