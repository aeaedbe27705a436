/*
 * Builds a character from a PBWarriorConf by requesting three assets through the resource manager:
 * the mesh prefab, the texture and the animation prefab. The requests complete in any order. Each
 * callback stores its asset and sets a flag, and ResReadyNotify assembles the character only after
 * all three flags are set. A failed load logs an error and leaves its flag clear, so no character
 * is built from that Make call.
 */
using System;
using UnityEngine;
using LittleEmpire2.Base.ResMgr;

namespace LittleEmpire2.SkillPlayer
{
    public class CharMaker
    {
        /// <summary>
        /// Receives the instantiated character once all three assets are in place.
        /// </summary>
        public delegate void OnResLoaded(GameObject obj);

        public CharMaker(com.zenmera.highlordserver.proto.config.PBWarriorConf conf,
            OnResLoaded onResloaded = null)
        {
            m_Conf = conf;
            m_Onloaded = onResloaded;
        }

        public void Make()
        {
            App.Instance.ResMgr.GetAsset(m_Conf.model + ".prefab", m_Conf.model + ".prefab",
                                           new LittleEmpire2.Base.ResMgr.ResListener(
                                               OnLoadMeshPrefab, string.Empty));
            // The texture name must be at least 13 characters long, or Substring throws.
            String texShortName = m_Conf.texture.Substring(0, 13);

            App.Instance.ResMgr.GetAsset(m_Conf.texture + ".png", texShortName + "_tex",
                                           new LittleEmpire2.Base.ResMgr.ResListener(
                                               OnLoadTexture, string.Empty));
            
            // The animation prefab name is the model name up to its last underscore, plus
            // "_ani.prefab"; a model "abc_1" requests "abc_ani.prefab". A model name with no
            // underscore makes LastIndexOf return -1, and Substring then throws.
            String aniShortName = m_Conf.model.Substring(0, m_Conf.model.LastIndexOf("_"));
            App.Instance.ResMgr.GetAsset(aniShortName + "_ani.prefab", aniShortName + "_ani.prefab",
                                           new LittleEmpire2.Base.ResMgr.ResListener(OnLoadAniPrefab, string.Empty));

        }

        #region On Load Resource

        void OnLoadMeshPrefab(UnityEngine.Object source, string file)
        {
            if (null == source)
            {
                Logger.LogError("create mesh failed");
                return;
            }
            Logger.Log("create mesh success");
            m_MeshObj = source;
            m_MeshLoaded = true;
            ResReadyNotify();
        }

        void OnLoadAniPrefab(UnityEngine.Object source, string file)
        {
            if (null == source)
            {
                Logger.LogError("create ani failed");
                return;
            }
            Logger.Log("create ani success");
            m_AniObj = source;
            m_AniLoaded = true;
            ResReadyNotify();
        }

        void OnLoadTexture(UnityEngine.Object source, string file)
        {
            if (null == source)
            {
                Logger.LogError("create texture failed");
                return;
            }
            Logger.Log("create texture success");
            m_TexObj = source;
            m_TexLoaded = true;
            ResReadyNotify();
        }

        /// <summary>
        /// Called after every successful load; it does nothing until the last of the three assets
        /// arrives.
        /// </summary>
        private void ResReadyNotify()
        {
            if (m_MeshLoaded && m_TexLoaded && m_AniLoaded)
            {
                // The character is created at the origin with no rotation, and only the "idle"
                // clip is copied onto it from the animation prefab.
                GameObject prioChar = UnityEngine.Object.Instantiate(m_MeshObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                LittleEmpire2.GameLogic.LogicObjs.CharacterLoader.CopyAnimation(prioChar, m_AniObj, "idle");

                Texture tex = m_TexObj as UnityEngine.Texture;
                SkinnedMeshRenderer meshRender = prioChar.GetComponentInChildren<SkinnedMeshRenderer>();
                // Only the first SkinnedMeshRenderer found gets the texture.
                if(null != meshRender)
                {
                    meshRender.material.mainTexture = tex;
                }

                Transform[] transArray = prioChar.GetComponentsInChildren<Transform>();
                
                if(null != m_Onloaded)
                {
                    m_Onloaded(prioChar);
                }

                // Clearing the flags and references after the callback lets the same CharMaker run
                // Make again for a fresh character.
                m_MeshLoaded = false;
                m_TexLoaded = false;
                m_AniLoaded = false;
                m_MeshObj = null;
                m_AniObj = null;
                m_TexObj = null;
            }
        }
        #endregion

        private bool m_AniLoaded;
        private UnityEngine.Object m_AniObj;
        private com.zenmera.highlordserver.proto.config.PBWarriorConf m_Conf;
        private OnResLoaded m_Onloaded;
        private bool m_MeshLoaded;
        private UnityEngine.Object m_MeshObj;
        private bool m_TexLoaded;
        private UnityEngine.Object m_TexObj;
    }
}
