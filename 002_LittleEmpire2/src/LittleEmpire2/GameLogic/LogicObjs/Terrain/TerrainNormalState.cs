/*
 * Default terrain state; it only logs when entered and has no exit or per-frame behaviour.
 */
namespace LittleEmpire2.GameLogic.LogicObjs.Terrain
{
    public class TerrainNormalState : LogicObjState
    {
        public TerrainNormalState(int id, LogicObjStateMgr belongTo)
            : base(id, belongTo)
        {
        }

        public override void Enter()
        {
            Logger.Log("terrain normal state");
        }

        public override void Exit()
        {

        }

        public override void Update()
        {

        }
    }
}
