/*
 * Runs while a building is being moved. Enter caches the building data, shows its ground in mode 1
 * and enables the select and colour effect components. Exit hides the ground and disables both
 * components. CanSetBuilding lets the moving code report whether the current spot can take the
 * building, which switches the ground between modes 1 and 2.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingTransformingState : LogicObjState
    {
        /// <summary>
        /// Set in Enter, and CanSetBuilding's setter uses it, so the setter must not run before
        /// Enter.
        /// </summary>
        private SampleBuildingDataComp m_BuildingData;

        public SampleBuildingTransformingState(int index, LogicObjStateMgr mgr)
            : base(index, mgr)
        {
        }

        private bool m_bCanSetBuilding;
        public bool CanSetBuilding
        {
            get { return m_bCanSetBuilding; }
            set
            {
                m_bCanSetBuilding = value;
                // True shows ground mode 1, the same mode Enter starts with, and false shows mode
                // 2.
                m_BuildingData.ShowGround(m_bCanSetBuilding ? 1 : 2);
            }
        }

        public override void Enter()
        {
            m_BuildingData = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            // The backing flag is not reset here, so CanSetBuilding keeps its value from earlier
            // use even though the ground shows mode 1.
            m_BuildingData.ShowGround(1);

            SampleBuildingSelectEffectComp comp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingSelectEffect) as SampleBuildingSelectEffectComp;
            if (comp != null)
            {
                comp.enabled = true;
            }

            SampleBuildingClrEffectComp comp2 = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingClrEffect) as SampleBuildingClrEffectComp;
            if (comp2 != null)
            {
                comp2.enabled = true;
            }
        }

        public override void Exit()
        {
            m_BuildingData.HideGround();

            SampleBuildingSelectEffectComp comp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingSelectEffect) as SampleBuildingSelectEffectComp;
            if (comp != null)
            {
                comp.enabled = false;
            }

            SampleBuildingClrEffectComp comp2 = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingClrEffect) as SampleBuildingClrEffectComp;
            if (comp2 != null)
            {
                comp2.enabled = false;
            }
        }
    }
}
