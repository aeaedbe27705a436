/*
 * Building state for a running timer. On entry it turns on the countdown widget and the scaffold
 * component, and on exit it turns the countdown off again.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingCountdownState : LogicObjState
    {
        public SampleBuildingCountdownState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {

        }

        public override void Enter()
        {
            Logger.Log("building count down state");
            SampleBuildingDataComp dataComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            // Entry does nothing when timeLeft is already zero or below, so an expired timer shows
            // neither widget.
            if (dataComp.viewData.timeLeft <= 0)
            {
                return;
            }
            // countDown
            SampleBuildingCountDownComp countDownComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingCountDown) as SampleBuildingCountDownComp;
            if (countDownComp != null)
            {
                // The countdown component reads isCreating when it is enabled, so that flag must
                // be set before this state is entered.
                countDownComp.enabled = true;
            }

            // 脚手架
            SampleBuildingHelperComp helperComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingHelper) as SampleBuildingHelperComp;
            if (helperComp != null)
            {
                helperComp.enabled = true;
            }
        }

        public override void Exit()
        {
            // countDown
            SampleBuildingCountDownComp countDownComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingCountDown) as SampleBuildingCountDownComp;
            // Only the countdown is disabled here. The scaffold component enabled in Enter stays
            // enabled.
            if (countDownComp != null)
            {
                countDownComp.enabled = false;
            }
        }
    }
}
