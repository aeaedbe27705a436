/*
 * Draws a footprint plane under a building and swaps its texture to show placement state.
 * LoadChildGo creates the ground prefab, scales it to the building's width and height, gives the
 * shared material the edit texture and applies any flag set before loading. SetTexFlag then moves
 * between the shared material and this renderer's own copy. Flag 0 drops the copy and restores the
 * shared material, flag 1 shows the change texture, and any other value shows the forbidden
 * texture, tiled once per footprint cell. The copy is destroyed with the component.
 */
using System;
using UnityEngine;
using Assets.Scripts.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingGroundEffectComp : ChildLogicObjComp
    {
        Texture2D mOKTexture;
        Texture2D mForbideTexture;
        Texture2D mChangeTexture;

        Material mDefaultMaterial;
        Material mOldMaterial;

        Vector2 oldScale;
        /// <summary>
        /// -1 means no flag has been set yet. The last flag is recorded even while no child exists,
        /// so LoadChildGo can apply it later.
        /// </summary>
        int curFlag = -1;

        private void OnDestroy()
        {
            if (mDefaultMaterial != null)
            {
                UnityEngine.Object.DestroyImmediate(mDefaultMaterial);
                mDefaultMaterial = null;
            }
        }
        public void SetTexFlag(int flag)
        {
            if (childGo != null)
            {
                // Setting the flag already in use does nothing.
                if (curFlag != flag)
                {
                    switch (flag)
                    {
                        case 0: // disable
                            if (mDefaultMaterial != null)
                            {
                                UnityEngine.Object.DestroyImmediate(mDefaultMaterial);
                                mDefaultMaterial = null;
                                childGo.renderer.material = mOldMaterial;
                            }
                            break;
                        case 1:
                            if (mDefaultMaterial == null)
                            {
                                // Renderer.material makes this renderer's own copy, so tiling and
                                // texture changes stay off the shared material.
                                mDefaultMaterial = childGo.renderer.material;
                                // Tiling matches the footprint in cells, so a 3 by 4 building
                                // repeats the texture 3 times across and 4 times down.
                                mDefaultMaterial.SetTextureScale("_MainTex", oldScale);
                            }

                            mDefaultMaterial.SetTexture("_MainTex", mChangeTexture);
                            break;
                        default:
                            if (mDefaultMaterial == null)
                            {
                                mDefaultMaterial = childGo.renderer.material;
                                mDefaultMaterial.SetTextureScale("_MainTex", oldScale);
                            }

                            mDefaultMaterial.SetTexture("_MainTex", mForbideTexture);
                            break;

                    }
                }
            }
            curFlag = flag;
        }
        protected override GameObject LoadChildGo(GameObject pLoadedChild)
        {
            UnityEngine.Object prefab = App.Instance.ResMgr.LoadRes("BuildingGroundPrefab");

            mForbideTexture = App.Instance.ResMgr.LoadRes("buildingforbiden") as Texture2D;
            mOKTexture = App.Instance.ResMgr.LoadRes("buildingEdit") as Texture2D;
            mChangeTexture = App.Instance.ResMgr.LoadRes("buildingtransform") as Texture2D;

            childGo = GameObject.Instantiate(prefab) as GameObject;

            SampleBuildingDataComp dataComp = Owner.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;

            // Each side is divided by 10, so a side of 20 cells gives a scale of 2 on that axis.
            float w = dataComp.bHeight / 10f; // 10 为贴图尺寸
            float h = dataComp.bWidth / 10f;
            childGo.transform.localScale = new Vector3(h, 1, w); // 贴图采用的坐标与模型不同

            oldScale = new Vector2(dataComp.bWidth, dataComp.bHeight);

            mOldMaterial = childGo.renderer.sharedMaterial;
            // This changes the shared material itself, which flag 0 restores.
            mOldMaterial.SetTexture("_MainTex", mOKTexture);
            mOldMaterial.SetTextureScale("_MainTex", new Vector2(1, 1));

            childGo.transform.parent = Owner.DisplayObject.transform;

            Vector3 originalPos = Owner.DisplayObject.transform.position;
            childGo.transform.position = originalPos + new Vector3(0, 0.05f, 0);

            // 设置隐藏显示
            if (curFlag >= 0)
            {
                // curFlag is reset first so that SetTexFlag does not skip this value as unchanged.
                int temp = curFlag;
                curFlag = -1;
                SetTexFlag(temp);
            }

            return childGo;
        }
    }
}
