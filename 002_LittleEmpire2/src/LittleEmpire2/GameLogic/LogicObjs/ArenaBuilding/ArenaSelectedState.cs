/*
 * Selected state for the arena building: Enter only writes a log line, while Exit, Update and
 * Release are empty overrides with no effect.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.ArenaBuilding
{
    public class ArenaSelectedState : LogicObjState
    {
        public ArenaSelectedState(int stateId, LogicObjStateMgr stateMgr) : base(stateId, stateMgr)
        {
        }

        public override void Enter()
        {
            Logger.Log("Terrain Selected State");
        }

        public override void Exit()
        {
        }

        public override void Update()
        {
        }

        public override void Release()
        {

        }
    }
}
