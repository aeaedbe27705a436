/*
 * Banner frame for the server's sweep response: the caller sets mSweepResponse, activation hands
 * it to the view's SetData, and the close message hides the frame by its own FrameID.
 * IsInitialized lets outside code read and write the base class's mIsInitialized flag.
 */
using LittleEmpire2.Base.Util;
using com.zenmera.highlordserver.proto.rpc;


namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// completion result
    /// </summary>
    public class AdventureSweepResultFrame : GUIFrame
    {
        /// <summary>
        /// Starts null, so activating before a response is stored passes null to SetData.
        /// </summary>
        public PBInstanceSweepMessage.PBResponse mSweepResponse = null;

        public AdventureSweepResultFrame(int zorder)
            : base(zorder)
        {
            mIsMiniBanner = true;
        }

        /// <summary>
        /// A plain pass-through with no checks, so outside code can set or clear the initialized
        /// flag directly.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return mIsInitialized;
            }
            set
            {
                mIsInitialized = value;
            }
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AdventureSweepResultCloseBtn"),
                OnAdventureSweepResultCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            // This frame's handler is removed before the base unregisters its own, the reverse of
            // registration.
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AdventureSweepResultCloseBtn"),
                OnAdventureSweepResultCloseBtn);
            base.UnRegisterHandlers(msgMgr);
        }

        void OnAdventureSweepResultCloseBtn(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(FrameID, false);
        }

        public override void Active()
        {
            base.Active();
            // The stored response is handed to the view on every activation, after base
            // activation.
            CallWapperFunction("SetData", mSweepResponse); 
        }
    }
}
