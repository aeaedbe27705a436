using LittleEmpire2.GameLogic.LogicObjs;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.UnityEx;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    /// <summary>
    /// Shown once production has finished: a harvest button floats above the building and keeps
    /// facing the camera.
    /// </summary>
    public class SampleBuildingProduceCompleteState : LogicObjState
    {
        GameObject m_obj;
        bool m_bInitiate;
        Transform m_camTrans;

        public SampleBuildingProduceCompleteState(int index, LogicObjStateMgr mgr)
            : base(index, mgr)
        {

        }

        public override void Enter()
        {
            //only when the game object has been loaded.
            if (mgr.obj.BodyTransform != null)
            {
                Initiate();

                SampleBuildingDataComp comp = mgr.obj.GetComp((int)LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                comp.PlayAnimation(false);

                // The clip is stopped only if it exists, since indexing a missing clip name gives
                // null.
                if (mgr.obj.BodyTransform.animation != null && mgr.obj.BodyTransform.animation["Take 001"] != null)
                {
                    mgr.obj.BodyTransform.animation.Stop("Take 001");
                }
            }

            //If the building stands in an area where building is forbidden, move it back to its last position.
            if (App.Instance.LogicSceneMgr.IsForbidenBuild(mgr.obj.BodyTransform.transform.position, mgr.obj))
            {
                SampleBuildingDataComp sampleBuildingData = mgr.obj.GetComp((int)LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                if (sampleBuildingData.lastPosition != Vector3.zero)
                {
                    mgr.obj.BodyTransform.transform.position = sampleBuildingData.lastPosition;
                    DataSysBuildings dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                    dataSys.TransformBuilding(mgr.obj);
                }
            }
            // Cached so Update can turn the button toward the camera without looking up the camera
            // each frame.
            m_camTrans = (App.Instance.LogicSceneMgr.GameCamera.UnityCamera).transform;
        }

        void Initiate()
        {
            // The button is built only once and only while there is something to collect. Until
            // then Update keeps calling this method each frame, so it appears as soon as resources
            // are ready.
            if (!m_bInitiate && mgr.obj.HasResourceToCollect)
            {
                m_obj = UnityEngine.Object.Instantiate(Resources.Load("HarvestMenu")) as GameObject;
                m_obj.transform.parent = mgr.obj.BodyTransform.transform;

                //set position and localscale
                m_obj.SetLayerRecursively(NormalCamAI.CullingMask);
                BoxCollider boxCollider = mgr.obj.BodyTransform.GetComponent<BoxCollider>();
                float scale = mgr.obj.BodyTransform.transform.localScale.y;
                // The button sits 2 units above the top of the collider in world space. For
                // example, a collider 3 high with a y scale of 2 places it 3*2+2 = 8 above the
                // base.
                m_obj.transform.position = mgr.obj.BodyTransform.transform.position + new Vector3(0f, boxCollider.size.y * scale + 2.0f, 0f);
                // Dividing by the parent scale keeps the button's on-screen size the same whatever
                // the building scale; a scale of 2 gives a local 0.015.
                m_obj.transform.localScale = new Vector3(0.03f / scale, 0.03f / scale, 1f);
                m_obj.transform.forward = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.forward;
                m_obj.gameObject.GetComponent<HarvestBtnClk>().Building = mgr.obj;
                m_obj.layer = LayerMask.NameToLayer("BuildingMenu");

                m_bInitiate = true;
            }
            if (m_bInitiate)
            {
                NGUITools.SetActive(m_obj, true);
                m_obj.layer = LayerMask.NameToLayer("BuildingMenu");
                m_obj.SetActive(true);
            }
        }

        /// <summary>
        /// Exit only hides the button so it can be reused on the next Enter; Release destroys it.
        /// </summary>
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
                m_obj.transform.forward = m_camTrans.forward;
            }
        }

        public override void Release()
        {
            if (m_obj != null)
            {
                UnityEngine.Object.Destroy(m_obj);
                m_obj = null;
                // Clearing the flag lets a later Initiate build a new button.
                m_bInitiate = false;
            }
        }
    }
}
