/*
 * Takes a building out of the scene while it is in the bag and puts it back afterwards. Enter
 * hides every mesh renderer under the display object, disables the road connection for two
 * building ids, removes the object from the logic scene and disables its A* component. Exit
 * reverses each step and places the building at a free position found by the scene manager.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using Assets.Scripts.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using Assets.Scripts.GameLogic.LogicObjs.Building;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingToBagState : LogicObjState
    {
        public SampleBuildingToBagState(int index, LogicObjStateMgr mgr)
            : base(index, mgr)
        {

        }

        public override void Enter()
        {
            Logger.Log("building to bag state");
            // Renderers are only disabled, not destroyed, so Exit can turn the same objects back
            // on.
            MeshRenderer[] renderers = stateMgr.logicObj.DisplayObject.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer r in renderers)
            {
                r.enabled = false;
            }

            SampleBuildingDataComp sampleBuildingData = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            // Enter tests the data id, while Exit tests viewData.type, against the same two
            // values.
            if (sampleBuildingData.id == 10100001 || sampleBuildingData.id == 10100002)
            {
                ConnectionComp connectionComp = stateMgr.logicObj.GetComp(LogicObjCompID.RoadConnection) as ConnectionComp;
                connectionComp.enabled = false;
            }

            // The object is removed by its UnitID and added back as a whole object in Exit.
            App.Instance.LogicSceneMgr.RemoveLogicObj(stateMgr.logicObj.UnitID);

            BuildingAStar buildingAStar = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingAStar) as BuildingAStar;
            if (buildingAStar != null)
            {
                buildingAStar.enabled = false;
            }
        }

        public override void Exit()
        {
            MeshRenderer[] renderers = stateMgr.logicObj.DisplayObject.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer r in renderers)
            {
                r.enabled = true;
            }

            // Added back before the free-position search, so FindFreeBuildingPos runs with this
            // building already in the scene.
            App.Instance.LogicSceneMgr.AddLogicObj(stateMgr.logicObj);

            SampleBuildingDataComp sampleBuildingData = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            if (sampleBuildingData.viewData.type == 10100001 || sampleBuildingData.viewData.type == 10100002)
            {
                ConnectionComp connectionComp = stateMgr.logicObj.GetComp(LogicObjCompID.RoadConnection) as ConnectionComp;
                connectionComp.enabled = true;
            }

            Vector3 vPos = App.Instance.LogicSceneMgr.FindFreeBuildingPos(stateMgr.logicObj);
            // The position is overwritten with the free spot, so the building's position from
            // before it went into the bag is not restored.
            stateMgr.logicObj.DisplayObject.transform.position = vPos;

            BuildingAStar buildingAStar = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingAStar) as BuildingAStar;
            if (buildingAStar != null)
            {
                buildingAStar.enabled = true;
            }
        }
    }
}
