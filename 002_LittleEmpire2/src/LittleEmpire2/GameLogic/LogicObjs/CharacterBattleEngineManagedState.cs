/*
 * Character state whose Enter, Update and Exit are all empty, so while the state manager holds it,
 * this state adds no behaviour of its own.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using com.zenmera.highlordserver.proto.config;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class CharacterBattleEngineManagedState : LogicObjState
    {
        public CharacterBattleEngineManagedState(int state, LogicObjStateMgr logicObjStateMgr)
            : base(state, logicObjStateMgr)
        {

        }

        public override void Enter()
        {

        }
        public override void Update()
        {

        }

        public override void Exit()
        {

        }

    }
}
