using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Confirm and cancel buttons shown over a building being placed. SampleBuildingCreatingState
    /// hands it the building and the menu object it shows.
    /// </summary>
    class BuildingMenuCreateFrame : GUIFrame
    {
        /// <summary>
        /// The new building being placed.
        /// </summary>
        public LogicObj bldgGameObj;

        /// <summary>
        /// Set while the building is only previewed: confirming then places nothing on the server.
        /// </summary>
        public bool bIsTempMode;

        /// <summary>
        /// The menu object the creating state instantiated over the building.
        /// </summary>
        public GameObject gameObject;

        public BuildingMenuCreateFrame(int frameID) : base(frameID)
        {
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ButtonCreateOk"), HandleCreateOk);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ButtonCreateCancel"), HandleCreateCancel);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ButtonCreateOk"), HandleCreateOk);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ButtonCreateCancel"), HandleCreateCancel);
        }

        /// <summary>
        /// Asks the server for the building at the place it was dropped and hides the menu; the
        /// server's answer turns the preview into the real building (BuildingState.BuildingCreate).
        /// </summary>
        private void HandleCreateOk(GUIMsg msg)
        {
            if (bldgGameObj == null)
            {
                return;
            }
            if (!bIsTempMode)
            {
                Http_Building_Sender.CreateBuildingRequest(bldgGameObj);
                if (gameObject != null)
                {
                    gameObject.SetActive(false);
                }
                return;
            }
            EndCreating();
        }

        private void HandleCreateCancel(GUIMsg msg)
        {
            if (bldgGameObj == null)
            {
                return;
            }
            EndCreating();
        }

        /// <summary>
        /// The city goes back to normal operation first, which ends the placing operation, and
        /// only then is the preview object destroyed.
        /// </summary>
        private void EndCreating()
        {
            BuildingState state = App.Instance.GameStateMgr.CurrentState as BuildingState;
            if (state != null)
            {
                state.ToNormalOperation();
            }

            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
            App.Instance.LogicSceneMgr.DestroyLogicObj(bldgGameObj.UnitID);
            bldgGameObj = null;
        }
    }
}
