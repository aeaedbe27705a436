/*
 * Handles a selected building. Enter points the building-select menu frame at this building and
 * opens the menu that matches its current task. It shrinks the main UI and enables the select
 * effect and colour effect components, plus the bounce animation when the data is flagged as
 * flashing. When the data asks for the finish effect, Enter also spawns four particle instances at
 * the midpoints of the footprint's sides and plays a sound. Exit closes the menu, restores the
 * main UI and disables those components plus the countdown component. ToTranslateOperation leaves
 * selection to move the building.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.Base;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.Base.Sound;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingSelectedState : LogicObjState
    {
        /// <summary>
        /// Set in Enter; ShowCurrentMenu reads its viewData.
        /// </summary>
        private SampleBuildingDataComp m_BuildingData;

        public SampleBuildingSelectedState(int index, LogicObjStateMgr mgr)
            : base(index, mgr)
        {

        }

        public override void Enter()
        {
            m_BuildingData = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;

            BuildingMenuSelectFrame buildingMenu = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BuildingMenuSelect) as BuildingMenuSelectFrame;
            // Set before ShowCurrentMenu activates the frame and calls its Show methods, so the
            // frame refers to this building by then.
            buildingMenu.buildingObj = stateMgr.logicObj;
            
            ShowCurrentMenu();

            SampleBuildingSelectEffectComp comp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingSelectEffect) as SampleBuildingSelectEffectComp;
            if (comp != null)
            {
                comp.enabled = true;
            }

            // The bounce is enabled only for flashing buildings, but Exit disables it without
            // checking the flag.
            if (m_BuildingData.flashing)
            {
                SampleBuildingSelectedAnimComp comp2 = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingSelectedAnim) as SampleBuildingSelectedAnimComp;
                if (comp2 != null)
                {
                    comp2.enabled = true;
                }
            }

            SampleBuildingClrEffectComp comp3 = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingClrEffect) as SampleBuildingClrEffectComp;
            if (comp3 != null)
            {
                comp3.enabled = true;
            }

            //播放建造完成粒子效果
            if (m_BuildingData.showFinishParticle)
            {
                //资源加载
                UnityEngine.Object buildParticle = UnityEngine.Resources.Load("fxs008");

                GameObject clone1 = UnityEngine.Object.Instantiate(buildParticle) as GameObject;
                // The four particles sit on +x, -z, -x and +z at half the footprint size. For
                // example, a width of 4 puts the first one 2 units along x from the building.
                clone1.transform.position = new Vector3(stateMgr.logicObj.DisplayObject.transform.position.x + m_BuildingData.bWidth / 2,
                stateMgr.logicObj.DisplayObject.transform.position.y, stateMgr.logicObj.DisplayObject.transform.position.z);

                // Each clone gets a Deleter, and this state keeps no reference to any of them.
                clone1.AddComponent<Deleter>();

                GameObject clone2 = UnityEngine.Object.Instantiate(buildParticle) as GameObject;                    
                clone2.transform.position = new Vector3(stateMgr.logicObj.DisplayObject.transform.position.x,
                stateMgr.logicObj.DisplayObject.transform.position.y, stateMgr.logicObj.DisplayObject.transform.position.z - m_BuildingData.bHeight / 2);
                clone2.AddComponent<Deleter>();

                GameObject clone3 = UnityEngine.Object.Instantiate(buildParticle) as GameObject;                    
                clone3.transform.position = new Vector3(stateMgr.logicObj.DisplayObject.transform.position.x - m_BuildingData.bWidth / 2,
                stateMgr.logicObj.DisplayObject.transform.position.y, stateMgr.logicObj.DisplayObject.transform.position.z);
                clone3.AddComponent<Deleter>();

                GameObject clone4 = UnityEngine.Object.Instantiate(buildParticle) as GameObject;
                clone4.transform.position = new Vector3(stateMgr.logicObj.DisplayObject.transform.position.x,
                stateMgr.logicObj.DisplayObject.transform.position.y, stateMgr.logicObj.DisplayObject.transform.position.z + m_BuildingData.bHeight / 2);
                clone4.AddComponent<Deleter>();                    

                App.Instance.SoundMgr.Play(AudioResources.build_fall, false , false, 1f);
            }


        }

        public override void Exit()
        {
            // Reverses ShowCurrentMenu: the select menu is deactivated and the main UI goes from
            // its contracted layout back to normal.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BuildingMenuSelect, false);

            MainUIFrame mainMenu = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.MainUI) as MainUIFrame;
            mainMenu.NormalState();

            SampleBuildingSelectEffectComp comp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingSelectEffect) as SampleBuildingSelectEffectComp;
            if (comp != null)
            {
                comp.enabled = false;
            }

            SampleBuildingSelectedAnimComp comp2 = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingSelectedAnim) as SampleBuildingSelectedAnimComp;
            if (comp2 != null)
            {
                comp2.enabled = false;
            }

            SampleBuildingClrEffectComp comp3 = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingClrEffect) as SampleBuildingClrEffectComp;
            if (comp3 != null)
            {
                comp3.enabled = false;
            }

            SampleBuildingCountDownComp comp4 = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingCountDown) as SampleBuildingCountDownComp;
            if (comp4 != null)
            {
                // Disabled here even though Enter does not enable it, so a countdown running
                // before selection stays off after Exit.
                comp4.enabled = false;
            }
        }

        void ShowCurrentMenu()
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.BuildingMenuSelect);

            MainUIFrame mainMenu = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.MainUI) as MainUIFrame;
            mainMenu.ContractState();

            BuildingListFrame m_BuildingListFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BuildingList) as BuildingListFrame;
            // The building list is deactivated only when it is active.
            if (m_BuildingListFrame.IsActived)
            {
                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BuildingList, false);
            }

            
            BuildingMenuSelectFrame buildingMenu = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BuildingMenuSelect) as BuildingMenuSelectFrame;
            // Statuses outside the four cases leave the menu active without calling any of the
            // four Show methods.
            switch (m_BuildingData.viewData.status)
            {
                case (int)BuildingTaskType.normal: buildingMenu.ShowNormalSelect();
                    break;
                case (int)BuildingTaskType.construct: buildingMenu.ShowConstructSelect();
                    break;
                case (int)BuildingTaskType.product: buildingMenu.ShowProduceSelect();
                    break;
                case (int)BuildingTaskType.upgrade: buildingMenu.ShowUpgradeSelect();
                    break;
            }
        }

        public void ToTranslateOperation()
        {
            // Assumes the current game state is a BuildingState.
            BuildingState bs = App.Instance.GameStateMgr.CurrentState as BuildingState;
            bs.mode = BuildingState.BuildingMode.translate;
            // Positions of all buildings are stored before the translate operation is installed
            // and the state changes.
            bs.StoreAllBuildingPos();
            bs.ShowAllBuildingsGrounds();

            TranslateBuildingOperation operation = new TranslateBuildingOperation(stateMgr.logicObj);
            App.Instance.LogicSceneMgr.SetOpMgr(operation);
            // The transforming state's Enter enables the select and colour effect components
            // again.
            stateMgr.logicObj.StateMgr.ChangeToState(LogicObjStateID.BuildingTransforming);
        }
    }
}
