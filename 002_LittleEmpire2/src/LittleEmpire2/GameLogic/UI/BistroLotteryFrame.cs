/*
 * Shows the results of a hero recruit. The public statics are filled outside this class. Active
 * asks the wrapper to build the view with InitUI, and a CloseUI message is passed straight back to
 * the wrapper. Handlers are keyed by name hashes and removed with the same strings.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Camera;

using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.UI
{
    class BistroLotteryFrame : GUIFrame
    {
        public static BistroLotteryFrame frame = null;
        public static List<PBViewUserReward> rewardItems = new List<PBViewUserReward>();
        /// <summary>
        /// True for the results of a real recruit, which offer another draw; false for a hero
        /// converted from souls.
        /// </summary>
        public static bool needContinue = false;
        /// <summary>
        /// Config id of the hero a soul conversion recruits, set before the request is sent.
        /// </summary>
        public static int curGetHeroId = 0;

        /// <summary>
        /// Stores itself in the static frame field, requests a mask and no resource bar, and leaves
        /// both last-GUI flags false.
        /// </summary>
        public BistroLotteryFrame(int assetId):base(assetId)
        {
            frame = this;
            needsMaskBG = true;
            removeLastGUIWhenActive = false;
            needResBarType = ENeedResBarType.eNotNeed;
            hideLastGUIWhenActive = false;
        }


        public static bool isFirstCome = true;
        public static int quitCount = 0;

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseUI"), HandleCloseUI);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseUI"), HandleCloseUI);
        }

        void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xmsg = (msg as XGUIMsg);
            if (xmsg == null)
                return;

        }

        /// <summary>
        /// The wrapper does the closing; this frame only forwards the message.
        /// </summary>
        void HandleCloseUI(GUIMsg msg)
        {
            CallWapperFunction("CloseUI", null);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }
    }
}
