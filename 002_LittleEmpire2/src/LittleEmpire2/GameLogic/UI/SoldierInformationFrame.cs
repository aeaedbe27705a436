/*
 * Soldier detail popup. A caller stores a SoldierRecruitmentInfo in mSoldierRecruitmentInfo and
 * then activates the frame, and Active hands that object to the wrapper's
 * SoldierInformationFrameInit. A close message deactivates the frame and plays the bubble sound.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.UI
{
    class SoldierInformationFrame : GUIFrame
    {
        public static SoldierInformationFrame Instance = null;

        /// <summary>
        /// Read only in Active, so it must be assigned before activation; SoldierRecruitmentFrame
        /// sets it from the clicked item.
        /// </summary>
        public SoldierRecruitmentInfo mSoldierRecruitmentInfo;
    
        public SoldierInformationFrame(int id)
            : base(id)
        {
            Instance = this;
            AutoClose = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseSoldierInformationMsg"), HandleCloseSoldierInformation);
        }
    
        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseSoldierInformationMsg"), HandleCloseSoldierInformation);
        }

        public override void Active()
        {
            base.Active();
            // Passes whatever the field holds at activation time, including null if no caller set
            // it.
            CallWapperFunction("SoldierInformationFrameInit",mSoldierRecruitmentInfo);
        }

        private void HandleCloseSoldierInformation(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SoldierInformation, false);
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }

    }

}
