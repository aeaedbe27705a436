/*
 * Runs a building's produce state. Enter switches its optional countdown component on in creating
 * mode, and Exit switches it off. The state does no per-frame work of its own.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingProduceState : LogicObjState
    {
        public SampleBuildingProduceState(int index, LogicObjStateMgr mgr)
            : base(index, mgr)
        {

        }

        public override void Enter()
        {
            Logger.Log("building produce state");
            SampleBuildingCountDownComp comp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingCountDown) as SampleBuildingCountDownComp;
            if (comp != null)
            {
                comp.isCreating = true;
                comp.enabled = true;
            }
        }

        public override void Exit()
        {
            SampleBuildingCountDownComp comp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingCountDown) as SampleBuildingCountDownComp;
            if (comp != null)
            {
                // Both the flag and the enabled state are cleared, so creating mode does not carry
                // over to other states that enable the same component.
                comp.isCreating = false;
                comp.enabled = false;
            }
        }
    }
}
