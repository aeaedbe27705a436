/*
 * Queues WWW download tasks by URL and runs at most five at once. LoadWWWFile only puts a
 * DownLoadTask in the wait map. Each Update first advances the running tasks and releases the
 * finished ones, then moves waiting tasks into the running map until the limit is reached. Update
 * must be called regularly for anything to download. Shutdown releases the running tasks and drops
 * the queued ones.
 */
using System.Collections.Generic;

using UnityEngine;

namespace LittleEmpire2.Base.ResMgr
{
    /// <summary>
    /// WWW文件管理
    /// </summary>
    public class WWWFileMgr
    {
        /// <summary>
        /// Running tasks keyed by URL; only UpdateWaitMap adds to it, and it stops adding at
        /// maxDownLoadNum.
        /// </summary>
        private Dictionary<string, DownLoadTask> downLoadMap = new Dictionary<string, DownLoadTask>();
        private Dictionary<string, DownLoadTask> waitMap = new Dictionary<string, DownLoadTask>();

        /// <summary>
        /// Scratch list of keys to remove, shared by both update passes, and each pass clears it
        /// first; removal is deferred because changing a Dictionary while enumerating it throws.
        /// </summary>
        private List<string> colorToRemove = new List<string>();

        const long maxDownLoadNum = 5;


        #region Init

        public WWWFileMgr()
        {
        }

        public void Start()
        {

        }

        public void Shutdown()
        {
            foreach (string url in downLoadMap.Keys)
            {
                downLoadMap[url].Release();
            }
            downLoadMap.Clear();

            // Queued tasks were never begun, so they are dropped without Release.
            waitMap.Clear();

            colorToRemove.Clear();
        }

        #endregion

        #region Update

        public bool IsDownloading(string url)
        {
            return downLoadMap.ContainsKey(url);
        }

        public void LoadWWWFile(string url, WWWListener listener)
        {
            if (string.IsNullOrEmpty(url))
            {
                Logger.LogWarning("Url is null");
                return;
            }

            if (listener == null)
            {
                Logger.LogWarning("listener is null: " + listener);
                return;
            }

            // A URL already waiting is ignored, so a second listener for it is not attached; a URL
            // that is currently downloading can still be queued and starts once its running task
            // is removed.
            if (!waitMap.ContainsKey(url))
            {
                DownLoadTask dt = new DownLoadTask();
                dt.Init(url, listener);

                waitMap.Add(url, dt);
            }
        }

        private void UpdateDownLoadMap()
        {
            if (downLoadMap.Count == 0)
            {
                return;
            }
            colorToRemove.Clear();
            foreach (string url in downLoadMap.Keys)
            {
                downLoadMap[url].Update();
                // A finished task is released at once, but its key is removed only after the loop.
                if (downLoadMap[url].IsDone())
                {
                    downLoadMap[url].Release();
                    colorToRemove.Add(url);
                }
            }

            foreach (string color in colorToRemove)
            {
                downLoadMap.Remove(color);
            }
        }

        private void UpdateWaitMap()
        {
            if (waitMap.Count == 0)
            {
                return;
            }
            colorToRemove.Clear();

            foreach (KeyValuePair<string, DownLoadTask> color in waitMap)
            {
                // Example: with 4 running and 3 waiting, one waiting task starts and the other two
                // stay for a later Update; which one starts follows dictionary enumeration order.
                if (downLoadMap.Count >= maxDownLoadNum)
                {
                    break;
                }
                // A URL still running stays in the wait map until its earlier task finishes and is
                // removed.
                if (downLoadMap.ContainsKey(color.Key))
                {
                    continue;
                }
                downLoadMap.Add(color.Key, color.Value);
                downLoadMap[color.Key].Begin();

                colorToRemove.Add(color.Key);
            }

            foreach (string color in colorToRemove)
            {
                waitMap.Remove(color);
            }
        }

        public void Update()
        {
            // Finished downloads are removed first so their slots can be refilled in the same
            // call.
            UpdateDownLoadMap();

            UpdateWaitMap();
        }

        #endregion
    }
}
