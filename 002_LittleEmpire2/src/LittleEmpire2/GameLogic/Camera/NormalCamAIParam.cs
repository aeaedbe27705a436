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
    }
}
