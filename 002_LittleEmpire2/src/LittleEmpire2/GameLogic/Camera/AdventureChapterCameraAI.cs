/*
 * Moves a map camera across ten island stations, each an absolute angle of rotation about the
 * world X axis through the origin. Active restores a base pose saved on the first activation and
 * turns it straight to the target station, optionally starting 2000 units back so it can zoom in.
 * LateUpdate is a state machine: it zooms, rolls toward the station set by MoveForward or
 * MoveBack, or blends pose and field of view into or out of the chapter view given to
 * PushToChapter and PopFromChapter. MoveDelta turns the camera by drag, clamped to the end
 * stations.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.GameLogic.Camera;

namespace LittleEmpire2.GameLogic.Camera
{
    public class AdventureChapterCameraAI : CameraAI
    {
        /// <summary>
        /// Idle and InChapter are resting states. Each of the other states has a branch in
        /// LateUpdate that moves the camera every frame.
        /// </summary>
        public enum CameraState { Idle, Rolling, ZoomingIn, ZoomingOut, EnteringChapter, InChapter, ExitingChapter, }

        /// <summary>
        /// Active moves the camera back this far, and LateUpdate covers the same distance per
        /// second, so a zoom-in lasts about one second.
        /// </summary>
        private const float DISTANCE_TO_MOVE_IN_OUT = 2000;
        private const float ANGLE_TO_MOVE_FOR_EACH_ISLAND = 1.0f;
        /// <summary>
        /// Degrees per second while rolling; the 26-degree hop between the first two stations takes
        /// about 0.65 s.
        /// </summary>
        private const float ROLLING_SPEED_OF_MECH_ISLAND = 40;
        /// <summary>
        /// Degrees per unit of drag in MoveDelta, with the sign flipped: a drag of 100 turns -3
        /// degrees.
        /// </summary>
        private const float ROLLING_SPEED_SCALE = 0.03f;

        /// <summary>
        /// A roll counts as arrived once it is within this many degrees of the target station; the
        /// last step is then trimmed to land exactly on it.
        /// </summary>
        private const float ISLAND_ARRIVE_THRESHOLD = 0.6666667f;

        private const float SMOOTH_TIME = 0.5f;
        private const int CHAPTER_COUNT = 10;
        private const float CHAPTER_GAP_ANGLE = 28;

        /// <summary>
        /// Station the camera last settled on. targetIslandIndex is where a roll is heading, and it
        /// is kept between activations when no index is given.
        /// </summary>
        private int currentIslandIndex;
        private int targetIslandIndex;

        /// <summary>
        /// Set to +1 to roll forward, -1 to roll backward and 0 to hold still; it is reset to 0 on
        /// arrival.
        /// </summary>
        private float rollingSpeedScale = 0;

        /// <summary>
        /// Current absolute angle from the base pose. Every rotation adds its step here, so the
        /// angle and the transform stay in step.
        /// </summary>
        private float angleToMoveFromZero = 0;

        /// <summary>
        /// Station pose where the zoom-in ends; its distance from the origin is also what stops the
        /// zoom.
        /// </summary>
        private Vector3 zoomInPosition;

        /// <summary>
        /// Pose before any station rotation; Vector3.zero means it has not been captured yet.
        /// </summary>
        private Vector3 originalPosition;
        private Quaternion originalRotation;

        /// <summary>
        /// Pose and field of view just before entering a chapter; the exit blend returns to them.
        /// </summary>
        private Vector3 beforeChapterPosition;
        private Quaternion beforeChapterRotation;
        private float originalFov;

        private Vector3 chapterPosition;
        private Quaternion chapterRotation;
        private float chapterFov;
        private System.Action onEnterChapterComplete;
        private System.Action onExitChapterComplete;
        private System.Action onRollingComplete;

        private float timeOfEnterExitFromChapter;

        private CameraState state;

        private List<float> islandAngles = new List<float>();

        /// <summary>
        /// Per-station increments; their running sums are the station angles.
        /// </summary>
        private readonly float[] ANGLES = { 0, 26, 30, 34, 26, 34, 41, 22, 40, 12 };

        public CameraState State {
            get {
                return state;
            }

            private set {
                state = value;
            }
        }

        public bool ZoomedToChapter {
            get {
                return State == CameraState.EnteringChapter || State == CameraState.InChapter || State == CameraState.ExitingChapter;
            }
        }

        public AdventureChapterCameraAI(GameCamera camera) : base(CamAID.AdventureChapterCamAID, camera)
        {
            InitIslandStations();
            currentIslandIndex = 0;
        }

        public override void Active(CameraAIParam param)
        {
            base.Active(param);

            // The first activation saves the pose and later ones restore it, so the absolute
            // rotation below starts from the same base each time.
            if (originalPosition == Vector3.zero) {
                originalPosition = cam.UnityCamera.transform.position;
                originalRotation = cam.UnityCamera.transform.rotation;
            }
            else {
                cam.UnityCamera.transform.position = originalPosition;
                cam.UnityCamera.transform.rotation = originalRotation;
            }

            State = CameraState.Rolling;

            AdventureChapterCameraParam param2 = param as AdventureChapterCameraParam;
            // A missing or non-matching param means zoom in, not back from a chapter, and keep the
            // previous target station.
            bool needMoveAway = param2 != null ? param2.MoveAway : true;
            bool backFromChapter = param2 != null ? param2.BackFromChapter : false;
            int? currentIndex = param2 != null ? param2.IslandIndex : null;

            if (currentIndex != null) {
                targetIslandIndex = (int)currentIndex;
            }

            // Jumps straight to the target station, for example to angle 0 for station 0 or 56 for
            // station 2.
            currentIslandIndex = targetIslandIndex;
            angleToMoveFromZero = islandAngles[targetIslandIndex];
            cam.UnityCamera.transform.RotateAround(Vector3.zero, Vector3.right, angleToMoveFromZero);

            // Puts the camera 2000 units behind the station pose. After the zoom-in, Rolling
            // settles at once because current and target match.
            if (needMoveAway) {
                State = CameraState.ZoomingIn;

                zoomInPosition = cam.UnityCamera.transform.position;
                cam.UnityCamera.transform.position = zoomInPosition + cam.UnityCamera.transform.forward * -DISTANCE_TO_MOVE_IN_OUT * ANGLE_TO_MOVE_FOR_EACH_ISLAND;
            }
            else if (backFromChapter) {
                State = CameraState.Idle;
            }
        }

        public override void DeActive()
        {
            base.DeActive();

            State = CameraState.Idle;
        }

        /// <summary>
        /// Example: a roll from station 0 (0) to station 1 (26) arrives once the angle reaches
        /// 25.33, and a roll from station 2 (56) back to 1 arrives once it falls to 26.67. When
        /// current equals target the right side is negative, so this returns true at once.
        /// </summary>
        private bool IsCloseEnough(float angle)
        {
            // Arrived once the travelled angle is within the threshold of the whole path.
            return Mathf.Abs(angle - islandAngles[currentIslandIndex]) >= Mathf.Abs(islandAngles[targetIslandIndex] - islandAngles[currentIslandIndex]) - ISLAND_ARRIVE_THRESHOLD;
        }

        public void MoveAway()
        {
            State = CameraState.ZoomingOut;
        }

        public override void LateUpdate()
        {
            if (State == CameraState.ZoomingIn) {
                cam.UnityCamera.transform.position += cam.UnityCamera.transform.forward * DISTANCE_TO_MOVE_IN_OUT * App.Instance.Clock.ElapsedTimeFloat;
                // Stops once the camera is no farther from the origin than the station pose, then
                // snaps onto that pose to cancel any overshoot.
                if (cam.UnityCamera.transform.position.sqrMagnitude <= zoomInPosition.sqrMagnitude) {
                    State = CameraState.Rolling;
                    cam.UnityCamera.transform.position = zoomInPosition;
                }
            }
            else if (State == CameraState.ZoomingOut) {
                // Moves back every frame until another call changes the state.
                cam.UnityCamera.transform.position -= cam.UnityCamera.transform.forward * DISTANCE_TO_MOVE_IN_OUT * App.Instance.Clock.ElapsedTimeFloat;
            }
            else if (State == CameraState.Rolling) {
                float delta = ROLLING_SPEED_OF_MECH_ISLAND * App.Instance.Clock.ElapsedTimeFloat * rollingSpeedScale;
                angleToMoveFromZero += delta;

                if (IsCloseEnough(angleToMoveFromZero)) {
                    // Trims the step to what remains. For example, if a 0.7 step reaches 25.5, the
                    // previous angle was 24.8, so the final step becomes 1.2 and lands on 26.
                    delta = islandAngles[targetIslandIndex] - (angleToMoveFromZero - delta);
                    angleToMoveFromZero = islandAngles[targetIslandIndex];

                    rollingSpeedScale = 0;
                    currentIslandIndex = targetIslandIndex;

                    // Idle is set before the callback runs, so the callback can start the next
                    // roll or push a chapter.
                    State = CameraState.Idle;
                    if (onRollingComplete != null) {
                        onRollingComplete();
                        onRollingComplete = null;
                    }
                }

                cam.UnityCamera.transform.RotateAround(Vector3.zero, Vector3.right, delta);
            }
            else if (State == CameraState.EnteringChapter) {
                UpdateForEnterChapter();
            }
            else if (State == CameraState.ExitingChapter) {
                UpdateForExitChapter();
            }
        }

        private void UpdateForEnterChapter()
        {
            // Blend factor from Unity's Time.time, capped at 1: 0.25 s after the push the camera
            // is halfway.
            float t = Mathf.Min((Time.time - timeOfEnterExitFromChapter) / SMOOTH_TIME, 1.0f);

            cam.UnityCamera.transform.position = Vector3.Lerp(beforeChapterPosition, chapterPosition, t);
            cam.UnityCamera.transform.rotation = Quaternion.Lerp(beforeChapterRotation, this.chapterRotation, t);
            cam.UnityCamera.fieldOfView = Mathf.Lerp(originalFov, chapterFov, t);

            if (t >= 1.0f) {
                State = CameraState.InChapter;
                if (onEnterChapterComplete != null) {
                    onEnterChapterComplete();
                    onEnterChapterComplete = null;
                }
            }
        }
        
        private void UpdateForExitChapter()
        {
            float t = Mathf.Min((Time.time - timeOfEnterExitFromChapter) / SMOOTH_TIME, 1.0f);
            
            cam.UnityCamera.transform.position = Vector3.Lerp(chapterPosition, beforeChapterPosition, t);
            cam.UnityCamera.transform.rotation = Quaternion.Lerp(chapterRotation, this.beforeChapterRotation, t);
            cam.UnityCamera.fieldOfView = Mathf.Lerp(chapterFov, originalFov, t);
            
            if (t >= 1.0f) {
                State = CameraState.Idle;
                if (onExitChapterComplete != null) {
                    onExitChapterComplete();
                    onExitChapterComplete = null;
                }
            }
        }

        public void MoveForward(System.Action onArrive = null)
        {
            // Refused while zooming in or at the last station; the callback then runs at once so
            // the caller still gets its continuation.
            if (State != CameraState.ZoomingIn && currentIslandIndex < islandAngles.Count - 1) {
                onRollingComplete = onArrive;
                targetIslandIndex = currentIslandIndex + 1;
                rollingSpeedScale = 1.0f;
                State = CameraState.Rolling;
            }
            else if (onArrive != null) {
                onArrive();
            }
        }

        public void MoveBack()
        {
            // Uses the same guards as MoveForward, checked against the first station, but takes no
            // arrival callback.
            if (State != CameraState.ZoomingIn && currentIslandIndex > 0) {
                targetIslandIndex = currentIslandIndex - 1;
                rollingSpeedScale = -1.0f;
                State = CameraState.Rolling;
            }
        }

        public void MoveDelta(float deltaValue)
        {
            if (State != CameraState.ZoomingIn) {
                // Not limited to stations: the angle can rest between them, and the indexes are
                // left unchanged.
                float angle = -deltaValue * ROLLING_SPEED_SCALE;
                
                angleToMoveFromZero += angle;
                // Clamps to the end stations and shrinks the step to what remains; for example, at
                // angle 2 a step of -5 becomes -2.
                if (angleToMoveFromZero < islandAngles[0]) {
                    angle = islandAngles[0] - (angleToMoveFromZero - angle);
                    angleToMoveFromZero = islandAngles[0];
                }
                else if (angleToMoveFromZero > islandAngles[islandAngles.Count - 1]) {
                    angle = islandAngles[islandAngles.Count - 1] - (angleToMoveFromZero - angle);
                    angleToMoveFromZero = islandAngles[islandAngles.Count - 1];
                }

                if (cam.UnityCamera != null) {
                    cam.UnityCamera.transform.RotateAround(Vector3.zero, Vector3.right, angle);
                }
            }
        }

        public void PushToChapter(Vector3 chapterPosi, Quaternion chapterRot, float chapterFov, bool shouldAnimating, System.Action onArrive)
        {
            // The target pose is stored before the state check, so it is overwritten even when the
            // push is refused.
            this.chapterPosition = chapterPosi;
            this.chapterRotation = chapterRot;
            this.chapterFov = chapterFov;
            
            if (State == CameraState.Idle) {
                this.onEnterChapterComplete = onArrive;

                // Without animation, pose and field of view jump to the chapter view and the
                // callback runs right away.
                if (!shouldAnimating) {
                    beforeChapterPosition = cam.UnityCamera.transform.position;
                    beforeChapterRotation = cam.UnityCamera.transform.rotation;
                    originalFov = cam.UnityCamera.fieldOfView;

                    cam.UnityCamera.transform.position = chapterPosition;
                    cam.UnityCamera.transform.rotation = chapterRotation;
                    cam.UnityCamera.fieldOfView = this.chapterFov;

                    State = CameraState.InChapter;
                    if (this.onEnterChapterComplete != null) {
                        this.onEnterChapterComplete();
                    }
                }
                else {
                    beforeChapterPosition = cam.UnityCamera.transform.position;
                    beforeChapterRotation = cam.UnityCamera.transform.rotation;
                    originalFov = cam.UnityCamera.fieldOfView;

                    timeOfEnterExitFromChapter = Time.time;
                    State = CameraState.EnteringChapter;
                }
            }
            else {
                Logger.LogWarning("Cannot PushToChapter in camera state: " + System.Enum.GetName(typeof(CameraState), State));
            }
        }

        public void PopFromChapter(System.Action onArrive)
        {
            // Only a settled chapter view can be left; mid-blend or at a station, the call only
            // logs a warning.
            if (State == CameraState.InChapter) {
                onExitChapterComplete = onArrive;

                timeOfEnterExitFromChapter = Time.time;
                State = CameraState.ExitingChapter;
            }
            else {
                Logger.LogWarning("Cannot PopFromChapter in camera state: " + System.Enum.GetName(typeof(CameraState), State));
            }
        }

        /// <summary>
        /// Running sums of ANGLES give 0, 26, 56, 90, 116, 150, 191, 213, 253 and 265.
        /// </summary>
        private void InitIslandStations()
        {
            float accumulatedAngle = 0;
            foreach (float angle in ANGLES) {
                islandAngles.Add(accumulatedAngle += angle);
            }
        }
    }
}
