using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Button bar of the city while buildings are being moved: move all, move a row, take one
    /// out of the bag, confirm or cancel. BuildingState switches the bar between its states; the
    /// buttons act on the current BuildingState.
    /// </summary>
    class CityMainUIFrame : GUIFrame
    {
        private const string STATE_TRANSFORM = "TransformState";
        private const string STATE_ALL_TRANSFORM = "ToAllTransformState";
        private const string STATE_SELECT_ROW = "ToSelectRowState";

        /// <summary>
        /// Wrapper method that shows the bar's current state; kept so the bar shows it again when
        /// it is opened after the state was set.
        /// </summary>
        private string mState = STATE_TRANSFORM;

        public CityMainUIFrame(int frameID) : base(frameID)
        {
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CityAllTransformMsg"), HandleAllTransformMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CitySelectRowMsg"), HandleSelectRowMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CityOutOfBagMsg"), HandleOutOfBagMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CityTransformOkMsg"), HandleTransformOkMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CityTransformCancelMsg"), HandleTransformCancelMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CityAllTransformMsg"), HandleAllTransformMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CitySelectRowMsg"), HandleSelectRowMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CityOutOfBagMsg"), HandleOutOfBagMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CityTransformOkMsg"), HandleTransformOkMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CityTransformCancelMsg"), HandleTransformCancelMsg);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction(mState);
        }

        /// <summary>
        /// One building is being moved.
        /// </summary>
        public void TransformState()
        {
            SetState(STATE_TRANSFORM);
        }

        /// <summary>
        /// Every building is being moved.
        /// </summary>
        public void ToAllTransformState()
        {
            SetState(STATE_ALL_TRANSFORM);
        }

        /// <summary>
        /// The row of the selected building is being moved.
        /// </summary>
        public void ToSelectRowState()
        {
            SetState(STATE_SELECT_ROW);
        }

        private void SetState(string state)
        {
            mState = state;
            CallWapperFunction(mState);
        }

        private BuildingState GetBuildingState()
        {
            return App.Instance.GameStateMgr.CurrentState as BuildingState;
        }

        private void HandleAllTransformMsg(GUIMsg msg)
        {
            BuildingState state = GetBuildingState();
            if (state != null)
            {
                state.AllObjToTransformState();
            }
        }

        private void HandleSelectRowMsg(GUIMsg msg)
        {
            BuildingState state = GetBuildingState();
            if (state != null)
            {
                state.ToSelectRowState();
            }
        }

        private void HandleOutOfBagMsg(GUIMsg msg)
        {
            BuildingState state = GetBuildingState();
            if (state != null)
            {
                state.OutOfBag();
            }
        }

        /// <summary>
        /// Keeps the new places: the buffered moves go to the server and the city returns to its
        /// normal operation, which closes this bar.
        /// </summary>
        private void HandleTransformOkMsg(GUIMsg msg)
        {
            BuildingState state = GetBuildingState();
            if (state != null)
            {
                Http_Building_Sender.SendBuildingTransformChangeRequest();
                state.ToNormalOperation();
            }
        }

        /// <summary>
        /// Puts every building back where it stood when moving began.
        /// </summary>
        private void HandleTransformCancelMsg(GUIMsg msg)
        {
            BuildingState state = GetBuildingState();
            if (state != null)
            {
                state.RestoreAllBuildingPos();
                state.ToNormalOperation();
            }
        }
    }
}
