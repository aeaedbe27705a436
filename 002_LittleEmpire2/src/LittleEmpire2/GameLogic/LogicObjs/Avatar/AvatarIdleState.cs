/*
 * Idle wander state: the avatar walks between random targets from the scene's PathfindingManager
 * and rests in idle for about 2 s at each one. When maxDuration is positive, time is counted, and
 * a rest that ends past that limit switches to state 106. With maxDuration at 0, duration never
 * grows and the avatar wanders forever.
 */
using UnityEngine;
using Assets.Scripts.GameLogic.LogicObjs.Avatar;
using Assets.Scripts.GameLogic.LogicObjs.Component;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarIdleState : LogicObjState
    {
		public float maxDuration;
		
		private AvatarAI	avatarAI;
		
		private PathfindingManager	manager;
		
		private float timeToNextWander;
		
		private float duration;
		
		private WanderWarriorComp wanderComp;

		/// <summary>
		/// When false, the avatar keeps its current position instead of being moved to a random
		/// target on first entry.
		/// </summary>
		public bool isActive = true;
        public AvatarIdleState(int stateId, LogicObjStateMgr stateMgr) : base(stateId, stateMgr)
        {
        }

        public override void Enter()
        {
			if( avatarAI == null)
			{
				stateMgr.logicObj.DisplayObject.AddComponent<Seeker>();
				avatarAI = stateMgr.logicObj.DisplayObject.AddComponent<AvatarAI>();
				avatarAI.AgentObject = stateMgr.logicObj.DisplayObject;
				
				// This needs a scene object named APath that carries a PathfindingManager.
				GameObject temp = GameObject.Find("APath");
				manager = temp.GetComponent<PathfindingManager>();
				
				if(isActive)
				{
					avatarAI.AgentObject.transform.position = manager.GetRandomTarget();
				}
			}
			
			wanderComp = stateMgr.logicObj.GetComp (LogicObjCompID.WanderWarrior) as WanderWarriorComp;
			wanderComp.PlayAnimation("walk");
			avatarAI.enabled = true;
			
			duration = 0;
        }

        public override void Update()
        {
			if (null == stateMgr.logicObj.DisplayObject) {
				return;
			}
			
			if (maxDuration > 0)
			{
				duration += Time.deltaTime;
			}
			
			if (avatarAI.enabled && avatarAI.PathFollower.mFinish && avatarAI.CanSearchPath) {
				// Zero marks the first frame of a rest, so the idle animation is started once;
				// Resume sets 0.1 to skip that.
				if( timeToNextWander == 0)
				{
					wanderComp.PlayAnimation("idle");
				}
				
				timeToNextWander += Time.deltaTime;
				if (timeToNextWander > 2) {
					wanderComp.PlayAnimation("walk");
						
					if (duration > maxDuration )
					{
						stateMgr.ChangeToState(106);
					}
					else
					{
						avatarAI.SearchPath (manager.GetRandomTarget ());
						
						timeToNextWander = 0;
					}
				}
			}
        }
		
		public void Pause() {
			avatarAI.enabled = false;
		}
		
		public void Resume() {
			avatarAI.enabled = true;
			wanderComp.PlayAnimation("idle");
			
			timeToNextWander = 0.1f;
		}

        public override void Exit()
        {
            avatarAI.enabled = false;
        }
    }
}
