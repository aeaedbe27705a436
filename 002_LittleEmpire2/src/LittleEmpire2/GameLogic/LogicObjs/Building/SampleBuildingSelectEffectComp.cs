/*
 * Shows the selection visuals of a building. After the display resource loads, it builds four
 * arrow markers around the building's footprint and a floating info panel, all on the selection
 * layer. Enabling the component shows them and marks the road connection as changing. It also
 * fills the level label from the building data and the name from the building config. Disabling
 * hides them and clears the flag, and Update turns the panel toward the camera each frame.
 * OnResLoaded must run before the first enable, because the enable path uses the arrows, labels
 * and building data it sets up.
 */
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.UnityEx;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingSelectEffectComp : LogicObjComp
    {
        /// <summary>
        /// One arrow per side of the footprint: arrows 1 and 2 sit on +x and -x, arrows 3 and 4 on
        /// -z and +z.
        /// </summary>
        GameObject arrow1_buildingsel;
        GameObject arrow2_buildingsel;
        GameObject arrow3_buildingsel;
        GameObject arrow4_buildingsel;
        /// <summary>
        /// Looked up on enable and kept so that disable can clear the same component's mChanging
        /// flag.
        /// </summary>
        ConnectionComp connectionComponent;
        /// <summary>
        /// Info panel instance, holding the LevelLabel, NameLabel and Icon children.
        /// </summary>
        GameObject mObject;

        Transform m_camTrans;//UI is always face to camera
        UILabel m_levelLabel;
        UILabel m_nameLabel;
        Transform m_bgSprite;

        SampleBuildingDataComp buildingInfo;


        private void Update()
        {
            // Relies on mObject and m_camTrans from OnResLoaded, so it cannot run before the
            // resource has loaded.
            mObject.transform.forward = m_camTrans.forward;
        }

        protected override void OnResLoaded(GameObject gameObject)
        {
            base.OnResLoaded(gameObject);

            m_camTrans = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform;

            // One loaded asset is instanced four times.
            UnityEngine.Object arrowAsset = App.Instance.ResMgr.LoadRes("ArrowPrefab");
            arrow1_buildingsel = UnityEngine.Object.Instantiate(arrowAsset) as GameObject;
            arrow2_buildingsel = UnityEngine.Object.Instantiate(arrowAsset) as GameObject;
            arrow3_buildingsel = UnityEngine.Object.Instantiate(arrowAsset) as GameObject;
            arrow4_buildingsel = UnityEngine.Object.Instantiate(arrowAsset) as GameObject;

            buildingInfo = Owner.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;

            float distance;
            // An even footprint width puts the arrows 0.5 beyond the half-width and any other
            // width puts them 1 beyond.
            if (buildingInfo.bWidth % 2 == 0) distance = 0.5f; else distance = 1f;


            float x,y,z;
            float arrowRangeWidth = 140f;
            // The 140 range is divided by the building's scale on each axis, so the arrows
            // parented below keep roughly the same world size. For example, a building scale of
            // 0.5 gives a local scale of 280.
            x = arrowRangeWidth/gameObject.transform.localScale.x;
            y = arrowRangeWidth/gameObject.transform.localScale.y;
            z = arrowRangeWidth/gameObject.transform.localScale.z;

            arrow1_buildingsel.transform.parent = gameObject.transform;
            // For a width of 4 the x offset is 4 / 2 + 0.5 = 2.5. The arrow is raised 0.02 above
            // the building's base.
            arrow1_buildingsel.transform.position = gameObject.transform.position + new Vector3(buildingInfo.bWidth / 2 + distance, 0.02f, 0f);
            arrow1_buildingsel.transform.localScale = new Vector3(x, y, z);
            // Each arrow's yaw is rotated to match its side; arrows on opposite sides differ by
            // 180 degrees.
            arrow1_buildingsel.transform.rotation = Quaternion.Euler(0, -45, 0);

            arrow2_buildingsel.transform.parent = gameObject.transform;
            arrow2_buildingsel.transform.position = gameObject.transform.position + new Vector3(-buildingInfo.bWidth / 2 - distance, 0.02f, 0f);
            arrow2_buildingsel.transform.localScale = new Vector3(x, y, z);
            arrow2_buildingsel.transform.rotation = Quaternion.Euler(0, 135, 0);

            arrow3_buildingsel.transform.parent = gameObject.transform;
            // Arrows 3 and 4 use bHeight along z in the same way arrows 1 and 2 use bWidth along
            // x.
            arrow3_buildingsel.transform.position = gameObject.transform.position + new Vector3(0, 0.02f, -buildingInfo.bHeight / 2 - distance);
            arrow3_buildingsel.transform.localScale = new Vector3(x, y, z);
            arrow3_buildingsel.transform.rotation = Quaternion.Euler(0, 45, 0);

            arrow4_buildingsel.transform.parent = gameObject.transform;
            arrow4_buildingsel.transform.position = gameObject.transform.position + new Vector3(0f, 0.02f, buildingInfo.bHeight / 2 + distance);
            arrow4_buildingsel.transform.localScale = new Vector3(x, y, z);
            arrow4_buildingsel.transform.rotation = Quaternion.Euler(0, -135, 0);

            mObject = UnityEngine.Object.Instantiate(Resources.Load("BuildingInfoUI")) as GameObject;
            mObject.transform.parent = Owner.DisplayObject.transform;
            BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
            float gameobjectScale = gameObject.transform.localScale.y;
            // Puts the panel at the top of the collider scaled by the building's y scale. For
            // example, a collider 4 high at scale 0.5 places it 2 units up.
            mObject.transform.position = gameObject.transform.position + new Vector3(0, boxCollider.size.y * gameobjectScale);
            mObject.transform.forward = m_camTrans.forward;

            // The prefab must contain children named LevelLabel, NameLabel and Icon.
            m_levelLabel = mObject.transform.FindChild("LevelLabel").GetComponent<UILabel>();
            m_nameLabel = mObject.transform.FindChild("NameLabel").GetComponent<UILabel>();
            m_bgSprite = mObject.transform.FindChild("Icon");

            arrow1_buildingsel.SetLayerRecursively(NormalCamAI.SelectionLayer);
            arrow2_buildingsel.SetLayerRecursively(NormalCamAI.SelectionLayer);
            arrow3_buildingsel.SetLayerRecursively(NormalCamAI.SelectionLayer);
            arrow4_buildingsel.SetLayerRecursively(NormalCamAI.SelectionLayer);
            mObject.SetLayerRecursively(NormalCamAI.SelectionLayer);
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();

            arrow1_buildingsel.SetActive(true);
            arrow2_buildingsel.SetActive(true);
            arrow3_buildingsel.SetActive(true);
            arrow4_buildingsel.SetActive(true);

            // Fetched again on each enable, so the flag is set on whatever connection component
            // the owner has at that moment.
            connectionComponent = Owner.GetComp(LogicObjCompID.RoadConnection) as ConnectionComp;
            if (connectionComponent == null)
            {
                connectionComponent = Owner.GetComp(LogicObjCompID.RoadConnection) as ConnectionComp;
            }
            if (connectionComponent != null)
            {
                connectionComponent.mChanging = true;
            }

            if (mObject != null)
            {
                NGUITools.SetActive(mObject, true);
            }

            try
            {                
                // The building id is cast to GlobalType. Ids outside the listed cases get an empty
                // level label and a hidden icon.
                GlobalType type = (GlobalType)buildingInfo.id;
                switch (type)
                {
                    case GlobalType.Goldmine:
                    case GlobalType.Residence:
                    case GlobalType.Warehouse:
                    case GlobalType.Barracks:
                    case GlobalType.ElfTreeHouse:
                    case GlobalType.TrainingInstitute:
                    case GlobalType.Knowledgetrees:
                        // NOTE if level is not available, set it to 1
                        if (buildingInfo.viewData != null)
                        {
                            // The label shows the stored level plus one, so a level of 0 displays
                            // as "Lv1".
                            m_levelLabel.text = "Lv" + (buildingInfo.viewData.level + 1);   
                            m_bgSprite.gameObject.SetActive(true);
                        }
                        else
                        {
                            m_levelLabel.text = "Lv1";
                            m_bgSprite.gameObject.SetActive(true);
                        }                        
                        break;
                    default:
                        m_levelLabel.text = string.Empty;
                        m_bgSprite.gameObject.SetActive(false);
                        break;
                }
            }
            catch (System.Exception)
            {
                m_levelLabel.text = string.Empty;
                m_bgSprite.gameObject.SetActive(false);
            }
            // name
            PBBuildingConf buildingConfData = App.Instance.configMgr.GetBuildingConf(buildingInfo.id);
            // The name lookup sits outside the try, so it runs whichever level branch was taken.
            m_nameLabel.text = buildingConfData.name;
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();

            // The four arrows are created together in OnResLoaded, so checking the first one
            // covers all of them.
            if (arrow1_buildingsel != null)
            {
                arrow1_buildingsel.SetActive(false);
                arrow2_buildingsel.SetActive(false);
                arrow3_buildingsel.SetActive(false);
                arrow4_buildingsel.SetActive(false);                
            }

            if (mObject != null)
            {
                NGUITools.SetActive(mObject, false);
            }

            if (connectionComponent != null)
            {
                connectionComponent.mChanging = false;
            }
        }

    }
}
