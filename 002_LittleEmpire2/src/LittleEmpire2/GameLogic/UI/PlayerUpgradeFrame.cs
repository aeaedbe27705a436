/*
 * A popup shown when the player levels up. InitUI stores the level and activates the frame, and
 * Active then passes that level to the wrapper. Closing the frame plays a sound. While a newbie
 * guide runs, closing can also show a dialog taken from the guide step's config, and that dialog's
 * callback moves to the city scene.
 */
using LittleEmpire2.GameLogic.DataSystem;

using LittleEmpire2.Base.Util;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.Base.Sound;
using Pathfinding.Serialization.JsonFx;
using LittleEmpire2.GameLogic.Storage.Data;

using com.zenmera.highlordserver.proto.config;

using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.UI
{
    public class PlayerUpgradeFrame : GUIFrame
    {
        public static PlayerUpgradeFrame instance = null;
        /// <summary>
        /// Set by InitUI(int) before activation and read by Active; it keeps its last value between
        /// showings.
        /// </summary>
        private int newLevel;
        private bool bShowUpgradeFlag;

        public PlayerUpgradeFrame(int id) : base(id)
        {
            instance = this;
            IsPopup = true;
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", newLevel);
        }

        public override void DeActive()
        {
            // The show flag is cleared on each DeActive, so GetShowUpgradeFlag returns false once
            // the frame has been hidden this way.
            SetShowUpgradeFlag(false);
            base.DeActive();
        }

        public void SetShowUpgradeFlag(bool bShow)
        {
            bShowUpgradeFlag = bShow;                       
        }

        public bool GetShowUpgradeFlag()
        {
            return bShowUpgradeFlag;
        }

        public void InitUI()
        {
            DataSysUser dSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);

            // Uses the level currently stored in the user data; e.g. a user at level 7 opens the
            // frame showing 7.
            InitUI(dSysUser.user.level);
        }

        public void InitUI(int newLevel)
        {
            this.newLevel = newLevel;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.PlayerUpgrade);
        }


        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("PlayerUpgradeCloseMsg"), HandleCloseUpgradePlayerMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("PlayerUpgradeCloseMsg"), HandleCloseUpgradePlayerMsg);
        }

        public void HandleCloseUpgradePlayerMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.PlayerUpgrade);
            App.Instance.SoundMgr.Play(AudioResources.bubble);

            if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null)
            {
                // The guide config is looked up by the current step number, and the dialog appears
                // only when its popText is non-empty.
                int guideID = App.Instance.NewbieGuideMgr.currentNewbieStep;
                PBGuideConf pGuideConf =  App.Instance.configMgr.GetGuideConf(guideID);
                if (!string.IsNullOrEmpty(pGuideConf.popText))
                {
                    string content = App.Instance.TextMgr.GetMutiText(pGuideConf.popText);

                    UICommon.ShowCommonDlg(content, NewbieGuideFun);
                }
            }            
        }
        

        public void NewbieGuideFun(bool flag)
        {
            // Skipped when the building state is already current; the flag argument is not read.
            if (!(App.Instance.GameStateMgr.CurrentState is BuildingState))
            {
                // Only a guide step of scenario 4 (the city state) leads to the city; other steps do
                // nothing here.
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mScenarioIndex == 4)
                {
                    // Building is queued as the waiting state before the switch to Loading with
                    // the "zhucheng" scene.
                    App.Instance.GameStateMgr.PushWaitingState((int)GameLogic.GameState.GameStateID.Building, new GameLogic.GameState.BuildingStateParam());

                    //切到城市场景
                    GameLogic.GameState.LoadingStateParam param = new GameLogic.GameState.LoadingStateParam("zhucheng", true);
                    App.Instance.GameStateMgr.SwitchTo((int)GameLogic.GameState.GameStateID.Loading, param);
                }
            }
        }

    }

}
