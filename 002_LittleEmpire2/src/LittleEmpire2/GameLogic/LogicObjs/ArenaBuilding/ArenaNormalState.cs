/*
 * Default state for the arena building: entering it only writes a log line, while Exit and Update
 * do nothing.
 */
using UnityEngine; 

namespace LittleEmpire2.GameLogic.LogicObjs.ArenaBuilding
{
    public class ArenaNormalState : LogicObjState
    {
        public ArenaNormalState(int stateId, LogicObjStateMgr stateMgr) : base(stateId, stateMgr)
        {
        }

        public override void Enter()
        {
          	Logger.Log("Arena normal state");
        }

        public override void Exit()
        {
        }

        public override void Update()
        {
        }
    }
}
