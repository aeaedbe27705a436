using System.Collections.Generic;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Operation
{
    /// <summary>
    /// Input handler for moving placed buildings. Every building in the transforming state moves
    /// together: a drag that starts on one of them moves them all by the same whole-cell step, each
    /// one showing whether its new place is free. Tapping another building makes it the moved one.
    /// Other drags pan, two fingers zoom and rotate. The places reach the building data only where
    /// they are free; BuildingState sends or restores them when moving ends.
    /// </summary>
    class TranslateBuildingOperation : OperationMgr
    {
        private LogicObj curLogicObj;
        private LogicObj pressedBuilding;

        private Vector2 currentDragPos = Vector2.zero;
        private Vector2 lastDragPos = Vector2.zero;
        private Vector2 currentTwoPointDir = Vector2.zero;
        private Vector2 lastTwoPointDir = Vector2.zero;

        public TranslateBuildingOperation(LogicObj logicObj)
        {
            curLogicObj = logicObj;

            m_inputListener = new InputActionListener();
            m_inputListener.isValid = true;
            m_inputListener.inputActionCallBack = CaptureInputAction;
            m_inputListener.priority = InputActionPrior.PriorityMain;
            App.Instance.InputMgr.RegisterListener(m_inputListener);
            // The placement grid is shown while buildings are being moved.
            App.Instance.LogicSceneMgr.BuildGround();
        }

        /// <summary>
        /// The building the move started with, or the one tapped last.
        /// </summary>
        public LogicObj CurLogicObj
        {
            get { return curLogicObj; }
        }

        /// <summary>
        /// Buildings still being moved go back to normal; their places are left as they are.
        /// </summary>
        public override void Release()
        {
            App.Instance.InputMgr.UnRegisterListener(m_inputListener);
            if (App.Instance.GameStateMgr.CurrentState is BuildingState)
            {
                foreach (LogicObj building in GetMovingBuildings())
                {
                    building.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                }
            }
            App.Instance.LogicSceneMgr.DestroyGround();
        }

        private List<LogicObj> GetMovingBuildings()
        {
            return App.Instance.LogicSceneMgr.GetLogicObjsByState(LogicObjStateID.BuildingTransforming);
        }

        private bool IsMoving(LogicObj building)
        {
            return building != null && building.StateMgr.CurState is SampleBuildingTransformingState;
        }

        /// <summary>
        /// A tapped building that is not moving yet becomes the moved one; those moving before go
        /// back to normal. Buildings on their way to the bag are left alone.
        /// </summary>
        private void SelectBuilding(Vector2 screenPos)
        {
            LogicObj building = App.Instance.LogicSceneMgr.SelectBuilding(screenPos);
            if (building == null || IsMoving(building) || building.StateMgr.CurState is SampleBuildingToBagState)
            {
                return;
            }
            foreach (LogicObj moving in GetMovingBuildings())
            {
                moving.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
            }
            curLogicObj = building;
            curLogicObj.StateMgr.ChangeToState(LogicObjStateID.BuildingTransforming);
        }

        private void ExecuteMoveBuildings()
        {
            Vector3 v2 = App.Instance.LogicSceneMgr.GetTerrainInsect(currentDragPos);
            SampleBuildingDataComp dataComp = pressedBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            Vector3 target = BuildingOperationMgr.SnapToGrid(v2, dataComp);

            Vector3 current = pressedBuilding.DisplayObject.transform.position;
            Vector3 delta = new Vector3(target.x - current.x, 0, target.z - current.z);
            if (delta == Vector3.zero)
            {
                return;
            }

            // All moving buildings are placed first, so each is then checked against the others'
            // new places.
            List<LogicObj> buildings = GetMovingBuildings();
            foreach (LogicObj building in buildings)
            {
                building.DisplayObject.transform.position += delta;
            }

            DataSysBuildings dataSysBuildings = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
            foreach (LogicObj building in buildings)
            {
                SampleBuildingTransformingState state = building.StateMgr.CurState as SampleBuildingTransformingState;
                bool free = !App.Instance.LogicSceneMgr.IsForbidenBuild(building.DisplayObject.transform.position, building);
                state.CanSetBuilding = free;
                if (free)
                {
                    dataSysBuildings.TransformBuilding(building);
                }
            }
        }

        protected override void CaptureInputAction(InputAction inputAction)
        {
            NormalCamAI camAI = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;

            switch (inputAction.ActionID)
            {
                case InputActionID.ActionInputOnePointPress:
                    {
                        IA_OnePointPress press = inputAction as IA_OnePointPress;
                        this.lastDragPos = currentDragPos = press.startPosition;
                        LogicObj building = App.Instance.LogicSceneMgr.SelectBuilding(press.startPosition);
                        // Only a drag that starts on a moving building moves the buildings.
                        pressedBuilding = IsMoving(building) ? building : null;
                    }
                    break;
                case InputActionID.ActionInputOnePointDrag:
                    {
                        IA_OnePointDrag drag = inputAction as IA_OnePointDrag;
                        BuildingOperationMgr.StepDrag(ref lastDragPos, ref currentDragPos, drag.position);

                        if (pressedBuilding != null && IsMoving(pressedBuilding))
                        {
                            ExecuteMoveBuildings();
                        }
                        else
                        {
                            BuildingOperationMgr.ExecuteMoveCam(lastDragPos, currentDragPos);
                        }
                    }
                    break;
                case InputActionID.ActionInputOnePointClick:
                    {
                        camAI.PrepareLookScale();
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        this.lastTwoPointDir = currentTwoPointDir = Vector2.zero;
                        pressedBuilding = null;

                        IA_OnePointClick click = inputAction as IA_OnePointClick;
                        SelectBuilding(click.position);
                    }
                    break;
                case InputActionID.ActionInputOnePointDragExit:
                case InputActionID.ActionInputTwoPointDragExit:
                    {
                        camAI.PrepareLookScale();
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        this.lastTwoPointDir = currentTwoPointDir = Vector2.zero;
                        pressedBuilding = null;
                    }
                    break;
                case InputActionID.ActionInputTwoPointDrag:
                    {
                        IA_TwoPointDrag twoPointDrag = inputAction as IA_TwoPointDrag;
                        camAI.CamLookScale(Vector2.Distance(twoPointDrag.position0, twoPointDrag.position1));

                        // A zero direction marks the first two-finger frame and only sets the
                        // baseline.
                        if (currentTwoPointDir == Vector2.zero)
                        {
                            currentTwoPointDir = twoPointDrag.position1 - twoPointDrag.position0;
                        }
                        else
                        {
                            lastTwoPointDir = currentTwoPointDir;
                            currentTwoPointDir = twoPointDrag.position1 - twoPointDrag.position0;
                            CreateBuildingOperation.RotateCam(camAI, lastTwoPointDir, currentTwoPointDir);
                        }
                    }
                    break;
            }
        }
    }
}
