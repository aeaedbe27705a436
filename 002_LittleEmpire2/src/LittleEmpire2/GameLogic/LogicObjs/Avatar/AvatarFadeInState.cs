/*
 * State 104 fades an avatar in at another object's position, found by server id. Enter places the
 * avatar there, starts a looping walk, and gives its material a transparent shader at alpha 0.
 * Update raises the alpha, restores the shared material, then waits before switching to TO_STATE.
 * It also moves the avatar forward along z at 3 units per second.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarFadeInState : LogicObjState
    {
		private long mLogicId;
		private SkinnedMeshRenderer skinnedMeshRenderer;
		private Material material;
		private Material sharedMaterial;
		private float time;
		private float tClear;
		/// <summary>
		/// This is the state entered after the fade; the default 106 is the id
		/// AvatarFollowBuildingState passes to its base constructor.
		/// </summary>
		public int TO_STATE = 106;

		public AvatarFadeInState(LogicObjStateMgr stateMgr, long logicId) : base(104, stateMgr)
        {
			mLogicId = logicId;
        }

        public override void Enter()
        {
			LogicObj to = App.Instance.LogicSceneMgr.GetObjByServerId(mLogicId);
			if( to == null)
			{
				return;
			}
			
			stateMgr.logicObj.DisplayObject.transform.position = to.DisplayObject.transform.position;
			
			if (null == skinnedMeshRenderer)
			{
				skinnedMeshRenderer = stateMgr.logicObj.DisplayObject.GetComponentInChildren<SkinnedMeshRenderer>();
				
				sharedMaterial = skinnedMeshRenderer.sharedMaterial;
				// Reading .material gives a per-renderer instance, so the fade changes only this
				// avatar, while sharedMaterial keeps the original for restoring.
				material = skinnedMeshRenderer.material;
			}
			
			stateMgr.logicObj.DisplayObject.animation.Play("walk");
			stateMgr.logicObj.DisplayObject.animation.wrapMode = WrapMode.Loop;
			
			time = 0.5f;
			tClear =0;
			material.shader = Shader.Find ("Mobile/Transparent/Vertex Color");
			material.color = new Color (1, 1, 1, tClear);
        }

        public override void Update()
        {			
			if (null == stateMgr.logicObj.DisplayObject || null == skinnedMeshRenderer) {
				return;
			}
			
			if ( tClear < 1.0f && null != material) {
				// Alpha rises at 2 per second, so from 0 it reaches 1 after about 0.5 s. The 0.5 s
				// timer then runs, making about 1 s in total before the state change.
				tClear += UnityEngine.Time.deltaTime * 2.0f;
				
				if( tClear < 1.0f) {
					material.color = new Color (1, 1, 1, tClear);
				}
				else {
					GameObject.DestroyImmediate(material);
					material = null;
					skinnedMeshRenderer.material = sharedMaterial;
				}
			}
			else {
				time -= UnityEngine.Time.deltaTime;
				if (time <= 0) {
					stateMgr.ChangeToState(TO_STATE);
				}
			}
			
			stateMgr.logicObj.DisplayObject.transform.position += new Vector3 (0, 0, Time.deltaTime * 3);
        }
    }
}
