/*
 * Builds an avatar display object synchronously. The named resource is loaded and cloned at the
 * world origin, and its first skinned mesh gets a self-illuminated shader with a grey tint. A
 * flattened shadow and a box collider are attached, and only then is the clone handed to the logic
 * object and marked ready.
 */
using System;
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using Object = UnityEngine.Object;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class AvatarLoader : LogicObjLoader
    {
        public AvatarLoader(string ctrlName, int type) : base(ctrlName, type) { }
        public override void Load(LoaderParam param)
        {
            SingleObjectLoaderParam pa = param as SingleObjectLoaderParam;

            Object pre = App.Instance.ResMgr.LoadRes(pa.resName);
            GameObject clone = Object.Instantiate(pre) as GameObject;
            clone.transform.position = Vector3.zero;

            SkinnedMeshRenderer render = clone.GetComponentInChildren<SkinnedMeshRenderer>();
            if(null != render)
            {
                // The shared material is edited, so every renderer using that material gets the
                // same shader and 0.6 grey tint.
                Material material = render.sharedMaterial;
                material.shader = Shader.Find("Self-Illumin/Diffuse");
                material.color = new Color(0.6f,0.6f,0.6f,1);
            }

            InitShadow(clone);
            AddBoxCollider(clone);

            logicObj.DisplayObject = clone;
            logicObj.ResReady = true;
        }     

        //加载阴影特效
        private void InitShadow(GameObject holder)
        {
            GameObject shadow = Object.Instantiate(Resources.Load("shadow"), holder.transform.position, Quaternion.identity) as GameObject;
            shadow.transform.parent = holder.transform;
            shadow.transform.localPosition = Vector3.zero;
            // (1.5, 0.001, 1.5) * 4 gives a 6 by 6 footprint only 0.004 high, centred under the
            // avatar at its local origin.
            shadow.transform.localScale = new Vector3(1.5f, 0.001f, 1.5f) * 4;
        }
    }
}
