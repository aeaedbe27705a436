/*
 * Hosts the gem synthesis window. Activation rebuilds the bag list, clears the static
 * selectedGemId and then has the wrapped UI run RefreshUI, so each opening starts with no gem
 * selected. Closing the window opens the bag window. The statics curGem, s_synthesisNum and
 * selectedGemId hold the selection shared with other code.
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
	class GemSynthesisFrame : GUIFrame
	{
		public GemSynthesisFrame(int frameId)
			: base(frameId)
		{
			instance = this;
			show_hero = true;
		}
		public static GemSynthesisFrame instance;
		
		internal override void RegisterHandlers(GUIMsgMgr ingmsg)
		{
			base.RegisterHandlers(ingmsg);

			ingmsg.RegisterHandler(SysUtil.StringToHash("CloseGemSynthesis"), HandleCloseGemSynthesis);
		}
		internal override void UnRegisterHandlers(GUIMsgMgr ingmsg)
		{
			base.UnRegisterHandlers(ingmsg);

			ingmsg.UnRegisterHandler(SysUtil.StringToHash("CloseGemSynthesis"), HandleCloseGemSynthesis);
		}
		public override void Active()
		{
			base.Active();
			var data_sys_item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
			data_sys_item.ReBuildBagList();
			// Reset before RefreshUI so the UI does not show a gem left selected from an earlier
			// opening.
			GemSynthesisFrame.selectedGemId = 0;
			CallWapperFunction("RefreshUI");
		}

		private void HandleCloseGemSynthesis(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.GemSynthesis, false);
			App.Instance.GUIFrameMgr.Active(GUIFrameID.Bag);
		}
		
		public static com.zenmera.highlordserver.proto.view.PBViewGem curGem;
		/// <summary>
		/// Unlike selectedGemId, s_synthesisNum is not reset on activation, so a count chosen
		/// earlier carries over to the next opening.
		/// </summary>
		public static int s_synthesisNum = 1;//默认选择合成宝石的数量

		public static long selectedGemId = 0;

	}
}
