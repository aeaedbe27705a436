/*
 * Keeps a table of screen-flow states by id and drives whichever one is current. SwitchTo exits
 * the old state before entering the new one. Update and OnGUI go only to the current state. A
 * single pending switch can be parked for later.
 */
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.GameState
{
    /// <summary>
    /// Screen-flow state machine: one registered instance per state id, one current state. A
    /// waiting state is entered by the next SwitchToWaitingState, after a loading or switching
    /// state has done its work.
    /// </summary>
    public class GameStateMgr
    {
        private Dictionary<int, GameState> m_States = new Dictionary<int, GameState>();
        private GameState m_CurrentState;
        /// <summary>
        /// -1 means nothing waits; any negative id that is pushed also reads as nothing waiting.
        /// </summary>
        private int m_WaitingStateID = -1;
        private GameStateParam m_WaitingStateParam;

        public GameState CurrentState
        {
            get { return m_CurrentState; }
        }

        public void Start()
        {
        }

        /// <summary>
        /// A later state with the same ID replaces the earlier one in the table, and the replaced
        /// one is not released.
        /// </summary>
        public void Register(GameState state)
        {
            state.SetMgr(this);
            m_States[state.ID] = state;
        }

        public void SwitchTo(int id, GameStateParam param)
        {
            GameState next;
            // An unknown id logs and returns, leaving the current state active and not exited.
            if (!m_States.TryGetValue(id, out next))
            {
                Logger.LogError("Game state not registered: " + id);
                return;
            }
            if (m_CurrentState != null)
            {
                // Switching to the current id exits and then re-enters the same instance.
                m_CurrentState.Exit();
            }
            m_CurrentState = next;
            Logger.Log("Enter game state: " + next.GetType().Name);
            next.Enter(param);
        }

        /// <summary>
        /// Only one switch can wait; a second push before SwitchToWaitingState overwrites the
        /// first.
        /// </summary>
        public void PushWaitingState(int id, GameStateParam param)
        {
            m_WaitingStateID = id;
            m_WaitingStateParam = param;
        }

        /// <summary>
        /// Switches to the pushed state, if any; returns false when none waits.
        /// </summary>
        public bool SwitchToWaitingState()
        {
            if (m_WaitingStateID < 0)
            {
                return false;
            }
            int id = m_WaitingStateID;
            // Cleared before switching, so a state that pushes another during its Enter keeps that
            // push.
            m_WaitingStateID = -1;
            SwitchTo(id, m_WaitingStateParam);
            return true;
        }

        public void Update()
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.Update();
            }
        }

        public void OnGUI()
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.OnGUI();
            }
        }

        public void ShutDown()
        {
            // The current state exits before every state is released. The table is then emptied,
            // so states must be registered again after ShutDown.
            if (m_CurrentState != null)
            {
                m_CurrentState.Exit();
                m_CurrentState = null;
            }
            foreach (GameState state in m_States.Values)
            {
                state.Release();
            }
            m_States.Clear();
        }
    }

    /// <summary>
    /// Boot takes its value from GameStateID.Boot, so the two stay equal as ints.
    /// </summary>
    public enum EGameState
    {
        Boot = GameStateID.Boot,
    }
}
