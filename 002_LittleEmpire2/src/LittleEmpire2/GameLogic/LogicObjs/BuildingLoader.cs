/*
 * Builds a building's display object from three assets requested asynchronously: a mesh prefab and
 * two textures. Load first puts a placeholder into the logic object so it has a display object and
 * a position while loading. Each callback stores its asset, sets its flag and calls
 * ResReadyNotify, which acts only once all three flags are set. It then instantiates the mesh at
 * the placeholder's position under the scene's GlobalPanel and applies a lightmapped shader chosen
 * by the building id. It also sizes a collider from the building config, swaps the clone in as the
 * display object and destroys the placeholder.
 */
using System;
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding;
using Object = UnityEngine.Object;
using ResListener = LittleEmpire2.Base.ResMgr.ResListener;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class BuildingLoader : LogicObjLoader
    {
        /// <summary>
        /// Chooses which data component supplies the building id once the mesh is built.
        /// </summary>
        private bool isRemote;

        private bool bLmTextureReady;
        private Object texture;
        private string textureName;

        private bool bMeshReady;
        private string meshName;
        private Object mesh;

        private bool bClearEffectCreated;
        private string clearEffectName;
        private Object clearEffect;

        public BuildingLoader(string name, int type) : base(name, type) { }

        public override void Load(LoaderParam param)
        {
            // An existing display object is kept as the placeholder and destroyed when loading
            // completes, so calling Load again replaces whatever is currently shown.
            if (null == logicObj.DisplayObject)
            {
                // The empty placeholder gives the logic object something to hold while the assets
                // load; its position is copied to the finished mesh.
                GameObject go = new GameObject();
                go.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                logicObj.DisplayObject = go;
            }

            BuildingLoaderParam pa = param as BuildingLoaderParam;
            meshName = pa.mesh;
            // The asset named by pa.texture is stored as the clear effect and ends up as _MainTex;
            // the one named by pa.clearEffect fills the lightmap slot.
            clearEffectName = pa.texture;
            textureName = pa.clearEffect;
            // Flags are cleared so this Load waits for its own three callbacks before building.
            bMeshReady = false;
            bClearEffectCreated = false;
            bLmTextureReady = false;
            isRemote = pa.remote;
            // The three requests complete through separate callbacks; the code does not rely on
            // their order, because each callback ends in ResReadyNotify.
            App.Instance.ResMgr.GetAsset(meshName + ".prefab", meshName + ".prefab",
                new ResListener(OnLoadMeshPrefab, string.Empty));
            App.Instance.ResMgr.GetAsset(clearEffectName + ".png", clearEffectName + "_tex",
                new ResListener(OnLoadTexture, string.Empty));
            App.Instance.ResMgr.GetAsset(textureName + ".png", clearEffectName + "_tex",
                new ResListener(OnLoadlmTexture, string.Empty));
        }

        private void ResReadyNotify()
        {
            // The body runs only on the callback that delivers the last of the three assets;
            // earlier calls fall through.
            if (bMeshReady && bClearEffectCreated && bLmTextureReady)
            {
                GameObject hodler = logicObj.DisplayObject;
                GameObject clone = Object.Instantiate(mesh) as GameObject;
                clone.transform.position = hodler.transform.position;

                // Requires an active object named GlobalPanel in the scene; without it Find
                // returns null and the parenting below throws.
                GameObject panel = GameObject.Find("GlobalPanel");
                clone.transform.parent = panel.transform;

                Texture clearTexture = clearEffect as Texture;
                Texture lmTexture = texture as Texture;
                MeshRenderer mr = clone.GetComponentInChildren<MeshRenderer>();
                // Without a MeshRenderer anywhere in the clone, no material, id lookup or collider
                // is applied, but the building is still marked ready.
                if (null != mr)
                {
                    int id;
                    if (!isRemote){
                        SampleBuildingDataComp comp = logicObj.GetComp(LogicObjCompID.BuildingData)
                            as SampleBuildingDataComp;
                        id = comp.id;
                    }
                    else{
                        RemoteBuildingDataComp comp = logicObj.GetComp(LogicObjCompID.RemoteBuildingData) 
                            as RemoteBuildingDataComp;
                        id = comp.BuildingID;
                    }
                    SetMaterial(id,mr,clearTexture,lmTexture);
                    com.zenmera.highlordserver.proto.config.PBBuildingConf buildingCnf = App.Instance.configMgr.GetBuildingConf(id);
                    AddCollider(clone, buildingCnf);
                }

                // The display object is swapped and marked ready before the placeholder is
                // destroyed, so the logic object never refers to a destroyed placeholder.
                logicObj.DisplayObject = clone;

                logicObj.ResReady = true;

                // DestroyImmediate removes the placeholder at once rather than at the end of the
                // frame.
                Object.DestroyImmediate(hodler);
            }
        }

        /// <summary>
        /// Both branches write the same two textures and a white tint to the shared material, so
        /// every renderer sharing it changes. The four listed building ids get the cutout shader,
        /// and all others get the plain one plus _KPro 1.0 and _Average 0.3. Any exception is
        /// swallowed, leaving the material as far as it got.
        /// </summary>
        static void SetMaterial(int id, MeshRenderer mr, Texture texture,Texture texture1)
        {
            try
            {
                switch ((GlobalType)id)
                {
                    case GlobalType.ElfTreeHouse: 
                    case GlobalType.Knowledgetrees:
                    case GlobalType.elfpavilion:
                    case GlobalType.mgctree: 
                        mr.sharedMaterial.shader = Shader.Find("Custom/Lightmapped/DiffuseCut");
                        mr.sharedMaterial.SetTexture("_MainTex", texture);
                        mr.sharedMaterial.SetTexture("_LightMap", texture1);
                        mr.sharedMaterial.SetColor("_Color", Color.white);
                        break;
                    default:
                        mr.sharedMaterial.shader = Shader.Find("Custom/Lightmapped/Diffuse");
                        mr.sharedMaterial.SetTexture("_MainTex", texture);
                        mr.sharedMaterial.SetTexture("_LightMap", texture1);
                        mr.sharedMaterial.SetColor("_Color", Color.white);

                        mr.sharedMaterial.SetFloat("_KPro", 1.0f);
                        mr.sharedMaterial.SetFloat("_Average", 0.3f);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A null asset is ignored and the flag stays false, so the building never becomes ready;
        /// both texture callbacks behave the same way.
        /// </summary>
        private void OnLoadMeshPrefab(Object res, string name)
        {
            if (null == res)
            {
                return;
            }

            mesh = res;
            bMeshReady = true;
            ResReadyNotify();
        }

        private void OnLoadTexture(Object res, string name)
        {
            if (null == res)
            {
                return;
            }

            clearEffect = res;
            bClearEffectCreated = true;
            ResReadyNotify();
        }

        private void OnLoadlmTexture(Object res, string name)
        {
            if (null == res)
            {
                return;
            }

            texture = res;
            bLmTextureReady = true;
            ResReadyNotify();
        }

        /// <summary>
        /// AddBoxCollider returns an existing BoxCollider unchanged or adds a new one. If the root
        /// has no MeshRenderer, the collider is fitted to the children's render bounds. Otherwise
        /// its current size is widened to at least the configured width on x and height on z; for
        /// example size (3, 2, 5) with width 4 and height 6 becomes (4, 2, 6).
        /// </summary>
        private void AddCollider(GameObject clone, com.zenmera.highlordserver.proto.config.PBBuildingConf buildingCnf)
        {
            BoxCollider collider = AddBoxCollider(clone);
            if (clone.GetComponent<MeshRenderer>() == null)
            {
                MeshRenderer[] childRenders = clone.GetComponentsInChildren<MeshRenderer>();
                // GetComponentsInChildren returns an empty array rather than null; with no child
                // renderers the bounds stay a zero box at the root, giving a zero-size collider.
                if (childRenders != null)
                {
                    //获得所有子元素的长宽高以及所处位置
                    Bounds childBounds = new Bounds(clone.transform.position, Vector3.zero);
                    foreach (MeshRenderer render in childRenders)
                    {
                        // Because the bounds start as a zero box at the root's position, the
                        // result always includes the root's pivot, even if every mesh sits away
                        // from it.
                        childBounds.Encapsulate(render.bounds);
                    }
                    //把长宽高换成父类变形坐标系的，如果父类没有动过，那一致
                    Vector3 min = clone.transform.InverseTransformPoint(childBounds.min);
                    Vector3 max = clone.transform.InverseTransformPoint(childBounds.max);

                    //计算size和center的值
                    Vector3 minToMax = max - min;
                    // Abs keeps sizes positive when rotation or negative scale flips an axis so
                    // that max is below min. Example: local min (-1, 0, -2) and max (3, 4, 2) give
                    // center (1, 2, 0) and size (4, 4, 4).
                    collider.center = (min + max) / 2;
                    collider.size = new Vector3(Math.Abs(minToMax.x), Math.Abs(minToMax.y), Math.Abs(minToMax.z));
                }
            }
            else
            {
                Vector3 curSize = collider.size;
                collider.size = new Vector3(Math.Max(buildingCnf.width, curSize.x), curSize.y,
                    Math.Max(buildingCnf.height, curSize.z));
            }
           
        }
    }
}
