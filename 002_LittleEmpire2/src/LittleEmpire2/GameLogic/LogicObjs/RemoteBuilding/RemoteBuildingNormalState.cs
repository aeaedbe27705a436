/*
 * Idle state of a remote building: it logs on entry and does nothing on exit or per frame.
 */
namespace LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding
{
    public class RemoteBuildingNormalState : LogicObjState
    {
        public RemoteBuildingNormalState(int id, LogicObjStateMgr belongTo) : base(id, belongTo)
        {
        }

        public override void Enter()
        {
            Logger.Log("remote building normal state");
        }

        public override void Exit()
        {

        }

        public override void Update()
        {
        }
    }
}
