/*
 * Hosts the gem selection window. On activation the item data system rebuilds the bag list, and
 * then the wrapped UI runs InitAllTables, so the tables are built from the rebuilt bag. The static
 * curEquip, filterType and selectIndex are filled by other frames before this one opens.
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

namespace LittleEmpire2.GameLogic.UI
{
	class GemChooseFrame : GUIFrame
	{
		public GemChooseFrame(int frameId)
			: base(frameId)
		{
			instance = this;

			show_hero = true;
		}
		public static GemChooseFrame instance = null;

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
		public override void Active()
		{
			base.Active();
			var data_sys_item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
			data_sys_item.ReBuildBagList();
			CallWapperFunction("InitAllTables");

		}
		/// <summary>
		/// GemInlayFrame sets these three fields. It copies curEquip and passes its own frame id as
		/// filterType in Active, and it copies the slot from a GemInlay message into selectIndex.
		/// </summary>
		public static com.zenmera.highlordserver.proto.view.PBViewEquip curEquip;
		public static int filterType;
		public static int selectIndex; 
	}
}
