/*
 * State 106 walks an avatar to a building found by server id. Enter lazily adds a Seeker and an
 * AvatarAI, starts a looping walk, and searches a path to the target. When a path is finished,
 * Update searches again if the target has moved since the last search. Otherwise it hands the door
 * point to state 105, switches to that state, and sends an ArriveHomeEvent. Pause and Resume
 * toggle the AI.
 */
using UnityEngine;
using Assets.Scripts.GameLogic.LogicObjs.Avatar;
using LittleEmpire2.GameLogic.GameEvent;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarFollowBuildingState : LogicObjState
    {
		private AvatarAI	avatarAI;
		
		private GameObject	followTarget;
		
		private int			buildingDBId;
		
		private long		mFollowTargetLogicId;
		private Vector3		followTargetPosition;
		
		private Vector3		homeDoor;
        public AvatarFollowBuildingState(LogicObjStateMgr stateMgr, int buildingId, long followTargetId) : base(106, stateMgr)
        {
			mFollowTargetLogicId = followTargetId;
			buildingDBId = buildingId;
        }

        public override void Enter()
        {
			if( avatarAI == null)
			{
				stateMgr.logicObj.DisplayObject.AddComponent<Seeker>();
				avatarAI = stateMgr.logicObj.DisplayObject.AddComponent<AvatarAI>();
				avatarAI.AgentObject = stateMgr.logicObj.DisplayObject;
			}
			
			avatarAI.enabled = true;
			
			LogicObj to = App.Instance.LogicSceneMgr.GetObjByServerId(mFollowTargetLogicId);
			// The target object must exist on entry; a null lookup throws here.
			followTarget = to.DisplayObject;
			
			stateMgr.logicObj.DisplayObject.animation.Play("walk");
			stateMgr.logicObj.DisplayObject.animation.wrapMode = WrapMode.Loop;
			
			SearchPath();
		}
        public override void Update()
        {
			if (null == stateMgr.logicObj.DisplayObject) {
				return;
			}
			
			// This only acts once the current path is done and the AI is able to search again.
			if (avatarAI.enabled && avatarAI.PathFollower.mFinish && avatarAI.CanSearchPath) {
				if (followTargetPosition != followTarget.transform.position) {
					SearchPath ();
				}
				else {
					AvatarFadeOutState state = stateMgr.GetState(105) as AvatarFadeOutState;
					if( state != null) {
						state.to = homeDoor;
					}
					
					stateMgr.ChangeToState (105);
					
					App.Instance.EventMgr.SendEvent(new ArriveHomeEvent(buildingDBId, mFollowTargetLogicId));
				}
			}
        }
		
		public void Pause() {
			avatarAI.enabled = false;
		}
		
		public void Resume() {
			avatarAI.enabled = true;
			
			stateMgr.logicObj.DisplayObject.animation.Play("walk");
			
			SearchPath();
		}
		
		private void SearchPath() {
			followTargetPosition = followTarget.transform.position;
			Vector3 size = followTarget.collider.bounds.size;
			
			// Example: a collider 10 wide and 8 deep places the door 1.5 along x from the target's
			// centre and the walk goal 3.6 along z.
			homeDoor = followTargetPosition + new Vector3 (size.x * 0.15f, 0, 0);
			
			Vector3 target = followTargetPosition + new Vector3(0, 0, size.z * 0.45f);
			avatarAI.SearchPath (target);
		}

        public override void Exit()
        {
            avatarAI.enabled = false;
        }
    }
}
