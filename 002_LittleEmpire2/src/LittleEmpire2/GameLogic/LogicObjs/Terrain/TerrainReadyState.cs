/*
 * Terrain state that logs on entry and resets its elapsed-time counter to 0 each time it is
 * entered; its Update does nothing.
 */
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Terrain
{
    public class TerrainReadyState : LogicObjState
    {
        private float m_time = 0;

        private float checkTimer = 2;
        private float moveSpeed = 1f;

        public TerrainReadyState(int id, LogicObjStateMgr belongTo)
            : base(id, belongTo)
        {
        }

        public override void Enter()
        {
            Logger.Log("terrain ready state");

            m_time = 0;
        }

        public override void Exit()
        {

        }

        public override void Update()
        {
        }
    }
}
