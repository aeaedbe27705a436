/*
 * Handles a building whose production has finished. Enter stops the building's animation and, once
 * the object has resources to collect, puts a harvest menu above it that keeps facing the camera.
 * Initiate creates the menu at most once, guarded by m_bInitiate, and later calls only reactivate
 * it. Until the menu exists, Update keeps calling Initiate each frame; after that it only turns
 * the menu toward the camera. Exit hides the menu, and Release destroys it and resets the flag so
 * a later Initiate builds a new one. Like the normal state, Enter returns a building on a
 * forbidden spot to its stored original position.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.UnityEx;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingProduceCompleteState : LogicObjState
    {
        /// <summary>
        /// Harvest menu instance. It is null until Initiate creates it and again after Release.
        /// </summary>
        GameObject m_obj;
        /// <summary>
        /// Becomes true once m_obj has been created and decides whether Update creates the menu or
        /// orients it.
        /// </summary>
        bool m_bInitiate;
        /// <summary>
        /// Camera transform cached in Enter. Update reads it every frame once the menu exists.
        /// </summary>
        Transform m_camTrans;

        public SampleBuildingProduceCompleteState(int index, LogicObjStateMgr mgr)
            : base(index, mgr)
        {

        }

        public override void Enter()
        {
            //only when the game object has been loaded.
            if (stateMgr.logicObj.DisplayObject != null)
            {
                Initiate();

                SampleBuildingDataComp comp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                comp.PlayAnimation(false);

                // Stops the clip only when an Animation component exists and has a state by that
                // name.
                if (stateMgr.logicObj.DisplayObject.animation != null && stateMgr.logicObj.DisplayObject.animation["Take 001"] != null)
                {
                    stateMgr.logicObj.DisplayObject.animation.Stop("Take 001");
                }
            }

            //If the building stands in an area where building is forbidden, move it back to its last position.
            if (App.Instance.LogicSceneMgr.IsForbidenBuild(stateMgr.logicObj.DisplayObject.transform.position, stateMgr.logicObj))
            {
                SampleBuildingDataComp sampleBuildingData = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                if (sampleBuildingData.originalPos != Vector3.zero)
                {
                    stateMgr.logicObj.DisplayObject.transform.position = sampleBuildingData.originalPos;
                    DataSysBuildings dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                    dataSys.TransformBuilding(stateMgr.logicObj);
                }
            }
            // Update dereferences this as soon as m_bInitiate is true, so it must be set here.
            m_camTrans = (App.Instance.LogicSceneMgr.GameCamera.UnityCamera).transform;
        }

        void Initiate()
        {
            // While HasResourceToCollect is false the flag stays false, so Update retries creation
            // every frame until resources appear.
            if (!m_bInitiate && stateMgr.logicObj.HasResourceToCollect)
            {
                m_obj = UnityEngine.Object.Instantiate(Resources.Load("HarvestMenu")) as GameObject;
                m_obj.transform.parent = stateMgr.logicObj.DisplayObject.transform;

                //set position and localscale
                m_obj.SetLayerRecursively(NormalCamAI.SelectionLayer);
                BoxCollider boxCollider = stateMgr.logicObj.DisplayObject.GetComponent<BoxCollider>();
                float scale = stateMgr.logicObj.DisplayObject.transform.localScale.y;
                // Puts the menu 2 units above the top of the collider. For example, a collider 4
                // high on a building with y scale 0.5 gives 4 * 0.5 + 2 = 4 units above the
                // building's position.
                m_obj.transform.position = stateMgr.logicObj.DisplayObject.transform.position + new Vector3(0f, boxCollider.size.y * scale + 2.0f, 0f);
                // Dividing by the parent's y scale offsets the inherited scale. With scale 0.5 the
                // local scale becomes 0.06, which comes back to about 0.03 in the world on axes
                // scaled like y. Z stays 1.
                m_obj.transform.localScale = new Vector3(0.03f / scale, 0.03f / scale, 1f);
                m_obj.transform.forward = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.forward;
                m_obj.gameObject.GetComponent<HarvestBtnClk>().Building = stateMgr.logicObj;
                // Only the root's layer changes here; children keep the selection layer set above.
                m_obj.layer = LayerMask.NameToLayer("BuildingMenu");

                m_bInitiate = true;
            }
            if (m_bInitiate)
            {
                // Runs on the first call and on every later reactivation after Exit has hidden the
                // menu.
                NGUITools.SetActive(m_obj, true);
                m_obj.layer = LayerMask.NameToLayer("BuildingMenu");
                m_obj.SetActive(true);
            }
        }

        public override void Exit()
        {
            if (m_obj != null)
            {
                NGUITools.SetActive(m_obj, false);
                m_obj.SetActive(false);
            }
        }

        public override void Update()
        {
            if (!m_bInitiate)
            {
                Initiate();
            }
            else
            {
                // Copies the camera's forward every frame so the menu keeps facing the camera as
                // the view moves.
                m_obj.transform.forward = m_camTrans.forward;
            }
        }

        public override void Release()
        {
            if (m_obj != null)
            {
                UnityEngine.Object.Destroy(m_obj);
                m_obj = null;
                // The flag is reset only when a menu existed, so the next Initiate builds a fresh
                // one.
                m_bInitiate = false;
            }
        }
    }
}
