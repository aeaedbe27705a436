/*
 * Base for camera behaviours. Each keeps an id and the GameCamera it drives, and overrides Active
 * to read its parameter, LateUpdate to move the camera each frame, and DeActive or Release as
 * hooks; the base versions do nothing.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    public abstract class CameraAI
    {
        protected int cameraAiId;
        protected GameCamera cam;

        public CameraAI(int id, GameCamera camera)
        {
            cameraAiId = id;
            cam = camera;
        }


        public int CameraAiId
        {
            get { return cameraAiId; }
        }


        public GameCamera Cam
        {
            get { return cam; }
        }

        public virtual void Release()
        {

        }

        public virtual void LateUpdate()
        { }

        public virtual void Active(CameraAIParam param)
        { }

        public virtual void DeActive()
        { }
    }
}
