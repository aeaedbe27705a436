/*
 * Follow camera that trails a scene object. Active copies field-of-view settings from a
 * NormalCamAIParam and keeps the transform of the first logic object of type 100. Each LateUpdate
 * then puts the camera 1.6 units above and 1.8 units behind that object, facing along its forward.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.Camera;

namespace Assets.Scripts.GameLogic.Camera
{
    class FPSCameraAI : CameraAI
    {
        private Transform ft;
        public FPSCameraAI(int id, GameCamera camera) : base(id, camera)
        {
        }

        public override void Active(CameraAIParam param)
        {
            cam.ShakeCamera = false;
            NormalCamAIParam param2 = param as NormalCamAIParam;
            cam.originalFov = param2.originalFov;
            cam.MidFreezing = 0.01f;
            cam.Back2Normal = param2.desireMax;
            List<LittleEmpire2.GameLogic.LogicObjs.LogicObj> all = App.Instance.LogicSceneMgr.GetLogicObjsByType(100);
            // This needs at least one object of that type. LateUpdate reads ft, so Active must run
            // before it.
            ft = all[0].DisplayObject.transform;
        }

        public override void LateUpdate()
        {
            cam.UnityCamera.transform.position = ft.position + new Vector3(0, 1.6f, 0) + ft.forward * -1.8f;
            cam.UnityCamera.transform.forward = ft.forward;
        }
    }
}
