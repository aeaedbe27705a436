using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Shown when a hero has evolved: the hero's stats before and after the new star. The hero
    /// screen sets heroId before sending the evolve request; the answer opens this frame.
    /// </summary>
    class HeroEvolveConformFrame : GUIFrame
    {
        /// <summary>
        /// Id of the hero that evolves.
        /// </summary>
        public static long heroId = 0;

        public HeroEvolveConformFrame(int frameID) : base(frameID)
        {
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseHeroEvolveConformMsg"), HandleCloseMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroEvolveConformMsg"), HandleCloseMsg);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitHeroInfoUI");
        }

        private void HandleCloseMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroEvolveConform, false);
        }
    }
}
