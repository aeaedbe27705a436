/*
 * Terrain state for selection: entry only logs, and exit, per-frame update and release are all
 * empty overrides, so nothing is freed here.
 */
using LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.LogicObjs.Terrain
{
    public class TerrainSelectedState : LogicObjState
    {
        public TerrainSelectedState(int id, LogicObjStateMgr belongTo)
            : base(id, belongTo)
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
