using LittleEmpire2.GameLogic.UI;
using UnityEngine;

namespace LittleEmpire2.GameLogic.GameState
{
    /// <summary>
    /// Shows the loading frame while the scene named in LoadingStateParam loads, then enters the
    /// state that was pushed as waiting.
    /// </summary>
    public class LoadingState : GameState
    {
        private bool m_Loaded;

        public LoadingState(int iD) : base(iD)
        {
        }

        public override void Enter(GameStateParam param)
        {
            LoadingStateParam loadingParam = param as LoadingStateParam;
            Logger.Log("Loading State Begin: " + loadingParam.targetName);
            App.Instance.GUIFrameMgr.Active(GUIFrameID.Loading);
            // The logic objects of the scene left go with its objects.
            App.Instance.LogicSceneMgr.ClearLogicObjs(false);
            App.Instance.ResMgr.LoadLevel(loadingParam.targetName);
            m_Loaded = true;
        }

        public override void Update()
        {
            // The level is there from the end of the frame that asked for it.
            if (m_Loaded && !Application.isLoadingLevel)
            {
                m_Loaded = false;
                Mgr.SwitchToWaitingState();
            }
        }

        public override void Exit()
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Loading, false);
        }
    }
}
