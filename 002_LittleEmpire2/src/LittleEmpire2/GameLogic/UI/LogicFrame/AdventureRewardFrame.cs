/*
 * Small banner frame for an adventure reward: the caller stores an id in mID, activation passes it
 * to the view's SetInstanceID, and the close message hides the frame by its own FrameID.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class AdventureRewardFrame : GUIFrame
    {
        /// <summary>
        /// An int field defaulting to zero, so activating without setting it passes id 0 to the
        /// view.
        /// </summary>
        public int mID;
        public AdventureRewardFrame(int zorder)
            : base(zorder)
        {
            mIsMiniBanner = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnAdventureRewardCloseBtn"),
                OnAdventureRewardCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            // This frame's handler is removed before the base unregisters its own.
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnAdventureRewardCloseBtn"),
                OnAdventureRewardCloseBtn);
            base.UnRegisterHandlers(msgMgr);
        }

        void OnAdventureRewardCloseBtn(GUIMsg msg)
        {
            // Closing by FrameID hides whichever id this frame carries instead of a fixed one.
            App.Instance.GUIFrameMgr.DeActive(FrameID, false);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetInstanceID", mID); 
        }
    }
}
