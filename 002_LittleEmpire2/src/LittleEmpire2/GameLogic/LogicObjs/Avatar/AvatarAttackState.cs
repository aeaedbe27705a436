/*
 * Attack state that works only by toggling components. Enter enables component 102 and the
 * AvatarPath component, and Exit disables both again. A component missing from the owner is
 * skipped.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarAttackState : LogicObjState
    {
        public AvatarAttackState(int stateId, LogicObjStateMgr stateMgr) : base(stateId, stateMgr)
        {
        }

        public override void Enter()
        {
			LogicObjComp comp = stateMgr.logicObj.GetComp (102);
            // The null checks let objects that lack either component still use this state.
            if (null != comp)
            {
                comp.enabled = true;
            }

			comp = stateMgr.logicObj.GetComp (LogicObjCompID.AvatarPath);
            if (null != comp)
            {
                comp.enabled = true;
            }
        }

        public override void Exit()
        {
			LogicObjComp comp = stateMgr.logicObj.GetComp (102);
            if (null != comp)
            {
                comp.enabled = false;
            }

			comp = stateMgr.logicObj.GetComp (LogicObjCompID.AvatarPath);
            if (null != comp)
            {
                comp.enabled = false;
            }
        }
    }
}
