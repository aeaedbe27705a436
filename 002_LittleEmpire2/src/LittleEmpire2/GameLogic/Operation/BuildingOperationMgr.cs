/*
 * Turns touch input in building mode into three things: selecting buildings, moving placed
 * buildings, and panning, zooming and rotating the camera. BuildingOperationMgr registers an input
 * listener when it is built and unregisters it in Release. CaptureInputAction drops actions while
 * dialogs are open or the camera is busy, then dispatches the rest by action ID. A press records
 * which building the gesture started on. Drags then either move the selected building on the
 * snapped grid or pan the camera, and action 4 settles the building as selected or blocked. A
 * click tries a monster, a building, the terrain and the arena in turn, and
 * BuildingOperationSoundMgr picks the selection sound for each building type.
 */
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.UI;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.GameLogic.LogicObjs.Component;
using LittleEmpire2.Base.Sound;
namespace LittleEmpire2.GameLogic.Operation
{
    class BuildingOperationMgr : OperationMgr
    {
        /// <summary>
        /// Building chosen by the latest click. Drags and action 4 use it to decide what moves and
        /// what gets settled.
        /// </summary>
        public LogicObj selectedBuilding;
        /// <summary>
        /// Value selectedBuilding had before the latest selection, kept so it can be put back to
        /// normal; Release also resets it.
        /// </summary>
        public LogicObj lastSelectedBuilding;
        /// <summary>
        /// Building under the press that started the current gesture. A drag moves the selection
        /// only when this equals selectedBuilding, and making a selection clears it.
        /// </summary>
        private LogicObj pressedBuilding;

        private float currentTwoPointAngle;
        /// <summary>
        /// Last snapped position. A move sound is only considered when the snapped cell changes.
        /// </summary>
        private Vector3 lastMovePosition = new Vector3();
        private float lastTwoPointAngle;
        private BuildingOperationSoundMgr soundMgr;
        /// <summary>
        /// Time.time of the last move sound; together with MoveSoundInterval it allows at most one
        /// move sound every 0.1 s.
        /// </summary>
        private float lastMoveSoundTime;
        /// <summary>
        /// Stays true until the first allowed spot of a drag is written to originalPos; action 4
        /// sets it back to true.
        /// </summary>
        private bool isFirstValidMove = true;
        private const float MoveSoundInterval = 0.1f;

        /// <summary>
        /// Vector2.zero in lastDragPos means no drag step yet. Press, click and the other actions
        /// reset it so a new drag starts without a jump.
        /// </summary>
        private Vector2 currentDragPos = Vector2.zero;
        private Vector2 lastDragPos = Vector2.zero;

        /// <summary>
        /// Must be constructed while the current game state is a BuildingState, because the cast
        /// reads that state's sound manager. Registers CaptureInputAction at priority 2.
        /// </summary>
        public BuildingOperationMgr()
        {
            BuildingState buildingState = (BuildingState)App.Instance.GameStateMgr.CurrentState;
            soundMgr = buildingState.soundEffect;
            m_inputListener = new InputActionListener();
            m_inputListener.isValid = true;
            m_inputListener.inputActionCallBack = new InputActionListener.InputActionCallBack(this.CaptureInputAction);
            m_inputListener.priority = 2;
            App.Instance.InputMgr.RegisterListener(m_inputListener);
        }

        /// <summary>
        /// Input is unregistered first. Buildings are reset to normal only while the game is still
        /// in BuildingState; under any other state they are left as they are.
        /// </summary>
        public override void Release()
        {
            App.Instance.InputMgr.UnRegisterListener(m_inputListener);
            if (App.Instance.GameStateMgr.CurrentState is BuildingState)
            {
                if (selectedBuilding != null)
                {
                    selectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                }
                if (lastSelectedBuilding != null)
                {
                    lastSelectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                }
            }

        }

        /// <summary>
        /// Pans by the terrain-space difference between the previous and current touch points,
        /// using the x and z of the hits as the 2D move so the ground follows the finger. Example:
        /// hits at x 10 then 12 with the same z give v = (-2, 0). The current camera AI must be a
        /// NormalCamAI.
        /// </summary>
        internal static void ExecuteMoveCam(Vector2 lastDragPos, Vector2 currentDragPos)
        {
            Vector3 lastPoint = App.Instance.LogicSceneMgr.GetTerrainInsect(lastDragPos);
            Vector3 currentPoint = App.Instance.LogicSceneMgr.GetTerrainInsect(currentDragPos);
            Vector2 v = new Vector2(lastPoint.x - currentPoint.x, lastPoint.z - currentPoint.z);
            (App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI).CamMove(v);
        }

        /// <summary>
        /// On the first step (last still zero) both positions take the touch, so the first pan
        /// delta is zero; later steps shift current into last. A touch exactly at screen (0,0)
        /// reads as the unset marker.
        /// </summary>
        internal static void StepDrag(ref Vector2 lastDragPos, ref Vector2 currentDragPos, Vector2 position)
        {
            if (lastDragPos == Vector2.zero)
            {
                lastDragPos = currentDragPos = position;
            }
            else
            {
                lastDragPos = currentDragPos;
                currentDragPos = position;
            }
        }

        /// <summary>
        /// Snaps a terrain hit to the building grid. Coordinates are truncated toward zero, and on
        /// any axis where the footprint size is odd the position shifts back half a cell. Example:
        /// width 3 and x 12.7 give 12 - 0.5 = 11.5, while width 2 gives 12. Height governs z, and y
        /// is kept.
        /// </summary>
        internal static Vector3 SnapToGrid(Vector3 v2, SampleBuildingDataComp dataComp)
        {
            int gridWidth = dataComp.bWidth;
            int gridHeight = dataComp.bHeight;

            float disX;
            float disZ;

            if (gridWidth % 2 == 0)
            {
                disX = 0.0f;
            }
            else
            {
                disX = 0.5f;
            }

            if (gridHeight % 2 == 0)
            {
                disZ = 0.0f;
            }
            else
            {
                disZ = 0.5f;
            }

            return new Vector3((int)v2.x - disX, v2.y, (int)v2.z - disZ);
        }

        /// <summary>
        /// Converts the radian difference between two finger-pair angles to degrees, wraps it into
        /// [-180, 180], then folds it into [-90, 90], so swapping which finger comes first is not
        /// read as a half turn. Example: 3.0 and -3.0 rad give about 343.8, then -16.2 degrees; a 2
        /// rad difference gives 114.6, then -65.4.
        /// </summary>
        internal static float TwoPointTurnAngle(float currentTwoPointAngle, float lastTwoPointAngle)
        {
            float angle;
            angle = (currentTwoPointAngle - lastTwoPointAngle) * 57.2957795f;
            if (angle > 180)
            {
                angle -= 360;
            }
            else if (angle < -180)
            {
                angle += 360;
            }
            if (angle > 90)
            {
                angle -= 180;
            }
            else if (angle < -90)
            {
                angle += 180;
            }
            return angle;
        }

        /// <summary>
        /// A monster with a WanderWarrior component acts at random and consumes the click. A
        /// monster without that component falls through to the next handler.
        /// </summary>
        private bool ClickMonster(Vector2 screenPos)
        {
            LogicObj monster = App.Instance.LogicSceneMgr.SelectMonster(screenPos);
            if (monster != null)
            {
                WanderWarriorComp comp = monster.GetComp(LogicObjCompID.WanderWarrior) as WanderWarriorComp;
                if (comp != null)
                {
                    comp.RandomActing();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Clears selectedBuilding before the checks, so the same-building branch is not entered.
        /// The call puts the previous building back to normal, moves it back to originalPos if its
        /// spot is forbidden, and returns false.
        /// </summary>
        public bool SelectNoneBuilding()
        {
            lastSelectedBuilding = selectedBuilding;
            selectedBuilding = null;
            
            //如果是同一个建筑
            if (selectedBuilding == lastSelectedBuilding && selectedBuilding != null)
            {
                //如果这个建筑正处于被改变场景状态，就转换成正常状态
                if (lastSelectedBuilding.StateMgr.CurState is SampleBuildingSelectedState)
                {
                    lastSelectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                    selectedBuilding = null;
                }
                else
                {
                    if (IsInvalidTransforming(lastSelectedBuilding))
                    {
                        return true;
                    }

                    SampleBuildingDataComp dataComp = lastSelectedBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                    dataComp.mSelectable = true;
                    dataComp.mMovable = false;
                    soundMgr.PlaySelectionSound((GlobalType)dataComp.viewData.type);
                    lastSelectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingSelected);
                }
                
                pressedBuilding = null;
                return true;
            }

            //如果存在上一次选择的建筑，就要判断这次选择意味着什么
            if (lastSelectedBuilding != null)
            {
                //切回正常状态上次选择的建筑
                lastSelectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                // A building left on a forbidden spot is moved back to originalPos and persisted.
                // A zero originalPos means no allowed position was recorded, and the building then
                // stays where it is.
                if (App.Instance.LogicSceneMgr.IsForbidenBuild(lastSelectedBuilding.DisplayObject.transform.position, lastSelectedBuilding))
                {
                    SampleBuildingDataComp dataComp = lastSelectedBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                    if (dataComp.originalPos != Vector3.zero)
                    {
                        lastSelectedBuilding.DisplayObject.transform.position = dataComp.originalPos;
                        DataSysBuildings dataSysBuildings = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                        dataSysBuildings.TransformBuilding(lastSelectedBuilding);
                    }
                }
            }

            if (selectedBuilding != null)
            {
                SampleBuildingDataComp dataComp = selectedBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                dataComp.mSelectable = true;
                dataComp.mMovable = false;

                if (dataComp.viewData.type == (int)GlobalType.BUILDING_MATERIALCOLLETE
                && dataComp.Owner.StateMgr.CurState is SampleBuildingProduceCompleteState)
                {
                    HarvestSelectMsg msg = new HarvestSelectMsg("HarvestSelectMsg");
                    msg.logicObj = selectedBuilding;
                    App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
                }
                else
                {
                    selectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingSelected);
                    soundMgr.PlaySelectionSound((GlobalType)dataComp.viewData.type);
                }

                pressedBuilding = null;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Picks the building under the click and resolves it against the previous selection.
        /// Clicking the selected building again toggles it off, and clicking a building that is
        /// still being moved re-selects it unless its spot is blocked. Otherwise the previous
        /// building is settled and the new one selected. A material collector with finished
        /// production instead gets a harvest message. Returns true when a building was hit, and
        /// false on empty ground after deselecting.
        /// </summary>
        private bool SelectBuilding(Vector2 screenPos)
        {
            lastSelectedBuilding = selectedBuilding;
            selectedBuilding = App.Instance.LogicSceneMgr.SelectBuilding(screenPos);
            //如果是同一个建筑
            if (selectedBuilding == lastSelectedBuilding && selectedBuilding != null)
            {
                //如果这个建筑正处于被改变场景状态，就转换成正常状态
                if (lastSelectedBuilding.StateMgr.CurState is SampleBuildingSelectedState)
                {
                    lastSelectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                    selectedBuilding = null;
                }
                else
                {
                    // A building being moved onto a blocked spot keeps its transforming state, so
                    // clicking it cannot confirm the placement.
                    if (IsInvalidTransforming(lastSelectedBuilding))
                    {
                        return true;
                    }

                    SampleBuildingDataComp dataComp = lastSelectedBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                    dataComp.mSelectable = true;
                    dataComp.mMovable = false;
                    soundMgr.PlaySelectionSound((GlobalType)dataComp.viewData.type);
                    lastSelectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingSelected);
                }
                
                pressedBuilding = null;
                return true;
            }

            //如果存在上一次选择的建筑，就要判断这次选择意味着什么
            if (lastSelectedBuilding != null)
            {
                //切回正常状态上次选择的建筑
                lastSelectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                if (App.Instance.LogicSceneMgr.IsForbidenBuild(lastSelectedBuilding.DisplayObject.transform.position, lastSelectedBuilding))
                {
                    SampleBuildingDataComp dataComp = lastSelectedBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                    if (dataComp.originalPos != Vector3.zero)
                    {
                        lastSelectedBuilding.DisplayObject.transform.position = dataComp.originalPos;
                        DataSysBuildings dataSysBuildings = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                        dataSysBuildings.TransformBuilding(lastSelectedBuilding);
                    }
                }
            }

            if (selectedBuilding != null)
            {
                SampleBuildingDataComp dataComp = selectedBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                dataComp.mSelectable = true;
                dataComp.mMovable = false;

                // A material collector with finished production is harvested through the GUI
                // message instead: no selection state or sound is applied, though it stays in
                // selectedBuilding.
                if (dataComp.viewData.type == (int)GlobalType.BUILDING_MATERIALCOLLETE
                && dataComp.Owner.StateMgr.CurState is SampleBuildingProduceCompleteState)
                {
                    HarvestSelectMsg msg = new HarvestSelectMsg("HarvestSelectMsg");
                    msg.logicObj = selectedBuilding;
                    App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
                }
                else
                {
                    selectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingSelected);
                    soundMgr.PlaySelectionSound((GlobalType)dataComp.viewData.type);
                }

                // With pressedBuilding cleared, a following drag pans the camera until a new press
                // lands on the selection.
                pressedBuilding = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only for a building in the transforming state whose spot is flagged as not
        /// placeable; any other state gives false.
        /// </summary>
        private bool IsInvalidTransforming(LogicObj building)
        {
            SampleBuildingTransformingState transformingState = building.StateMgr.CurState as SampleBuildingTransformingState;
            if (transformingState != null)
            {
                return transformingState.CanSetBuilding == false;
            }
            return false;
        }

        /// <summary>
        /// Ignored while the camera moves on its own. Hitting the arena advances the newbie guide
        /// if it is at step 10, 12 or 16, plays the placing sound, and switches through the
        /// SwitchRole state to AdventureChapter with chapter parameter 0 and the named scene
        /// resource.
        /// </summary>
        private bool SelectArena(Vector2 screenPos)
        {
            NormalCamAI camAI = (App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI);
            if (!camAI._autoMoveCam)
            {
                LogicObj arena = App.Instance.LogicSceneMgr.SelectObj(screenPos, (int)GlobalType.Arena);
                if (arena != null)
                {
                    if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null)
                    {
                        if (App.Instance.NewbieGuideMgr.currentNewbieStep == 10 || App.Instance.NewbieGuideMgr.currentNewbieStep == 12 || App.Instance.NewbieGuideMgr.currentNewbieStep == 16)
                        {
                            App.Instance.NewbieGuideMgr.NextStep();
                        }
                        
                    }
                    App.Instance.SoundMgr.Play(AudioResources.build_placing, false, false);
                    SwitchingStateParam switchParam = new SwitchingStateParam();
                    switchParam.resName = "InstanceChapterSelectScene";
                    switchParam.switchToStateId = GameStateID.AdventureChapter;
                    switchParam.switchToStateParam = new AdventureChapterStateParam(0);
                    switchParam.switchingStyle = SwitchingStateParam.SwitchingStyle.Normal;

                    App.Instance.GameStateMgr.SwitchTo(GameStateID.SwitchRole, switchParam);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns false while the common dialog or the net wait frame is open. Only the first
        /// object of the city terrain type is hit-tested, and with none present hit stays false. A
        /// hit opens the hero altar frame.
        /// </summary>
        private bool SelectTerrain(Vector2 screenPos)
        {
            if (CommonDialogFrame.instance.IsActived || NetWaitUIFrame.mThis.IsActived)
            {
                return false;
            }

            bool hit = false;
            NormalCamAI camAI = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
            if (!camAI._autoMoveCam)
            {
                List<LogicObj> terrains = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.CityTerrainType);
                if (terrains.Count > 0)
                {
                    hit = App.Instance.LogicSceneMgr.HitObj(screenPos, terrains[0]);
                }
                if (hit)
                {
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroAltar);
                }
            }
            return hit;
        }

        /// <summary>
        /// Runs on each drag step while the selected building is held. Shows the placement grounds,
        /// snaps the hit point, moves the building and puts it in the transforming state. A
        /// forbidden spot sets CanSetBuilding to false; an allowed one sets it to true and persists
        /// the move.
        /// </summary>
        private void ExecuteMoveBuilding()
        {
            if (selectedBuilding != null)
            {
                ((BuildingState)(App.Instance.GameStateMgr.CurrentState)).ShowAllBuildingsGrounds();
                App.Instance.LogicSceneMgr.BuildGround();
                Vector3 v2 = App.Instance.LogicSceneMgr.GetTerrainInsect(currentDragPos);
                SampleBuildingDataComp dataComp = selectedBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                Vector3 v3 = SnapToGrid(v2, dataComp);

                bool v4 = false;
                // v4 records whether the snapped cell changed, so holding still inside one cell
                // plays no sound.
                if (lastMovePosition != v3)
                {
                    lastMovePosition = v3;
                    v4 = true;
                }

                selectedBuilding.DisplayObject.transform.position = v3;
               
                SampleBuildingTransformingState transformingState = selectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingTransforming) as SampleBuildingTransformingState;
                if (App.Instance.LogicSceneMgr.IsForbidenBuild(v3, selectedBuilding))
                {
                    transformingState.CanSetBuilding = false;
                    // A sound plays only when the cell changed and at least 0.1 s have passed
                    // since the last move sound.
                    if (v4 && Time.time - lastMoveSoundTime >= MoveSoundInterval)
                    {
                        App.Instance.SoundMgr.Play(AudioResources.bad_move, false, true);
                        lastMoveSoundTime = Time.time;
                    }
                }
                else
                {
                    transformingState.CanSetBuilding = true;
                    DataSysBuildings dataSysBuildings = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                    dataSysBuildings.TransformBuilding(selectedBuilding);

                    if (v4 && Time.time - lastMoveSoundTime >= MoveSoundInterval)
                    {
                        App.Instance.SoundMgr.Play(AudioResources.good_move, false, true);
                        lastMoveSoundTime = Time.time;
                    }

                    // originalPos becomes the first allowed spot of this drag; selection handling
                    // uses it to restore a building left on a forbidden spot.
                    if (isFirstValidMove)
                    {
                        dataComp.originalPos = v3;
                        isFirstValidMove = false;
                    }
                }
            }
        }

        protected override void CaptureInputAction(InputAction inputAction)
        {
            //如果正处于断线重连弹窗显示状态，就不能操作，（这个时候除了显示当前的UI无法对其他的UI进行操作）
            if (CommonDialogFrame.instance.IsActived || NetWaitUIFrame.mThis.IsActived)
            {
                return;
            }

            NormalCamAI camAI = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
            //镜头目标到达中， 不能操作
            if (camAI._autoMoveCam)
            {
                return;
            }

            // Actions are also dropped while the camera is surrounding. In the paused surround
            // state only action 1 gets through.
            if (camAI.CurrentSurroundingState != NormalCamAI.SurroundState.NotSurrounding && camAI.CurrentSurroundingState != NormalCamAI.SurroundState.Pause)
            {
                return;
            }

            if (camAI.CurrentSurroundingState == NormalCamAI.SurroundState.Pause && inputAction.ActionID != 1)
            {
                return;
            }

            switch (inputAction.ActionID)
            {
                // One-point drag resets the rotation baseline, then moves the building only if
                // this gesture's press landed on the current selection; otherwise it pans the
                // camera.
                case 3:
                    {
                        this.currentTwoPointAngle = this.lastTwoPointAngle = 0;
                        camAI.PrepareLookScale();
                        IA_OnePointDrag drag = inputAction as IA_OnePointDrag;
                        StepDrag(ref lastDragPos, ref currentDragPos, drag.position);
                        if (selectedBuilding != null && pressedBuilding == selectedBuilding)
                        {
                            ExecuteMoveBuilding();
                        }
                        else
                        {
                            ExecuteMoveCam(lastDragPos, currentDragPos);
                        }
                    }
                    break;
                // One-point press clears the drag state and records the building under the start
                // point, preferring the selected building when its hit test succeeds.
                case 5:
                    {
                        this.currentTwoPointAngle = this.lastTwoPointAngle = 0;

                        this.lastDragPos = currentDragPos = Vector2.zero;
                        camAI.PrepareLookScale();

                        IA_OnePointPress press = inputAction as IA_OnePointPress;

                        if (App.Instance.LogicSceneMgr.IsSelectBuilding(press.startPosition, selectedBuilding))
                        {
                            this.pressedBuilding = selectedBuilding;
                        }
                        else
                        {
                            this.pressedBuilding = App.Instance.LogicSceneMgr.SelectBuilding(press.startPosition);
                        }
                    }
                    break;
                // One-point click first closes the building list. The handlers run in order and
                // stop at the first that returns true, so a monster click leaves the selection
                // unchanged, and the arena is tried only when no building or terrain was hit.
                case 1:
                    {
                        this.currentTwoPointAngle = this.lastTwoPointAngle = 0;
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        camAI.PrepareLookScale();

                        if (BuildingListFrame.instance.IsActived)
                        {
                            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BuildingList, false);
                            MainUIFrame.mThis.NormalState();
                        }

                        IA_OnePointClick click = inputAction as IA_OnePointClick;
                      
                        Vector2 clickPos = click.position;
                        if (ClickMonster(clickPos) || SelectBuilding(clickPos) || SelectTerrain(clickPos))
                        {
                        }
                        else
                        {
                            if (SelectArena(clickPos))
                            {
                            }
                        }
                    }
                    break;
                // Settles a held selection and hides the grounds. On a forbidden spot the building
                // stays transforming with CanSetBuilding false and a bad move sound. Otherwise it
                // returns to selected, staying movable only if the gesture started on it.
                // isFirstValidMove is rearmed for the next drag.
                case 4:
                    {
                        this.currentTwoPointAngle = this.lastTwoPointAngle = 0;
                        camAI.PrepareLookScale();
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        isFirstValidMove = true;

                        if (selectedBuilding != null && selectedBuilding.DisplayObject != null)
                        {
                            ((BuildingState)App.Instance.GameStateMgr.CurrentState).HideAllBuildingsGrounds();
                            App.Instance.LogicSceneMgr.DestroyGround();

                            if (App.Instance.LogicSceneMgr.IsForbidenBuild(selectedBuilding.DisplayObject.transform.position, selectedBuilding))
                            {
                                SampleBuildingTransformingState transformingState = selectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingTransforming) as SampleBuildingTransformingState;
                                transformingState.CanSetBuilding = false;
                                App.Instance.SoundMgr.Play(AudioResources.bad_move, false, true);
                            }
                            else
                            {
                                SampleBuildingDataComp dataComp = selectedBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                                dataComp.mSelectable = false;
                                if (pressedBuilding == selectedBuilding)
                                {
                                    dataComp.mMovable = true;
                                }
                                else
                                {
                                    dataComp.mMovable = false;
                                }
                                selectedBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingSelected);
                            }
                        }

                    }

                    break;
                case 10:
                    {
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        break;
                    }
                // Two-point drag zooms by finger distance and rotates by the change in finger-pair
                // angle. Both angles at zero means no baseline, so that event only records one. A
                // finger pair whose angle is exactly 0 leaves both at zero, and the next event is
                // again treated as the first.
                case 12:
                    {
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        IA_TwoPointDrag twoPointDrag = inputAction as IA_TwoPointDrag;
                        float zooming = Vector2.Distance(twoPointDrag.position0, twoPointDrag.position1);
                        camAI.CamLookScale(zooming);

                        if (currentTwoPointAngle == 0 && lastTwoPointAngle == 0)
                        {
                            Vector2 v = twoPointDrag.position1 - twoPointDrag.position0;
                            currentTwoPointAngle = Mathf.Atan2(v.y, v.x);
                        }
                        else
                        {
                            Vector2 v = twoPointDrag.position1 - twoPointDrag.position0;
                            lastTwoPointAngle = currentTwoPointAngle;
                            currentTwoPointAngle = Mathf.Atan2(v.y, v.x);
                            camAI.RotateCam(TwoPointTurnAngle(currentTwoPointAngle, lastTwoPointAngle));
                        }
                    }
                    break;
                // Clears the zoom, drag and rotation baselines.
                case 13://缩放结束
                    {
                        camAI.PrepareLookScale();
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        currentTwoPointAngle = lastTwoPointAngle = 0;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Maps building types to selection sounds and tracks which move sound has already played.
    /// </summary>
    public class BuildingOperationSoundMgr
    {
        private bool isValidMoveSoundPlayed = false;
        private bool isInvalidMoveSoundPlayed = false;
        /// <summary>
        /// Types missing from this table fall back to the adorning sound.
        /// </summary>
        private Dictionary<GlobalType, AudioResources> selectionSounds = new Dictionary<GlobalType, AudioResources>
        {
            {GlobalType.Barracks,AudioResources.produce1},
            {GlobalType.ElfTreeHouse,AudioResources.produce1},
            {GlobalType.Goldmine,AudioResources.produce2},
            {GlobalType.Forgingshop,AudioResources.produce3},
            {GlobalType.Castle,AudioResources.castle},
            {GlobalType.Warehouse,AudioResources.coins_collect},
            {GlobalType.GemFactory,AudioResources.technology},
        };
        public void PlaySelectionSound(GlobalType buildingType)
        {
            AudioResources sound;
            if (!selectionSounds.TryGetValue(buildingType, out sound))
            {
                sound = AudioResources.adorning;
            }
            App.Instance.SoundMgr.Play(sound, false, false);
        }
        /// <summary>
        /// Plays the good move sound once per run of valid moves; an invalid move or OnMoveExit
        /// clears its flag. Example: valid, valid, invalid, valid plays good, bad, good.
        /// </summary>
        public void OnValidMove()
        {
            if (isInvalidMoveSoundPlayed)
            {
                isInvalidMoveSoundPlayed = false;
            }

            if (!isValidMoveSoundPlayed)
            {
                App.Instance.SoundMgr.Play(AudioResources.good_move, false, true);
                isValidMoveSoundPlayed = true;
            }
        }

        /// <summary>
        /// Mirror of OnValidMove for the bad move sound, clearing the valid flag so the next valid
        /// move sounds again.
        /// </summary>
        public void OnInvalidMove()
        {
            if (isValidMoveSoundPlayed)
            {
                isValidMoveSoundPlayed = false;
            }

            if (!isInvalidMoveSoundPlayed)
            {
                App.Instance.SoundMgr.Play(AudioResources.bad_move, false, true);
                isInvalidMoveSoundPlayed = true;
            }
        }


        /// <summary>
        /// Clears both flags so the next move of either kind plays its sound.
        /// </summary>
        public void OnMoveExit()
        {
            isValidMoveSoundPlayed = false;
            isInvalidMoveSoundPlayed = false;
        }

    }
}
