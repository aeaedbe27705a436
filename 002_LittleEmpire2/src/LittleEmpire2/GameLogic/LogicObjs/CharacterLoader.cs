/*
 * Assembles an animated character from three asynchronously requested assets: a mesh prefab, a
 * texture, and an animation prefab whose name is derived from the mesh path. Each callback stores
 * its asset, sets its flag and calls ResReadyNotify, which builds only when all three are present.
 * The mesh is cloned at initPos, scaled uniformly, given the animation clips and retextured with
 * Diffuse. It is then passed to the Initiated hook for subclasses and given a shadow before the
 * logic object is marked ready.
 */
using System;
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.GameState;
using Object = UnityEngine.Object;
using ResListener = LittleEmpire2.Base.ResMgr.ResListener;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class CharacterLoader :LogicObjLoader
    {
        private bool bAniPrepared = false;
        private Object aniPrefab;

        private bool bMeshReady = false;
        private Object mesh;

        private float shadowZ;
        private float shadowX;
        private float size;
        private bool bTextureReady = false;
        private string textureName;
        private Object texture;
        private Vector3 position = Vector3.zero;

        public CharacterLoader(string ctrlName, int type) : base(ctrlName, type)
        {
        }

        public override void Load(LoaderParam param)
        {
            CharacterLoaderParam pa = param as CharacterLoaderParam;
            textureName = pa.texturePath;
            size = pa.size;
            shadowX = pa.sizeX;
            shadowZ = pa.sizeZ;
            position = pa.initPos;
            App.Instance.ResMgr.GetAsset(pa.meshPath + ".prefab", pa.meshPath + ".prefab",
                new ResListener(OnLoadMeshPrefab, string.Empty));
            // textureName must have at least 13 characters, otherwise Substring throws; the prefix
            // only forms the second argument of the texture request.
            string texturePrefix = textureName.Substring(0, 13);//贴图名称：基础名+n000     例如monster_1019

            App.Instance.ResMgr.GetAsset(textureName + ".png", texturePrefix + "_tex", new ResListener(OnLoadTexture, string.Empty));
            // The animation prefab name is the mesh path up to its last underscore, e.g. "hero_01"
            // requests "hero_ani.prefab"; a path without an underscore makes LastIndexOf return -1
            // and Substring throw.
            string aniName = pa.meshPath.Substring(0, pa.meshPath.LastIndexOf("_"));
            App.Instance.ResMgr.GetAsset(aniName + "_ani.prefab", aniName + "_ani.prefab",
                new ResListener(OnLoadAniPrefab, string.Empty));
        }

        /// <summary>
        /// Hook for subclasses; it runs only when the clone has a SkinnedMeshRenderer, after the
        /// material is set and before the shadow is added.
        /// </summary>
        protected virtual void Initiated(GameObject holder) { }

        private void ResReadyNotify()
        {
            if (bMeshReady && bTextureReady && bAniPrepared)
            {
                GameObject clone = Object.Instantiate(mesh) as GameObject;
                clone.transform.position = position;
                clone.transform.localScale = new Vector3(size, size, size);
                CopyAnimation(clone, aniPrefab);

                Texture tex = texture as Texture;
                SkinnedMeshRenderer render = clone.GetComponentInChildren<SkinnedMeshRenderer>();

                if (null != render)
                {
                    // render.material gives this renderer its own material copy, so the Diffuse
                    // shader and texture do not change other characters sharing the prefab's
                    // material.
                    render.material.shader = Shader.Find("Diffuse");
                    render.material.mainTexture = tex;
                    render.material.SetColor("_Color", new UnityEngine.Color(1,1,1));
                    Initiated(clone);
                }

                InitShadow(clone);
                logicObj.DisplayObject = clone;
                logicObj.ResReady = true;
            }
        }

        /// <summary>
        /// Copies every clip from a temporary instance of pre onto the clone's Animation, adding
        /// that component if missing, then destroys the instance. pre must have an Animation on its
        /// root. action must name one of the copied clips, or the indexer returns null and setting
        /// wrapMode throws; passing null skips playback.
        /// </summary>
        public static Animation CopyAnimation(GameObject clone, Object pre, string action = "idle")
        {
            Animation animation = clone.GetComponent<Animation>();
            if (animation == null)
            {
                animation = clone.AddComponent<Animation>();
            }

            GameObject prefab = Object.Instantiate(pre) as GameObject;
            Animation thisAnimation = prefab.GetComponent<Animation>();

            foreach (AnimationState state in thisAnimation)
            {
                AnimationClip clip = state.clip;
                animation.AddClip(clip, clip.name);
            }
            Object.Destroy(prefab);
            animation.playAutomatically = true;
            if (action != null)
            {
                animation[action].wrapMode = WrapMode.Loop;
                animation.Play(action);
            }

            return animation;
        }

        /// <summary>
        /// A null asset is dropped without setting the flag, so the character is never built; the
        /// other two callbacks behave the same way.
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

        private void OnLoadAniPrefab(Object res, string name)
        {
            if (null == res)
            {
                return;
            }

            aniPrefab = res;
            bAniPrepared = true;
            ResReadyNotify();
        }

        private void OnLoadTexture(Object res, string name)
        {
            if (null == res)
            {
                return;
            }

            texture = res;
            bTextureReady = true;
            ResReadyNotify();
        }

        //加载阴影特效
        private void InitShadow(GameObject holder)
        {
            // Either extent 0 disables the shadow; otherwise the default 4 by 4 gives a scale of
            // (16, 0.004, 16).
            if (shadowX == 0 || shadowZ == 0)
            {
                return;
            }

            GameObject shadow = Object.Instantiate(Resources.Load("shadow"), holder.transform.position, Quaternion.identity) as GameObject;
            shadow.transform.parent = holder.transform;
            shadow.transform.localPosition = Vector3.zero;
            shadow.transform.localScale = new Vector3(shadowX, 0.001f, shadowZ) * 4;
        }
    }
}
