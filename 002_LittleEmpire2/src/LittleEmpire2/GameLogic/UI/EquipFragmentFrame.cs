/*
 * Drives the equipment fragment window. Active shows the frame through the wrapper, and a close
 * message hides it and plays a click sound. Two public methods let other code open the frame or
 * tell the wrapper that a fragment synthesis succeeded.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    class EquipFragmentFrame : GUIFrame
    {
        public static EquipFragmentFrame instance = null;

        public EquipFragmentFrame(int id) : base(id)
        {
            instance = this;
            needClose = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.CloseEquipFragmentMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleCloseEquipFragment));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.CloseEquipFragmentMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleCloseEquipFragment));
        }

        public void EquipFragmentSynthesisSuccess()
        {
            // Forwards the success to the wrapper with no payload; what is displayed is left to
            // the wrapper.
            CallWapperFunction(UIMessageStr.EquipFragmentSynthesisSuccess, null);
        }

        public void ShowEquipFragmentFrame()
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipFragment);
        }

        void HandleCloseEquipFragment(GUIMsg pMsg)
        {
            // Hides the frame by its id rather than through this instance, then plays the bubble
            // sound.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EquipFragment, false);
            
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }

        public override void Active()
        {
            base.Active();

            CallWapperFunction(UIMessageStr.ShowEquipFragmentFrame, null);
        }
    }
}
