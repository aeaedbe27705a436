using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.GameEvent;

namespace LittleEmpire2.GameLogic.GameState
{
    /// <summary>
    /// Loads a character's mesh prefab, animation prefab and texture ahead of a battle, the same
    /// three assets CharacterLoader uses, and keeps them by name for building models later. Each
    /// finished load, found or not, sends one "CachedOneAsset" event, so the battle state counts
    /// three events per cacher.
    /// </summary>
    public class CharacterCacher
    {
        private static Dictionary<string, Object> s_meshes = new Dictionary<string, Object>();
        private static Dictionary<string, Object> s_animations = new Dictionary<string, Object>();
        private static Dictionary<string, Object> s_textures = new Dictionary<string, Object>();

        /// <summary>
        /// model must contain a '_' and texture be at least 13 characters long, as for
        /// CharacterLoader: the animation prefab is named by the model up to its last '_' plus
        /// "_ani", and the first 13 characters of the texture name its bundle.
        /// </summary>
        public CharacterCacher(string model, string texture)
        {
            App.Instance.ResMgr.GetAsset(model + ".prefab", model + ".prefab",
                new ResListener(OnLoadMesh, model));

            string texturePrefix = texture.Substring(0, 13);
            App.Instance.ResMgr.GetAsset(texture + ".png", texturePrefix + "_tex",
                new ResListener(OnLoadTexture, texture));

            string aniName = model.Substring(0, model.LastIndexOf("_")) + "_ani";
            App.Instance.ResMgr.GetAsset(aniName + ".prefab", aniName + ".prefab",
                new ResListener(OnLoadAnimation, aniName));
        }

        public static Object GetCachedMeshAsset(string model)
        {
            return GetCached(s_meshes, model);
        }

        /// <summary>
        /// animation is the animation prefab's name: the model up to its last '_' plus "_ani".
        /// </summary>
        public static Object GetCachedAnimationAsset(string animation)
        {
            return GetCached(s_animations, animation);
        }

        public static Object GetCachedTextureAsset(string texture)
        {
            return GetCached(s_textures, texture);
        }

        private static Object GetCached(Dictionary<string, Object> cache, string name)
        {
            Object res;
            if (!cache.TryGetValue(name, out res))
            {
                Logger.LogWarning("Asset not cached: " + name);
            }
            return res;
        }

        private void OnLoadMesh(Object res, string name)
        {
            OnLoaded(s_meshes, res, name);
        }

        private void OnLoadAnimation(Object res, string name)
        {
            OnLoaded(s_animations, res, name);
        }

        private void OnLoadTexture(Object res, string name)
        {
            OnLoaded(s_textures, res, name);
        }

        private void OnLoaded(Dictionary<string, Object> cache, Object res, string name)
        {
            if (null == res)
            {
                Logger.LogWarning("Failed to cache asset: " + name);
            }
            else
            {
                cache[name] = res;
            }
            App.Instance.EventMgr.SendEvent(new NorGameEvent("CachedOneAsset"));
        }
    }
}
