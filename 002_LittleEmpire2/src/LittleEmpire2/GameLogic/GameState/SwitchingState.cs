using UnityEngine;

namespace LittleEmpire2.GameLogic.GameState
{
    public class SwitchingStateParam : GameStateParam
    {
        public enum SwitchingStyle
        {
            Normal,
            Cloud,
        }

        public string resName;
        public int switchToStateId;
        public GameStateParam switchToStateParam;
        public SwitchingStyle switchingStyle;
        public int TargetFrameID = -1;
    }

    /// <summary>
    /// Switches scenes behind a mask: loads the scene named in the parameter, then enters the
    /// target state with its parameter.
    /// </summary>
    public class SwitchingState : GameState
    {
        private SwitchingStateParam m_Param;

        public SwitchingState(int iD) : base(iD)
        {
        }

        public override void Enter(GameStateParam param)
        {
            m_Param = param as SwitchingStateParam;
            Logger.Log("Switching State Begin: " + m_Param.resName + " (" + m_Param.switchingStyle + ")");
            if (!string.IsNullOrEmpty(m_Param.resName))
            {
                App.Instance.LogicSceneMgr.ClearLogicObjs(false);
                App.Instance.ResMgr.LoadLevel(m_Param.resName);
            }
        }

        public override void Update()
        {
            // The target state enters once the scene asked for has loaded (as LoadingState waits).
            if (m_Param == null || Application.isLoadingLevel)
            {
                return;
            }
            SwitchingStateParam param = m_Param;
            m_Param = null;
            // The task list's links name the state to enter as TargetFrameID.
            Mgr.SwitchTo(param.TargetFrameID >= 0 ? param.TargetFrameID : param.switchToStateId, param.switchToStateParam);
        }
    }
}
