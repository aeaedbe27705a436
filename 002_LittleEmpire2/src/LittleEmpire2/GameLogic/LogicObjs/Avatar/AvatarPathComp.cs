/*
 * Component that keeps an avatar wandering inside the openning rect for cityLevel + 1. When its
 * model loads, it plays a looping walk and places the model at that rect's centre. Each Update
 * gives the PathFollower a new random target in the rect whenever the previous path has finished.
 * Enabling and disabling the component are forwarded to the PathFollower.
 */
using UnityEngine; 
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using Assets.Scripts.GameLogic.LogicObjs.Avatar;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    internal class AvatarPathComp : LogicObjComp
    {		
		private int mOpenningLevel = 0;
		
		private PathFollower pathFollower = new PathFollower();
        
        public AvatarPathComp() : base()
        {
			pathFollower.mMoveSpeed = 0.8f;
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
			
			pathFollower.mSelf = Owner.DisplayObject;
			pathFollower.OnEnable();
        }

        protected override void OnDisableInternal()
        {
			base.OnDisableInternal();
			
			pathFollower.OnDisable();
        }

        protected override void OnResLoaded(GameObject model)
        {
            base.OnResLoaded(model);

			pathFollower.mSelf = model;
			
			model.animation.Play("walk");
			model.animation.wrapMode = WrapMode.Loop;
			
			DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
			// The level is read only when the model loads, so later cityLevel changes do not move
			// the wander area.
			mOpenningLevel = user.user.cityLevel;
			
			model.transform.position = App.Instance.LogicSceneMgr.GetOpenningRectCenter(mOpenningLevel + 1);
        }

		void Update() {
			if (pathFollower.mFinish) {
				Vector3 to = App.Instance.LogicSceneMgr.GetRandomOpenningTarget (mOpenningLevel + 1);
				List<Vector3> path = new List<Vector3>();
				path.Add (to);
				pathFollower.OnPathComplete (path);
			}
			
			pathFollower.Update();
		}
    }
}
