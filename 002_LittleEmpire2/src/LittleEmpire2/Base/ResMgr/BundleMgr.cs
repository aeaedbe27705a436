/*
 * Loads asset bundles from the local bundle folder through Unity's WWW and hands them to
 * listeners. GetBundle starts a request for each file URL and groups later listeners for the same
 * file under that request. Update, called once per frame, checks each pending request. When a
 * request is done, Update calls every listener with the bundle and a resource name taken from the
 * file name, then drops the request. InitBundlePath picks the local folder and the remote base URL
 * for each platform, and the LE2_BUNDLE_URL environment variable overrides that URL.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace LittleEmpire2.Base.ResMgr
{
	/// <summary>
	/// isAsync is passed to the handler unchanged; BundleMgr does not act on it.
	/// </summary>
	public class BundleListener
	{
		public delegate void OnBundleLoaded(AssetBundle bundle, string resName, string subResName, bool isAsync);
		public OnBundleLoaded handle;
		public string subResName;
        public bool isAsync =true;
	}
	
	public class AssetBundleRef
	{
		public int refCount;
		public AssetBundle bundle;
		
		public AssetBundleRef()
		{
			bundle = null;
			refCount = 1;
		}
	}

    public class BundleMgr
    {
        public static string m_strLocalBundlePath;
        public static string m_strRemoteBundleUrl;
        /// <summary>
        /// These maps are static, so every BundleMgr instance shares the pending requests; the two
        /// maps are always added to and removed from with the same keys.
        /// </summary>
        private static Dictionary<string, WWW> m_downLoadList = new Dictionary<string, WWW>();
        private static Dictionary<string, List<BundleListener>> m_wwwCallBack = new Dictionary<string, List<BundleListener>>();
        private List<string> m_deleteKeyList = new List<string>();

        public void Start()
        {
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Desktop, editor and web builds keep bundles in a res folder next to the data folder.
        /// Mobile builds use the persistent data folder instead.
        /// </summary>
        public static void InitBundlePath()
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                m_strLocalBundlePath = Application.dataPath + "/../res/";
                m_strRemoteBundleUrl = "http://203.0.113.1:6000/webplayer/";
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                m_strLocalBundlePath = Application.dataPath + "/../res/";
                m_strRemoteBundleUrl = "http://203.0.113.1:6000/webplayer/";
            }
            else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
            {
                m_strLocalBundlePath = Application.dataPath + "/../res/";
                m_strRemoteBundleUrl = "http://203.0.113.1:6000/webplayer/";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                m_strLocalBundlePath = Application.persistentDataPath + "/";
                m_strRemoteBundleUrl = "http://203.0.113.1:6000/iphone/";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                m_strLocalBundlePath = Application.persistentDataPath + "/";
                m_strRemoteBundleUrl = "http://203.0.113.1:6000/android/";
            }
            else
            {
                m_strLocalBundlePath = Application.dataPath + "/";
                m_strRemoteBundleUrl = "http://203.0.113.1:6000/webplayer/";
            }
            // When the environment variable is set, its value replaces the platform URL chosen
            // above.
            m_strRemoteBundleUrl = System.Environment.GetEnvironmentVariable("LE2_BUNDLE_URL") ?? m_strRemoteBundleUrl;
        }

        /// <summary>
        /// Every call creates a new WWW, but for a URL that is already pending only the first one
        /// is kept in m_downLoadList; later calls just add their listener.
        /// </summary>
        public static void GetBundle(string bundleName, BundleListener listener)
        {
            if (string.IsNullOrEmpty(bundleName))
            {
                Logger.LogWarning("FilePath is null");
                return;
            }
            if (listener == null)
            {
                Logger.LogWarning("listener is null: " + listener);
                return;
            }
            string filePath = "file://" + m_strLocalBundlePath + bundleName;
            WWW www = new WWW(filePath);
            if (!m_wwwCallBack.ContainsKey(filePath))
            {
                List<BundleListener> list = new List<BundleListener>();
                list.Add(listener);
                m_wwwCallBack.Add(filePath, list);
                m_downLoadList.Add(filePath, www);
            }
            else
            {
                m_wwwCallBack[filePath].Add(listener);
            }
        }

        private string GetResNameFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return string.Empty;
            string tmpname ;
            if (url.EndsWith(".bundle"))
            {
                tmpname = url.Substring(0, url.Length - 7);
            }
            else
            {
                tmpname = url;
            }
            return Path.GetFileName(tmpname);
        }

        public void Update()
        {
            if (m_downLoadList.Count == 0)
                return;

            m_deleteKeyList.Clear();
            foreach (string url in m_downLoadList.Keys)
            {
                WWW www = m_downLoadList[url];
                // A request with an error stays in both maps; it is logged again on each Update,
                // and its listeners are not called.
                if (www.error != null && www.error != string.Empty)
                {
                    Logger.LogError("www error when load: " + url + ":" + www.error);
                    continue;
                }

                if (www.isDone)
                {
                    // Every listener for a URL receives the same AssetBundle object.
                    List<BundleListener> list = m_wwwCallBack[url];
                    string strResName = GetResNameFromUrl(url);
                    foreach (BundleListener listener in list)
                    {
                        if(listener != null)
                            listener.handle(www.assetBundle, strResName, listener.subResName, listener.isAsync);
                    }
                    m_deleteKeyList.Add(url);
                }
            }

            // Removal waits until after the loop because a dictionary cannot change while its keys
            // are being enumerated.
            foreach (string key in m_deleteKeyList)
            {
                m_wwwCallBack.Remove(key);
                m_downLoadList.Remove(key);
            }
        }
    }
}
