/*
 * Runs a building's idle state. Enter caches the building data component and starts its animation.
 * It enables the normal-effect component, disables the optional helper, refreshes the optional A*
 * component and clears the road connection's changing flag. If the building stands where building
 * is forbidden, it moves back to its stored original position and the buildings data system is
 * told of the move. Update then watches the view status and hands control to the countdown or
 * produce state once a task has time left. Enter must run before Update, because Update reads the
 * field Enter sets.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingNormalState : LogicObjState
    {
        /// <summary>
        /// Set in Enter and read on every Update, so it is null until Enter has run.
        /// </summary>
        private SampleBuildingDataComp m_BuildingData;

        public SampleBuildingNormalState(int index, LogicObjStateMgr mgr)
            : base( index, mgr )
        {

        }

        public override void Enter()
        {
            Logger.Log("building normal state");
            m_BuildingData = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            // The produce-complete state calls the same method with false.
            m_BuildingData.PlayAnimation(true);

            SampleBuildingNormalEffectComp comp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingNormalEffect) as SampleBuildingNormalEffectComp;
            comp.enabled = true;
            SampleBuildingHelperComp helperComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingHelper) as SampleBuildingHelperComp;
            // The helper and A* components are optional, so null only means this building has
            // none.
            if (helperComp != null)
            {
                helperComp.enabled = false;
            }
            BuildingAStar astarComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingAStar) as Assets.Scripts.GameLogic.LogicObjs.Building.BuildingAStar;
            if (astarComp != null)
            {
                astarComp.RefreshAstar();
            }
            ConnectionComp connectionComp = stateMgr.logicObj.GetComp(LogicObjCompID.RoadConnection) as ConnectionComp;
            if (connectionComp == null)
            {
                connectionComp = stateMgr.logicObj.GetComp(LogicObjCompID.RoadConnection) as ConnectionComp;
            }
            if (connectionComp != null)
            {
                // Undoes the true that the select effect component sets on this flag when it is
                // enabled.
                connectionComp.mChanging = false;
            }

            if (App.Instance.LogicSceneMgr.IsForbidenBuild(stateMgr.logicObj.DisplayObject.transform.position, stateMgr.logicObj))
            {
                SampleBuildingDataComp sampleBuildingData = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                // A zero originalPos counts as "no stored position", so the building is left where
                // it is.
                if (sampleBuildingData.originalPos != Vector3.zero)
                {
                    stateMgr.logicObj.DisplayObject.transform.position = sampleBuildingData.originalPos;
                    DataSysBuildings dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                    // Called after the transform has moved, so the data system sees the restored
                    // position.
                    dataSys.TransformBuilding(stateMgr.logicObj);
                }
            }
        }

        public override void Update()
        {
            if (m_BuildingData.viewData == null)
            {
                return;
            }
            // The status is an int compared with cast enum values. Any value outside the four
            // cases keeps this state.
            switch (m_BuildingData.viewData.status)
            {
                case (int)BuildingTaskType.normal:
                    break;
                case (int)BuildingTaskType.construct:
                    // A timeLeft of zero or less keeps the building here even while a task status
                    // is set. For example, construct with timeLeft 0 makes no change.
                    if (m_BuildingData.viewData.timeLeft > 0)
                    {
                        stateMgr.ChangeToState( LogicObjStateID.BuildingCountdown);
                    }
                    break;
                case (int)BuildingTaskType.product:
                    if (m_BuildingData.viewData.timeLeft > 0)
                    {
                        stateMgr.ChangeToState(LogicObjStateID.BuildingProduce);
                    }
                    break;
                case (int)BuildingTaskType.upgrade:
                    // Upgrades share the countdown state with construction.
                    if (m_BuildingData.viewData.timeLeft > 0)
                    {
                        stateMgr.ChangeToState( LogicObjStateID.BuildingCountdown);
                    }
                    break;
            }
        }
    }
}
