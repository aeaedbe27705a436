/*
 * Turns touch input into camera movement while another city is shown. It registers with the app's
 * input manager on construction. For each captured action it pans, zooms or rotates the current
 * NormalCamAI, keeping drag positions and finger angles between frames. It reuses
 * BuildingOperationMgr's drag-stepping, camera-move and turn-angle helpers.
 */
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Camera;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Operation
{
    /// <summary>
    /// Input mode for looking at a city without changing it: one-finger drags pan the camera, two
    /// fingers zoom and rotate it. Buildings are not selected or moved.
    /// </summary>
    class OtherViewOperationMgr : OperationMgr
    {
        private Vector2 currentDragPos = Vector2.zero;
        private Vector2 lastDragPos = Vector2.zero;
        private float currentTwoPointAngle;
        private float lastTwoPointAngle;

        /// <summary>
        /// Registration happens in the constructor, so App.Create must have run; App.Instance is
        /// null before it.
        /// </summary>
        public OtherViewOperationMgr()
        {
            m_inputListener = new InputActionListener();
            m_inputListener.isValid = true;
            m_inputListener.inputActionCallBack = CaptureInputAction;
            m_inputListener.priority = InputActionPrior.PriorityMain;
            App.Instance.InputMgr.RegisterListener(m_inputListener);
        }

        protected override void CaptureInputAction(InputAction inputAction)
        {
            // Input is ignored while the camera runs any AI other than NormalCamAI.
            NormalCamAI camAI = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
            if (camAI == null)
            {
                return;
            }

            switch (inputAction.ActionID)
            {
                case InputActionID.ActionInputOnePointDrag:
                    {
                        // Angles reset, so a later two-finger gesture starts from a new baseline.
                        this.currentTwoPointAngle = this.lastTwoPointAngle = 0;
                        IA_OnePointDrag drag = inputAction as IA_OnePointDrag;
                        BuildingOperationMgr.StepDrag(ref lastDragPos, ref currentDragPos, drag.position);
                        BuildingOperationMgr.ExecuteMoveCam(lastDragPos, currentDragPos);
                    }
                    break;
                case InputActionID.ActionInputOnePointPress:
                case InputActionID.ActionInputOnePointClick:
                case InputActionID.ActionInputOnePointDragExit:
                case InputActionID.ActionInputTwoPointDragExit:
                    {
                        // Press, click and the end of either drag clear all tracking and let the
                        // camera prepare its zoom base, so the next gesture starts fresh.
                        camAI.PrepareLookScale();
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        this.currentTwoPointAngle = this.lastTwoPointAngle = 0;
                    }
                    break;
                case InputActionID.ActionInputTwoPointDrag:
                    {
                        // Drag positions are cleared so a one-finger drag after a pinch does not
                        // jump from the old point.
                        this.lastDragPos = currentDragPos = Vector2.zero;
                        IA_TwoPointDrag twoPointDrag = inputAction as IA_TwoPointDrag;
                        // Zoom follows the finger distance; fingers at (0,0) and (30,40) pass 50.
                        camAI.CamLookScale(Vector2.Distance(twoPointDrag.position0, twoPointDrag.position1));

                        // Atan2 below gives this vector's angle in radians, from -π to π; fingers
                        // at (0,0) and (0,10) give π/2.
                        Vector2 v = twoPointDrag.position1 - twoPointDrag.position0;
                        // Both angles zero marks the first two-finger frame, which only records a
                        // baseline.
                        if (currentTwoPointAngle == 0 && lastTwoPointAngle == 0)
                        {
                            // If the second finger lies level to the right of the first, Atan2
                            // returns 0 and the next frame is again taken as a baseline.
                            currentTwoPointAngle = Mathf.Atan2(v.y, v.x);
                        }
                        else
                        {
                            lastTwoPointAngle = currentTwoPointAngle;
                            currentTwoPointAngle = Mathf.Atan2(v.y, v.x);
                            // Each frame after the first passes the turn between the previous and
                            // the current angle to RotateCam.
                            camAI.RotateCam(BuildingOperationMgr.TwoPointTurnAngle(currentTwoPointAngle, lastTwoPointAngle));
                        }
                    }
                    break;
            }
        }
    }
}
