/*
 * Observation camera that aims at one terrain point found at activation and slides along a
 * height-driven path toward or away from it. Active copies settings from a NormalCamAIParam, takes
 * the current height as the upper rest height and precomputes the path. Each LateUpdate eases the
 * height back between 2.8 and that rest height while untouched, turns the camera by angles queued
 * through RotateCam, and applies smoothed pinch values from CamLookScale as height changes. After
 * any change, it shows or hides two portal objects using a short ray test.
 */
using UnityEngine;
using Assets.Scripts.GameLogic.Camera;

namespace LittleEmpire2.GameLogic.Camera
{
	class BattleObserveCamAI : CameraAI
	{
        /// <summary>
        /// Speed gain for easing down from above the rest height.
        /// </summary>
        private const float DELTA_HEIGHT = 15f; 

        /// <summary>
        /// Minimum turn speed in degrees per second, so small rotations still finish.
        /// </summary>
        private const float MIN_DELTA = 10f;

        //自动拉镜头用个另阈值
        private const float LOW_TO_LIMIT = 0.8f;

        /// <summary>
        /// Lower rest height the camera eases back up to when untouched.
        /// </summary>
        private const float DEFAULT_MIN_HEIGHT = 2.8f;

		private const float MIN_HEIGHT_DAMP = 0.25f;

        private const float MOVE_BACK_DAMP = 0.2f;

        private const float SENSITIVE = 0.003f;

        private const float LOOK_SENSITIVE = 6f;

        private const float MAX_LOOK_SPEED = 15f;

        /// <summary>
        /// Floor on the easing speed, so the last small gap still closes.
        /// </summary>
        private const float COOL_DOWN_FACTOR = 0.5f;
        public float minFov;
      
        public float originalFov;

        public float zScale;
        
        public float desireScale;
        
        public float tweenScale;
        
        public float minViewAngle;
        
        /// <summary>
        /// Set by RotateCam. LateUpdate turns until lastRotateInY catches up with rotateInY, then
        /// clears all three.
        /// </summary>
        public bool prepareRotate;
        private float rotateInY;
        private float lastRotateInY;
        private float camLookAccum;
        private float camLookScale;
        private float camLookCurrent;

        private Vector3 pivot;
        /// <summary>
        /// Horizontal distance over height from the camera to its terrain hit, which is the tangent
        /// of the view's angle from vertical.
        /// </summary>
        private float angleFromCameraToDesire;
        private Vector3 desireMorePosi;
        /// <summary>
        /// Constants of the circle the camera follows below the rest height; see
        /// CalculateTanLookDownAngle.
        /// </summary>
        private float resideAngleInTriangle;
        private float hypotenuseInTriangle;
        private GameObject door;
        private GameObject anotherDoor;
        private Collider crossCollider;
        private Collider anotherCollider;
        private Ray rayToDoor;
        private SpellTween tween;
        private GameObject tweenObjectGo;

		public float desireMaxViewDistance = 10000f;
        public float desireMinHeight = 0.3f;
        public Vector3 desireCamPosi = Vector3.zero;
        public Quaternion desireCamRotation = Quaternion.identity;
        public Vector3 moveAtPosi = Vector3.zero;

        public Vector2 mouseSpeed = Vector2.zero;
        public float speedDropFactor = 0.04f;

        public float rotateScale = 1.0f;
        public float camShakeScale = 0.1f;
        public float test = 1.0f;
        public float zLookSensitive = 0.1f;

        public float camShakeFactor = 1.5f;

        public int maxRecord = 1;

        private float scaleNow = 1f;
        private float tweenMinHeight = 8.3f;

		public BattleObserveCamAI(int id, GameCamera camera) : base(id, camera)
		{
		}

        public static readonly int defaultLayer = LayerMask.NameToLayer("Default");
        public static readonly int freezingLayer = LayerMask.NameToLayer("Freezing");
        public static readonly int freezing2Layer = LayerMask.NameToLayer("Freezing2");

        public override void Active(CameraAIParam param)
        {
            cam.ShakeCamera = false;
            NormalCamAIParam param2 = param as NormalCamAIParam;
            // Battle3DState activates this AI without a param: it keeps its own settings then.
            if (param2 == null)
            {
                return;
            }
            cam.originalFov = param2.originalFov;
            cam.Position = param2.desireCamOrientation;
            cam.Rotaion = param2.desireCamRotation;
            cam.MidFreezing = param2.desireMin;
            cam.Back2Normal = param2.desireMax;
            minFov = param2.minFov;
            zScale = param2.zScale;
            originalFov = param2.originalFov;
            rotateScale = param2.moveAtYaw;
            speedDropFactor = param2.maxChangeSpeed;
            camShakeScale = param2.vertialFactor;
            minViewAngle = param2.minViewAngle;

            tweenMinHeight = cam.Position.y;
            CalculateTanLookDownAngle();
            // Clearing these makes TestDoors look the portals up again.
            door = anotherDoor = null;
        }

        public void TweenSpell(GameObject go, float time, bool leftMode)
        {
            if (tweenObjectGo == null) {
                tweenObjectGo = GameObject.FindWithTag("FreezingCamera");
            }
            // Shifts that camera's viewport left or right by 0.55 of the screen.
            float x = leftMode ? -0.55f : 0.55f;
            Rect rect = new Rect(x, 0f, 1f, 1f);
            tweenObjectGo.camera.rect = rect;
            // A running tween is redirected to the new target instead of a second one being
            // started.
            if (tween == null) {
                tween = SpellTween.StartTween(tweenObjectGo, go, time);
            }
            else {
                tween.SwitchToNext(go, time);
            }
        }

        public void StopTweenSpell()
        {
            if (tween != null) {
                tween.Finish();
                Object.Destroy(tween);
                tween = null;
            }
        }

        /// <summary>
        /// Example: a camera 10 high whose forward ray hits terrain 20 away horizontally gives
        /// ratio 2 and scaleNow √5 ≈ 2.24. With a rest height of 10, the aim distance is √500 ≈
        /// 22.36, the circle radius is 11.18 and the circle centre is 25 out.
        /// </summary>
        private void CalculateTanLookDownAngle()
        {
            Vector3 camOriginalZero = cam.UnityCamera.transform.position;
            Ray toZeroPoint = new Ray(camOriginalZero, cam.UnityCamera.transform.forward);
            desireMorePosi = App.Instance.LogicSceneMgr.GetTerrainInsect(toZeroPoint);
            // A camera at height 0 gives ratio 0, which UpdateCamera turns into a position
            // directly above the target.
            angleFromCameraToDesire = camOriginalZero.y == 0 ? 0 : Vector2.Distance(new Vector2(camOriginalZero.x, camOriginalZero.z), new Vector2(desireMorePosi.x, desireMorePosi.z)) / camOriginalZero.y;

            scaleNow = Mathf.Sqrt(1 + angleFromCameraToDesire * angleFromCameraToDesire);
            float desireMaxYDistance = angleFromCameraToDesire * tweenMinHeight;
            float heightFromDesire = Mathf.Sqrt(desireMaxYDistance * desireMaxYDistance + tweenMinHeight * tweenMinHeight);
            hypotenuseInTriangle = heightFromDesire / angleFromCameraToDesire;
            resideAngleInTriangle = Mathf.Sqrt(heightFromDesire * heightFromDesire + hypotenuseInTriangle * hypotenuseInTriangle);
        }

        public override void LateUpdate()
        { 
            if (tween != null && tween.IsFinish) {
                Object.Destroy(tween);
                tween = null;
            }

            bool changed = false;
            if (Input.touchCount == 0) {
                // Rises by dt × max(0.5, gap × 6), at most gap × scaleNow. At height 2.0 the gap
                // is 0.8 and the speed 4.8, so a 0.02 s frame rises 0.096.
                if (cam.Position.y < DEFAULT_MIN_HEIGHT) {
                    float moveBackDelta = DEFAULT_MIN_HEIGHT - cam.Position.y;
                    //求出碰到高度限制的最大z轴位移值
                    float moveBackMaxZDelta = moveBackDelta * scaleNow;
                    float moveBackScale =  Mathf.Max(COOL_DOWN_FACTOR, moveBackDelta * LOOK_SENSITIVE);
                    float moveBackZDelta = Mathf.Min(App.Instance.Clock.ElapsedTimeFloat * moveBackScale, moveBackMaxZDelta);
                    moveAtPosi = UpdateCamera(cam.Position.y + moveBackZDelta);
                    changed = true;
                }
                else if (cam.Position.y > tweenMinHeight) {
                    float delta = cam.Position.y - tweenMinHeight;
                    float deltaMaxZDelta = delta * scaleNow;
                    float deltaScale = Mathf.Max(COOL_DOWN_FACTOR, delta * DELTA_HEIGHT);
                    float deltaZDelta = Mathf.Min(App.Instance.Clock.ElapsedTimeFloat * deltaScale, deltaMaxZDelta);
                    moveAtPosi = UpdateCamera(cam.Position.y - deltaZDelta);
                    changed = true;
                }

                // Lifting all fingers ends any pinch smoothing.
                camLookAccum = 0;
            }

            if (prepareRotate) {
                // Example: with 30 degrees left the speed is 450 degrees per second, giving 9
                // degrees in a 0.02 s frame. With 0.5 left the speed is 7.5, which is raised to
                // the floor of 10.
                float rotateDelta = rotateInY - lastRotateInY;
                //每秒转n度
                float speed = rotateDelta * MAX_LOOK_SPEED;
                if (Mathf.Abs(speed) < MIN_DELTA) {
                    speed = MIN_DELTA * Mathf.Sign(rotateDelta);
                }
                //每帧转多少角度
                float angle = speed * App.Instance.Clock.ElapsedTimeFloat;

                // The last step is cut to the remainder, which ends the turn.
                if (Mathf.Abs(angle) > Mathf.Abs(rotateDelta)) {
                    angle = rotateDelta;
                    rotateDelta = 0;
                }
                lastRotateInY += angle;

                // Turns about the world vertical through the terrain point at the centre of the
                // view.
                Ray ray = new Ray(cam.UnityCamera.transform.position, cam.UnityCamera.transform.forward);
                pivot = App.Instance.LogicSceneMgr.GetTerrainInsect(ray);
                cam.UnityCamera.transform.RotateAround(pivot, Vector3.up, angle);
                changed = true;

                if (rotateDelta == 0) {
                    prepareRotate = false;
                    rotateInY = 0;
                    lastRotateInY = 0;
                }
            }

            if (camLookAccum != 0) {
                // Moves the smoothed value 20 × dt of the way toward the latest pinch value, never
                // past it.
                float accumDelta = camLookScale - camLookCurrent;

                float thisCamLookScale = accumDelta * 20 * App.Instance.Clock.ElapsedTimeFloat;

                if (Mathf.Abs(thisCamLookScale) > Mathf.Abs(accumDelta)) {
                    thisCamLookScale = accumDelta;
                }
                camLookCurrent += thisCamLookScale;

                // forward.y is negative for a camera looking down, so a growing pinch value lowers
                // the camera, and the change grows with height.
                float deltaY = cam.UnityCamera.transform.forward.y * thisCamLookScale * SENSITIVE * cam.Position.y;

                Vector3 maxZMoveVec = scaleNow * cam.UnityCamera.transform.forward;
                Vector3 minZMoveVec = (cam.Position.y - DEFAULT_MIN_HEIGHT) * maxZMoveVec;
                Vector3 maxZMoveVec1 = (cam.Position.y - tweenMinHeight) * maxZMoveVec;

                // Soft limits: a step past the lower bound loses 0.25 per unit of overshoot and
                // reaches zero at 4 units; past the upper bound it loses 0.2 per unit and reaches
                // zero at 5.
                if (deltaY < minZMoveVec.y && deltaY < 0) {
                    deltaY *= Mathf.Max(0, 1 - (minZMoveVec.y - deltaY) * MIN_HEIGHT_DAMP);
                }
                else if (deltaY > maxZMoveVec1.y && deltaY > 0) {
                    deltaY *= Mathf.Max(0, 1 - (deltaY - maxZMoveVec1.y) * 0.2f);
                }

                UpdateCamera(cam.Position.y + deltaY);
                changed = true;
            }

            if (changed) {
                TestDoors();
            }
        }

        /// <summary>
        /// Places the camera at the given height, floored at 0.8, aiming at desireMorePosi. At or
        /// above the rest height, the horizontal distance is ratio × height; below it, a circle
        /// meets that line at the rest height. With the example numbers, height 10 gives 20 either
        /// way and height 5 gives 25 − √100 = 15. The root stays real because the radius,
        /// restHeight × √(1+r²) / r, exceeds the rest height.
        /// </summary>
        private Vector3 UpdateCamera(float height)
        {
            if (height < LOW_TO_LIMIT) {
                height = LOW_TO_LIMIT;
            }

            float radius;
            if (height >= tweenMinHeight) {
                radius = angleFromCameraToDesire * height;
            }
            else {
                radius = angleFromCameraToDesire == 0 ? 0 : resideAngleInTriangle - Mathf.Sqrt(hypotenuseInTriangle * hypotenuseInTriangle - height * height);
            }

            // Keeps the current heading; the vector from the camera to the target becomes the new
            // forward.
            Vector3 forward = cam.UnityCamera.transform.forward;
            forward.y = 0;
            forward.Normalize();
            forward *= radius;
            forward.y = -height;
            cam.UnityCamera.transform.position = desireMorePosi - forward;

            forward.Normalize();
            cam.UnityCamera.transform.forward = forward;
            return cam.UnityCamera.transform.position;
        }
    
        /// <summary>
        /// The first two objects tagged PortalCore are used, and the search repeats on each call
        /// until two exist.
        /// </summary>
        private void TestDoors()
        {
            if (door == null) {   
                GameObject[] doors = GameObject.FindGameObjectsWithTag("PortalCore");
                if (doors != null && doors.Length >= 2) {
                    door = doors[0];
                    anotherDoor = doors[1];
                    crossCollider = door.GetComponentInChildren<Collider>();
                    anotherCollider = anotherDoor.GetComponentInChildren<Collider>();
                }
            }

            if (door != null) {
                rayToDoor.origin = cam.UnityCamera.transform.position;
                rayToDoor.direction = cam.UnityCamera.transform.forward;
                RaycastHit hit;
                // Within 3 units of a portal, that portal is hidden and its partner shown;
                // otherwise both are shown.
                if (crossCollider.Raycast(rayToDoor, out hit, 3f)) {
                    SetRenders(anotherDoor, true);
                    SetRenders(door, false);
                }
                else if (anotherCollider.Raycast(rayToDoor, out hit, 3f)) {
                    SetRenders(door, true);
                    SetRenders(anotherDoor, false);
                }
                else {
                    SetRenders(door, true);
                    SetRenders(anotherDoor, true);
                }              
            }
        }

        /// <summary>
        /// Angles add up, so several calls queue one longer turn.
        /// </summary>
        public void RotateCam(float y)
        {
            rotateInY += y;
            prepareRotate = true;
        }


        public void PrepareLookScale()
        {            
            camLookAccum = 0;
        }

        /// <summary>
        /// The first value after PrepareLookScale seeds both the current value and the accumulator,
        /// so smoothing starts without a jump; later values only move the target.
        /// </summary>
        public void CamLookScale(float s)
        {
            camLookScale = s;
            if (camLookAccum == 0) {
                camLookCurrent = camLookAccum = camLookScale;
            }
        }

        private void SetRenders(GameObject go, bool shouldRender)
        {
            Renderer[] renders = go.GetComponentsInChildren<Renderer>();
            if (renders != null) {
                foreach (Renderer r in renders) {
                    r.enabled = shouldRender;
                }
            }
        }
	}
}
