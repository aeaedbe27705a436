/*
 * Plays a scenario described by a ScenarioConfig through the frame's wrapper. When the frame
 * closes, it tells the current game state that the scene is done. The config must be in m_config
 * before activation, because Active passes it straight to StartScenario. ESC cannot close this
 * frame, so the close message is the way out; the skip message is only forwarded to the wrapper.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class ScenarioFrame : GUIFrame
    {
        /// <summary>
        /// Its step field picks the battle callback on close: step 1 calls StartSceneMovieOver, and
        /// every other value calls EndSceneMovieOver.
        /// </summary>
        public LittleEmpire2.GameLogic.Conf.ScenarioConfig m_config;

        public ScenarioFrame(int level)
            : base(level)
        {
            CanESCClose = false;
            NeedMoucseFilterLayer = false;
            NeedFadeInOut = false;
        }

        #region GUIFrame

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);

            msgMgr.RegisterHandler(SysUtil.StringToHash("OnScenarioCloseBtn"), OnCloseBtn);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnScenarioSkipBtn"), OnSkipBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnScenarioCloseBtn"), OnCloseBtn);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnScenarioSkipBtn"), OnSkipBtn);

            base.UnRegisterHandlers(msgMgr);
        }

        #endregion GUIFrame

        public void OnCloseBtn(GUIMsg msg)
        {
            if (App.Instance.GameStateMgr.CurrentState is Battle3DState)
            {
                Battle3DState state = (Battle3DState)App.Instance.GameStateMgr.CurrentState;
                if (m_config.step == 1)
                {
                    state.StartSceneMovieOver();
                }
                else
                {
                    state.EndSceneMovieOver();
                }

            }
            // Checked separately from the battle case. In the building state, the main UI is
            // activated again before this frame is removed.
            if (App.Instance.GameStateMgr.CurrentState is BuildingState)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.MainUI);
            }
            App.Instance.GUIFrameMgr.DeActive(FrameID, false);
        }

        public void OnSkipBtn(GUIMsg msg)
        {
            // The frame stays open here; it closes only through the close message.
            CallWapperFunction("OnSkipBtn", null);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("StartScenario", m_config);
        }
    }
}
