using UnityEngine;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.Camera
{
	/// <summary>
	/// Moves the battle camera between the views of the battle field. A move eases from the
	/// current position to the target in the given time, looking down at the point of the
	/// centre line below the camera, and then tells the battle state that the move is complete.
	/// </summary>
	public class BattleCameraPath : MonoBehaviour
	{
		private GameObject mCamera;
		private Vector3 mFrom;
		private Vector3 mTo;
		private float mTime;
		private float mTimer;
		private bool mMoving = false;
		private Battle3DState.EBattleCameraMoveType mMoveType;
		
		public void SetCamera(GameObject camera)
		{
			mCamera = camera;
		}
		
		/// <summary>
		/// A new move replaces one in progress, whose completion is then not reported.
		/// </summary>
		public void MoveTo(Vector3 target, float time, Battle3DState.EBattleCameraMoveType type)
		{
			if (mCamera == null)
			{
				mCamera = gameObject;
			}
			mFrom = mCamera.transform.position;
			mTo = target;
			mTime = time;
			mTimer = 0f;
			mMoveType = type;
			mMoving = true;
		}
		
		void Update()
		{
			if (!mMoving)
			{
				return;
			}
			
			mTimer += Time.deltaTime;
			float t = mTime > 0f ? Mathf.Clamp01(mTimer / mTime) : 1f;
			// Smoothstep: starts and stops gently.
			float s = t * t * (3f - 2f * t);
			mCamera.transform.position = Vector3.Lerp(mFrom, mTo, s);
			mCamera.transform.LookAt(new Vector3(mCamera.transform.position.x, 0, 0));
			
			if (t >= 1f)
			{
				mMoving = false;
				Battle3DState battleState = App.Instance.GameStateMgr.CurrentState as Battle3DState;
				if (battleState != null)
				{
					battleState.CameraMoveComplete(mMoveType);
				}
			}
		}
	}
}
