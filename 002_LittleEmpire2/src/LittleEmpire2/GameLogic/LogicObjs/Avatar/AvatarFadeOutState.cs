/*
 * State 105 walks an avatar to the point in `to` and fades it out before destroying it. Enter
 * builds a one-point path for a PathFollower at speed 2.5. Update advances the path, waits 0.5 s,
 * then switches to a transparent shader and lowers the alpha. It destroys the logic object when
 * the path finishes or the alpha reaches 0.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.GameLogic.LogicObjs.Avatar;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarFadeOutState : LogicObjState
    {
		/// <summary>
		/// This must be set before the state is entered; AvatarFollowBuildingState writes its door
		/// point here just before switching to 105.
		/// </summary>
		public Vector3 to;
		
		// 移动到目标位置
		private PathFollower pathFollower;
		private SkinnedMeshRenderer skinnedMeshRenderer;
		private Material material;
		private Material sharedMaterial;
		private float tClear;
		private float time;

        public AvatarFadeOutState(LogicObjStateMgr stateMgr) : base(105, stateMgr)
        {
        }

        public override void Enter()
        {
			if (null == skinnedMeshRenderer)
			{
				skinnedMeshRenderer = stateMgr.logicObj.DisplayObject.GetComponentInChildren<SkinnedMeshRenderer>();
				
				sharedMaterial = skinnedMeshRenderer.sharedMaterial;
				material = skinnedMeshRenderer.material;
			}
			
			pathFollower = new PathFollower();
			pathFollower.mSelf = stateMgr.logicObj.DisplayObject;
			pathFollower.mMoveSpeed = 2.5f;
			pathFollower.OnEnable();

			List<Vector3> path = new List<Vector3>();
			path.Add(to);
			pathFollower.OnPathComplete(path);

			time = 0.5f;
			tClear = 1.0f;
        }

        public override void Update()
        {
			if (null == stateMgr.logicObj.DisplayObject) {
				return;
			}
			
			pathFollower.Update ();
			
			if( tClear < 1.0f) 
			{
				tClear -= UnityEngine.Time.deltaTime * 2.0f;
				
				if( tClear >= 0) {
					material.color = new Color (1, 1, 1, tClear);
				}
			}
			else {
				if (time <= 0) {
					material.shader = Shader.Find ("Mobile/Transparent/Vertex Color");
					// Starting just below 1 moves the following frames into the fading branch. At
					// 2 per second, alpha reaches 0 about 0.5 s later.
					tClear = 0.99f;
				}
				else {
					time -= UnityEngine.Time.deltaTime;
				}
			}
			
			if( pathFollower.mFinish || tClear <= 0f)
			{
				GameObject.DestroyImmediate(material);
				material = null;
				skinnedMeshRenderer.enabled = false;
				
				App.Instance.LogicSceneMgr.DestroyLogicObj(stateMgr.logicObj.UnitID);
			}
        }
    }
}
