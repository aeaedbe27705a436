/*
 * Small banner frame for one adventure level: the caller sets mInstance before activation,
 * activation passes it to the view's SetConfig, and the close message hides the frame by its own
 * FrameID.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class AdventureLevelInfoFrame : GUIFrame
    {
        /// <summary>
        /// Public and unset by this class, so activating without assigning it passes null to
        /// SetConfig.
        /// </summary>
        public InstanceLevelConfig mInstance;
        public AdventureLevelInfoFrame(int zorder)
            : base(zorder)
        {
            mIsMiniBanner = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnAdventureLevelInfoCloseBtn"),
                OnAdventureLevelInfoCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            // Unregistering removes this frame's handler before calling the base, the reverse of
            // the order used when registering.
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnAdventureLevelInfoCloseBtn"),
                OnAdventureLevelInfoCloseBtn);
            base.UnRegisterHandlers(msgMgr);
        }

        void OnAdventureLevelInfoCloseBtn(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(FrameID, false);
        }

        public override void Active()
        {
            base.Active();

            // SetConfig runs after base activation, on every activation.
            CallWapperFunction("SetConfig", mInstance); 
        }
    }
}
