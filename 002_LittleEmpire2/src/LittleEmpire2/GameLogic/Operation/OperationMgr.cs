using LittleEmpire2.Base.InputManager;

namespace LittleEmpire2.GameLogic.Operation
{
    /// <summary>
    /// Base of the input modes of a scene. LogicSceneMgr holds one at a time (SetOpMgr), updates it
    /// every frame and releases it when another takes over. A mode registers m_inputListener with
    /// the input manager and receives the input actions in CaptureInputAction.
    /// </summary>
    public abstract class OperationMgr
    {
        protected InputActionListener m_inputListener;

        public virtual void Update()
        {
        }

        /// <summary>
        /// Unregisters the listener, so no input reaches a mode that was replaced.
        /// </summary>
        public virtual void Release()
        {
            if (m_inputListener != null)
            {
                App.Instance.InputMgr.UnRegisterListener(m_inputListener);
            }
        }

        protected virtual void CaptureInputAction(InputAction inputAction)
        {
        }
    }
}
