/*
 * Camera behaviour whose Active, LateUpdate and UpdateCamera have empty bodies, so activating it
 * leaves the camera untouched.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.Camera
{
	class BattleCamAI : CameraAI
	{
        public BattleCamAI(int id, GameCamera camera) : base(id, camera)
		{
		}

        public override void Active(CameraAIParam param)
        {
  
        }

        public override void LateUpdate()
        {

        }

		public void UpdateCamera()
		{

		}
	}
}
