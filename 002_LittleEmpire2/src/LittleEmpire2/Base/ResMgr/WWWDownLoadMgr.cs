/*
 * Downloads one file per DownLoadTask from a URL with Unity's WWW and retries on errors and on
 * stalls. The finished bytes are saved into the local bundle folder before the WWW is handed to
 * the listener. A task is used in the order Init, Begin, Update once per frame until done, then
 * Release to drop its references. A stall is detected by adding the clock's elapsed time on each
 * frame in which progress does not rise; once that total reaches m_nResPackTimeOut, the request is
 * restarted.
 */
using UnityEngine;
using System.IO;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.Base.ResMgr
{
    public class WWWListener
    {
        public delegate void OnWWWFileLoaded(WWW www);
        public OnWWWFileLoaded handle;
        public WWWListener(WWWListener.OnWWWFileLoaded func = null)
        {
            handle = func;
        }
    }

    class DownLoadTask
    {
        /// <summary>
        /// Compared with a running sum of App.Instance.Clock.ElapsedTime values, so it is measured
        /// in whatever unit that clock reports.
        /// </summary>
        private const long m_nResPackTimeOut = 60 * 1000;

        protected long m_nWWWCount;
        protected float m_oldprogress;
        protected string m_strWWWFileUrl;
        protected WWW m_www;
        protected WWWListener m_listener;
        public DownLoadTask()
        {
        }
        public bool IsDone()
        {
            if (m_www == null)
                return false;

            return m_www.isDone;
        }

        public float GetProgress()
        {
            if (m_www == null)
                return 0.0f;

            return m_www.progress;
        }

        /// <summary>
        /// Returns empty until Begin has created a request, even though Init has already stored the
        /// URL.
        /// </summary>
        public string GetUrl()
        {
            if (m_www == null)
                return string.Empty;

            return m_strWWWFileUrl;
        }

        public void Init(string url, WWWListener listener)
        {
            m_strWWWFileUrl = url;
            m_nWWWCount = 0;
            m_oldprogress = 0.0f;
            m_listener = listener;
        }
        
        public void Release()
        {
            m_strWWWFileUrl = null;
            m_www = null;
            m_listener = null;
        }
        
        public void Begin()
        {
            ReqWWW();
        }
        
        /// <summary>
        /// Replaces any earlier request with a new one for the same URL. With no URL or no listener
        /// it does nothing, and any earlier request stays in place.
        /// </summary>
        private void ReqWWW()
        {
            if (string.IsNullOrEmpty(m_strWWWFileUrl))
            {
                Logger.LogWarning("WWWFileUrl is null");
                return;
            }

            if (m_listener == null)
            {
                Logger.LogWarning("WWWListener is null");
                return;
            }

            m_www = new WWW(m_strWWWFileUrl);
        }
        
        public string GetFileNameFromUrl(string url)
        {
            return Path.GetFileName(url);
        }

        /// <summary>
        /// Saves the file under the URL's file name; for example, a URL ending in /hero.bundle is
        /// written as hero.bundle in BundleMgr.m_strLocalBundlePath, replacing any older copy.
        /// </summary>
        private void CacheToLocalStorage(WWW www)
        {
            string fileName = GetFileNameFromUrl(m_strWWWFileUrl);
            string filePath = BundleMgr.m_strLocalBundlePath + fileName;
            byte[] bytes = www.bytes;
            FileStream fs = null;
            if (File.Exists(filePath))
            {
                fs = new FileStream(filePath, FileMode.Truncate);
            }
            else
            {
                fs = new FileStream(filePath, FileMode.OpenOrCreate);
            }
            fs.Write(bytes, 0, bytes.Length);
            fs.Flush();
            fs.Close();

            Logger.Log("SaveBundleToLocalDisk --- path: " + filePath + " --- fileName: " + fileName);
        }

        public void Update()
        {
            if (m_www == null)
                return;


            // On an error a message box is shown and the request is restarted at once, so a
            // lasting failure retries on every frame.
            if (m_www.error != null && m_www.error != string.Empty)
            {
                Logger.LogError("www error when download: " + m_strWWWFileUrl + ":" + m_www.url + ":" + m_www.error);
                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("www_error_download_res"));
                ReqWWW();
                return;
            }

            // Completion or any gain in progress resets the stall counter.
            if (IsDone() || GetProgress() > m_oldprogress)
            {
                m_nWWWCount = 0;
                m_oldprogress = GetProgress();
            }


            // The listener is cleared after the call, so the file is saved and the handler runs
            // once, even though Update keeps being called on a finished task.
            if (IsDone() && m_listener != null)
            {
                CacheToLocalStorage(m_www);
                m_listener.handle(m_www);
                m_listener = null;
            }

            // The counter is reset after the restart so the new request gets a full timeout
            // period.
            if (m_nWWWCount >= m_nResPackTimeOut)
            {
                Logger.LogWarning("dead link: " + m_strWWWFileUrl + ":" + m_www.url);
                UICommon.ShowMessageBox("dead link: " + m_strWWWFileUrl + ":" + m_www.url);
                ReqWWW();
                m_nWWWCount = 0;
            }
            m_nWWWCount += App.Instance.Clock.ElapsedTime;
        }
    }
}
