using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    /// <summary>
    /// Settings passed on activation to the battle and first-person camera AIs.
    /// </summary>
    class NormalCamAIParam : CameraAIParam
    {
        public float minFov;
        public float originalFov;
        public float zScale;

        public float desireMax = 10000f;
        public float desireMin = 0.3f;
        public Vector3 desireCamOrientation = Vector3.zero;
        public Quaternion desireCamRotation = Quaternion.identity;
        public float maxChangeSpeed = 0.04f;
        public float moveAtYaw = 1.5f;
        public float vertialFactor = -0.01f;
        public float minViewAngle = 30;
        public bool causeOrientationDirection = true;

        // Start pose and clip planes of the normal camera AI (NormalCamAI.Active)
        public Vector3 CamPos;
        public Quaternion CamRot = Quaternion.identity;
        public float CamNear;
        public float CamFar;
        public float OrthSize;
        public float BarrageSize;
        public float CamAngleRate;
        // Defaults are the values NormalCamAI starts with, so a caller that sets only the pose
        // keeps the usual pan and zoom speeds.
        public float LookScaleOffset = 0.1f;
        public float CamMoveSpeed = 1f;
        public float ScreenOffsetMoveFactor = 0.04f;
        public bool AutoMoveIn;

        public float m_zoomDuration;
        public float focalDis;
        public float focalRadius;
        public bool IsShouldRotateAroundFocus;
    }
}
