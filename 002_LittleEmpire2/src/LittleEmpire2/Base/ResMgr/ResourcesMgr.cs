/*
 * Loads single assets out of asset bundles and caches them under lower-cased names. GetAsset and
 * GetAssetAsync answer from the cache when they can. Otherwise they queue the listener, and on the
 * first request for a name they ask BundleMgr for the bundle with OnBundleLoaded as its callback.
 * OnBundleLoaded either loads the asset at once and notifies every waiting listener, or starts an
 * async load that Update polls. Update also drives BundleMgr.Update, so Start must have run and
 * Update must be called each frame for any request to finish.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LittleEmpire2.Base.ResMgr
{
    public class LevelListener
    {
        public delegate void OnLevelLoaded(string name);
        public OnLevelLoaded handle;
    }

    public class ResListener
    {
        public delegate void OnResLoaded(UnityEngine.Object newRes, string resName);
        public OnResLoaded handle;
        public string resName;
        public string subResName;
        public ResListener(OnResLoaded func = null, string name = "")
        {
            handle = func;
            resName = name;
        }
    }

    public class ResourceMgr
    {
        private BundleMgr m_bundleMgr;
        private Dictionary<string, List<ResListener>> m_reqQueue = new Dictionary<string, List<ResListener>>();
        private Dictionary<string, AssetBundleRequest> m_AsyncCache = new Dictionary<string, AssetBundleRequest>();
        private Dictionary<string, UnityEngine.Object> m_resCache = new Dictionary<string, UnityEngine.Object>();
        private List<string> m_deleteKeyList = new List<string>();

        public ResourceMgr()
        {
        }

        public void Start()
        {
            m_bundleMgr = new BundleMgr();
            m_bundleMgr.Start();
        }
        
        /// <summary>
        /// Drops only the pending requests; cached assets stay until ClearAllCachedAsset.
        /// </summary>
        public void Shutdown()
        {
            m_reqQueue.Clear();

            if (m_bundleMgr != null)
                m_bundleMgr.Shutdown();
        }

        /// <summary>
        /// Releases every reference held here before asking Unity to unload unused assets, so the
        /// cached objects can count as unused. Pending listeners are discarded without being
        /// called.
        /// </summary>
        public void ClearAllCachedAsset()
        {
            m_reqQueue.Clear();
            m_AsyncCache.Clear();
            m_resCache.Clear();

            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        public UnityEngine.Object LoadRes(string path)
        {
            return Resources.Load(path);
        }

        /// <summary>
        /// Gets the asset.
        /// </summary>
        /// <param name='bundleName'>
        /// Bundle name.
        /// </param>
        /// <param name='subResName'>
        /// Sub res name.
        /// </param>
        /// <param name='listener'>
        /// Listener.
        /// </param>
        public void GetAsset(string bundleName, string subResName, ResListener listener)
        {
            GetAsset(bundleName, subResName, listener, false);
        }

        public void GetAssetAsync(string bundleName, string subResName, ResListener listener)
        {
            GetAsset(bundleName, subResName, listener, true);
        }

        /// <summary>
        /// Names are lower-cased before any lookup, so requests that differ only in case share one
        /// cache entry and one bundle load. A null bundleName or subResName makes ToLower throw
        /// before the empty check runs.
        /// </summary>
        private void GetAsset(string bundleName, string subResName, ResListener listener, bool isAsync)
        {
            string lowerBundleName = bundleName.ToLower();
            string lowerSubResName = subResName.ToLower();

            if (string.IsNullOrEmpty(lowerBundleName))
            {
                Logger.LogWarning("res name is null");
                return;
            }

            if(listener == null)
            {
                Logger.LogWarning("listener is null: " + listener);
                return;
            }

            // On a cache hit the listener is called synchronously, before GetAsset returns.
            if (m_resCache.ContainsKey(lowerBundleName))
            {
                listener.handle(m_resCache[lowerBundleName], listener.resName);
                return;
            }

            listener.subResName = lowerSubResName;
            // Only the first request for a name starts a bundle load; later requests join the same
            // list, and every listener in it is called when the load finishes.
            if (!m_reqQueue.ContainsKey(lowerBundleName))
            {
                List<ResListener> resListenerList = new List<ResListener>();
                resListenerList.Add(listener);
                m_reqQueue.Add(lowerBundleName, resListenerList);
                BundleListener bundleListener = new BundleListener();
                bundleListener.handle = OnBundleLoaded;
                // The lower-cased bundleName comes back as OnBundleLoaded's subResName argument.
                // There it serves as the asset name to load and as the key for the cache and the
                // request queue.
                bundleListener.subResName = lowerBundleName;
                bundleListener.isAsync = isAsync;

                // The file requested is the lower-cased subResName followed by .bundle.
                BundleMgr.GetBundle(lowerSubResName + ".bundle", bundleListener);
            }
            else
            {
                m_reqQueue[lowerBundleName].Add(listener);
            }
        }

        /// <summary>
        /// bundleName here is taken from the bundle's file name and appears only in the log
        /// message; subResName is the key chosen in GetAsset.
        /// </summary>
        public void OnBundleLoaded(AssetBundle bundle, string bundleName, string subResName, bool isAsync)
        {
            if (isAsync)
            {
                AssetBundleRequest ab = bundle.LoadAsync(subResName, typeof(UnityEngine.Object));
                // On this path the bundle is not unloaded, and Update finishes the request once
                // the load is done.
                m_AsyncCache.Add(subResName, ab);
            }
            else
            {
                UnityEngine.Object resObj = bundle.Load(subResName, typeof(UnityEngine.Object));
                if (m_resCache.ContainsKey(subResName))
                {
                    Logger.LogError("same sub res already in asset dic,sub res name:" + subResName + "  bundle name:" + bundleName);
                }
                m_resCache.Add(subResName, resObj);
                List<ResListener> resListenerList = m_reqQueue[subResName];

                foreach (ResListener listener in resListenerList)
                {
                    listener.handle(resObj, listener.resName);
                }
                // Unload(false) releases the bundle itself but keeps the loaded object alive for
                // the cache.
                bundle.Unload(false);
                m_reqQueue.Remove(subResName);
            }
        }

        /// <summary>
        /// Loads the level.
        /// </summary>
        /// <param name='levelName'>
        /// Level name.
        /// </param>
        public void LoadLevel(string levelName)
        {
            Application.LoadLevel(levelName);
        }


        /// <summary>
        /// Finished async loads notify their listeners and are cached, then are removed from both
        /// maps after the loop, because the maps cannot change during enumeration.
        /// </summary>
        public void Update()
        {
            m_bundleMgr.Update();

            if (m_AsyncCache.Count == 0)
                return;

            m_deleteKeyList.Clear();
            foreach (string key in m_AsyncCache.Keys)
            {
                if (m_AsyncCache[key].isDone)
                {
                    List<ResListener> listenerList = m_reqQueue[key];
                    foreach (ResListener listener in listenerList)
                    {
                        listener.handle(m_AsyncCache[key].asset, listener.resName);
                    }
                    m_resCache.Add(key, m_AsyncCache[key].asset);
                    m_deleteKeyList.Add(key);
                }
            }

            foreach (string key in m_deleteKeyList)
            {
                m_reqQueue.Remove(key);
                m_AsyncCache.Remove(key);
            }
        }
    }

}
