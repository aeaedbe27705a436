using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Table of a hero's abilities. The hero screens fill the values on the instance before
    /// opening it; the frame hands them to its wrapper when it opens.
    /// </summary>
    class HeroAttrDetailFrame : GUIFrame
    {
        public static HeroAttrDetailFrame Instance = null;

        /// <summary>
        /// Abilities with equipment counted: the values the table shows.
        /// </summary>
        public VALRORIO.Ability[] HeroFinalProps;
        public VALRORIO.Ability[] HeroBaseProps;
        public VALRORIO.Ability[] HeroBaseFinalProps;
        public VALRORIO.Ability[] HeroAddProps;
        public VALRORIO.Ability[] HeroTempProps;

        /// <summary>
        /// Attack range from the hero's warrior config.
        /// </summary>
        public float RangeOfGeneral;

        /// <summary>
        /// The hero's current values as the hero screen computed them.
        /// </summary>
        public float currentHp;
        public float ap;
        public float att;
        public float armor;

        public HeroAttrDetailFrame(int frameID) : base(frameID)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseHeroAttrDetailMsg"), HandleCloseMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroAttrDetailMsg"), HandleCloseMsg);
        }

        public override void Active()
        {
            base.Active();
            if (HeroFinalProps != null)
            {
                CallWapperFunction("SetAttrDetailValue", HeroFinalProps);
            }
            CallWapperFunction("SetAttackRange", RangeOfGeneral);
        }

        private void HandleCloseMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroAttrDetail, false);
        }
    }
}
