/*
 * A minimal hero fight window. It registers one close message, hides itself by frame id when that
 * message arrives, and removes the handler again on unregistration.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    class FightHeroFrame : GUIFrame
    {
        /// <summary>
        /// Holds the most recently constructed frame; each construction overwrites it.
        /// </summary>
        public static FightHeroFrame instance = null;

        public FightHeroFrame(int id)
            : base(id)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.CloseFightHeroMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleCloseFightHeroMsg));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.CloseFightHeroMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleCloseFightHeroMsg));
        }

        void HandleCloseFightHeroMsg(GUIMsg pMsg)
        {
            // Uses the single-argument DeActive, unlike the frames here that pass false to it.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.FightHero);
        }
        
    }
}
