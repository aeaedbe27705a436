/*
 * Defines a frame that ESC can close and whose constructed instance is kept in the static Instance
 * field. While its handlers are registered, it listens for the XMessage GUI message. Its Active
 * adds nothing beyond the base activation.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.UI
{
	internal class RecuritPreviewFrame: GUIFrame
	{
		public static RecuritPreviewFrame Instance;

		public RecuritPreviewFrame(int depth) : base(depth)
		{
			Instance = this;
			CanESCClose = true;
		}

		#region GUIFrame
		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(HandleXMessage));
		}
		
		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(HandleXMessage));
		}
		#endregion GUIFrame

		private void HandleXMessage(GUIMsg msg)
		{
			// Messages that are not XGUIMsg end here.
			XGUIMsg xGuiMsg = msg as XGUIMsg;
			if (xGuiMsg == null)
			{
				return;
			}
		}

		public override void Active()
		{
			base.Active();
		}
	}
}
