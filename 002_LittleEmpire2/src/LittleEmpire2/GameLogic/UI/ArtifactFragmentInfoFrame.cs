/*
 * Shows details for one artifact fragment, using public Fragment and FragmentNum fields.
 * Activation asks the wrapper to refresh the UI, and one hashed XMessage handler is registered and
 * removed alongside the base handlers.
 */
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
namespace LittleEmpire2.GameLogic.UI
{
	internal class ArtifactFragmentInfoFrame : GUIFrame
	{
		public static ArtifactFragmentInfoFrame Instance;

		public com.zenmera.highlordserver.proto.view.PBViewArtifactFragment Fragment;

		public int FragmentNum;

		public ArtifactFragmentInfoFrame(int frameId) : base(frameId)
		{
			ArtifactFragmentInfoFrame.Instance = this;
			this.isLogicFrame = true;
		}

		static ArtifactFragmentInfoFrame()
		{
		}

		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			// Only one message name is hooked here; UnRegisterHandlers removes the same one.
			msgMgr.RegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(this.HandleXMessage));
		}

		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(this.HandleXMessage));
		}

		private void HandleXMessage(GUIMsg msg)
		{
			// The as-cast yields null for any other GUIMsg subtype, and the handler then returns
			// at once.
			XGUIMsg xGUIMsg = msg as XGUIMsg;
			if (xGUIMsg == null)
			{
				return;
			}
		}

		public override void Active()
		{
			base.Active();
			// The refresh follows base activation so the wrapper works on a frame that is already
			// active.
			this.CallWapperFunction("RefreshUI", null);
		}
	}
}
