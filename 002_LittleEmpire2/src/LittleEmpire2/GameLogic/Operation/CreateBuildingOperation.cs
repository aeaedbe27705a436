/*
 * Handles input while a new building is being placed. A drag that starts on the new building moves
 * it across the snapped grid and flags whether it can be placed there; other drags pan the camera,
 * and two-finger drags zoom and rotate it. The constructor registers the input listener and builds
 * the placement ground, and Release unregisters the listener, returns the building to normal while
 * in BuildingState and destroys the ground, so the two must be paired. Grid snapping is shared
 * with BuildingOperationMgr.
 */
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;


namespace LittleEmpire2.GameLogic.Operation
{
    class CreateBuildingOperation : OperationMgr
    {
        /// <summary>
        /// Set on the first drag event of a gesture by hit-testing the new building; action 4
        /// resets it along with isFirstDrag.
        /// </summary>
        private bool isDraggingBuilding = false;
        private bool isFirstValidMove = true;

        /// <summary>
        /// The building being placed. It is public, and this class only reads it.
        /// </summary>
        public LogicObj createdBuilding;
        public LogicObj pressedBuilding;
        private Vector2 currentDragPos = Vector2.zero;
        /// <summary>
        /// Vector2.zero in currentTwoPointDir means no finger-pair direction has been recorded yet.
        /// </summary>
        private Vector2 currentTwoPointDir = Vector2.zero;

        private bool isFirstDrag = true;
        private Vector2 lastDragPos = Vector2.zero;
        private Vector2 lastTwoPointDir = Vector2.zero;
        public CreateBuildingOperation()
        {
            m_inputListener = new InputActionListener();
            m_inputListener.isValid = true;
            m_inputListener.inputActionCallBack = CaptureInputAction;
            m_inputListener.priority = 2;
            App.Instance.InputMgr.RegisterListener(m_inputListener);
            App.Instance.LogicSceneMgr.BuildGround();
        }
        public override void Release()
        {
            App.Instance.InputMgr.UnRegisterListener(m_inputListener);
            if (App.Instance.GameStateMgr.CurrentState is BuildingState)
            {
                if (createdBuilding != null)
                {
                    createdBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                }
            }
            App.Instance.LogicSceneMgr.DestroyGround();
        }

        /// <summary>
        /// Moves only when the press landed on the new building. Each step puts the building in the
        /// creating state and sets BtnFlag to whether the snapped spot is allowed; the first
        /// allowed spot of a drag becomes originalPos.
        /// </summary>
        void ExecuteMoveBuilding()
        {
            if (pressedBuilding == createdBuilding)
            {
                Vector3 v2 = App.Instance.LogicSceneMgr.GetTerrainInsect(currentDragPos);
                SampleBuildingDataComp dataComp = pressedBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                Vector3 v3 = BuildingOperationMgr.SnapToGrid(v2, dataComp);
                createdBuilding.DisplayObject.transform.position = v3;

                SampleBuildingCreatingState creatingState = pressedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingCreating) as SampleBuildingCreatingState;
                if (App.Instance.LogicSceneMgr.IsForbidenBuild(v3, createdBuilding))
                {
                    creatingState.BtnFlag = false;
                }
                else
                {
                    creatingState.BtnFlag = true;
                    if (isFirstValidMove)
                    {
                        dataComp.originalPos = v3;
                        isFirstValidMove = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same delta as ExecuteMoveCam with the sign flipped and tripled, so the camera moves with
        /// the finger instead of against it. Example: hits at x 10 then 12 give (2, 0) * 3 = (6,
        /// 0).
        /// </summary>
        void ExecuteMoveCamByBuilding()
        {
            Vector3 lastPoint = App.Instance.LogicSceneMgr.GetTerrainInsect(lastDragPos);
            Vector3 currentPoint = App.Instance.LogicSceneMgr.GetTerrainInsect(currentDragPos);
            Vector2 v = new Vector2(-lastPoint.x + currentPoint.x, -lastPoint.z + currentPoint.z);
            (App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI).CamMove(v * 3);
        }
        void ExecuteMoveCam()
        {
            Vector3 lastPoint = App.Instance.LogicSceneMgr.GetTerrainInsect(lastDragPos);
            Vector3 currentPoint = App.Instance.LogicSceneMgr.GetTerrainInsect(currentDragPos);
            Vector2 v = new Vector2(lastPoint.x - currentPoint.x, lastPoint.z - currentPoint.z);
            (App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI).CamMove(v);
        }

        /// <summary>
        /// Vector2.Angle is unsigned (0 to 180), so the z of the cross product supplies the
        /// direction: it is positive when turning counter-clockwise from last to current. Example:
        /// (1,0) to (0,1) gives 90 with z 1, so RotateCam(90); the reverse gives -90. Parallel
        /// directions give z 0 and rotate by minus the angle.
        /// </summary>
        internal static void RotateCam(NormalCamAI camAI, Vector2 lastTwoPointDir, Vector2 currentTwoPointDir)
        {
            float angle = Vector2.Angle(lastTwoPointDir, currentTwoPointDir);
            Vector3 cross = Vector3.Cross(new Vector3(lastTwoPointDir.x, lastTwoPointDir.y, 0), new Vector3(currentTwoPointDir.x, currentTwoPointDir.y, 0));

            if (cross.z > 0)
            {
                camAI.RotateCam(angle);
            }
            else
            {
                camAI.RotateCam(-angle);
            }
        }

        protected override void CaptureInputAction(InputAction inputAction)
        {
            switch (inputAction.ActionID)
            {
                case 3:
                    {
                        IA_OnePointDrag drag = inputAction as IA_OnePointDrag;
                        // The first step after a reset sets both positions to the touch, so the
                        // first pan is zero. After a press, last already holds the press start.
                        if (lastDragPos == Vector2.zero)
                        {
                            lastDragPos = currentDragPos = drag.position;
                        }
                        else
                        {
                            lastDragPos = currentDragPos;
                            currentDragPos = drag.position;
                        }

                        // Whether the gesture moves the building is fixed on its first drag event,
                        // so sliding off the building mid-drag keeps moving it.
                        if (isFirstDrag)
                        {
                            isFirstDrag = false;
                            isDraggingBuilding = App.Instance.LogicSceneMgr.IsSelectBuilding(drag.position, createdBuilding);
                        }

                        if (pressedBuilding != null && isDraggingBuilding)
                        {
                            ExecuteMoveBuilding();
                        }
                        else
                        {
                            ExecuteMoveCam();
                        }
                    }
                    break;
                case 5:
                    {
                        // pressedBuilding ends as createdBuilding when the press hits it, and null
                        // otherwise; drag positions start at the press point.
                        IA_OnePointPress press = inputAction as IA_OnePointPress;

                        pressedBuilding = App.Instance.LogicSceneMgr.SelectBuilding(press.startPosition);
                        lastDragPos = currentDragPos = press.startPosition;

                        if (App.Instance.LogicSceneMgr.IsSelectBuilding(press.startPosition ,createdBuilding))
                        {
                            pressedBuilding = createdBuilding;
                        }
                        else
                        {
                            pressedBuilding = null;
                        }
                    }
                    break;
                // Resets the zoom, drag and rotation baselines, and rearms isFirstValidMove and
                // isFirstDrag for the next gesture.
                case 4:
                    {
                        NormalCamAI camAI = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
                        camAI.PrepareLookScale();
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        this.lastTwoPointDir = currentTwoPointDir = Vector2.zero;
                        isFirstValidMove = true;
                        isFirstDrag = true;
                    }

                    break;
                case 1:
                    {
                        NormalCamAI camAI = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
                        camAI.PrepareLookScale();
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        this.lastTwoPointDir = currentTwoPointDir = Vector2.zero;
                    }
                    break;
                case 10:
                    {
                        break;
                    }
                case 12:
                    {
                        NormalCamAI camAI = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
                        IA_TwoPointDrag twoPointDrag = inputAction as IA_TwoPointDrag;
                        float distance = Vector2.Distance(twoPointDrag.position0, twoPointDrag.position1);
                        camAI.CamLookScale(distance);

                        // A zero direction means no baseline yet, so the first event only records
                        // one. Later events rotate by the signed angle between successive
                        // directions.
                        if (currentTwoPointDir == Vector2.zero)
                        {
                            currentTwoPointDir = twoPointDrag.position1 - twoPointDrag.position0;
                        }
                        else
                        {
                            lastTwoPointDir = currentTwoPointDir;
                            currentTwoPointDir = twoPointDrag.position1 - twoPointDrag.position0;
                            RotateCam(camAI, lastTwoPointDir, currentTwoPointDir);
                        }
                    }
                    break;
                case 13://缩放结束
                    {
                        NormalCamAI camAI = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
                        camAI.PrepareLookScale();
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        this.lastTwoPointDir = currentTwoPointDir = Vector2.zero;
                    }
                    break;
            }
        }
    }
}
