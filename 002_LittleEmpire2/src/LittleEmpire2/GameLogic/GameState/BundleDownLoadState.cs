using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.GameState
{
    public class BundleDownLoadState:GameState
    {
        public static GameObject mLoadInfo = null;
        List<BundleElement> mDownLoadList = new List<BundleElement>();
        int mTotalBundleNumber;
        int mDownLoadedBundleNumber;
        float mLoadAddition = 0;
        float idleTime = 0;
        bool waitingForIdleFinish = false;

        public BundleDownLoadState(int iD) : base(iD)
        {

        }
        
        /// <summary>
        /// 检查更新，下载资源包，然后切换至登陆状态
        /// </summary>
        /// <param name="param"></param>
        public override void Enter(GameStateParam param)
        {
            Debug.Log("BundleDownLoad State Begin...");

            App.Instance.LogicSceneMgr.SetOpMgr(null);
            waitingForIdleFinish = false;
            idleTime = 0;

            App.Instance.GUIFrameMgr.Active(GUIFrameID.BundleDownload);
            mDownLoadList.Clear();
            App.Instance.BundleChecksumMgr.GetChecksumData(BundleCheckModule.eBasic).LoadLocalChecksum();
            App.Instance.WWWFileMgr.LoadWWWFile(BundleMgr.m_strRemoteBundleUrl + App.Instance.BundleChecksumMgr.GetChecksumData(BundleCheckModule.eBasic).GetChecksumBundleName(),
                new WWWListener(OnChecksumDownloaded));

            mLoadAddition = 0;
        }

        public void ReStartDownloadTasks()
        {
            App.Instance.WWWFileMgr.Shutdown();
            mDownLoadList.Clear();
            App.Instance.BundleChecksumMgr.GetChecksumData(BundleCheckModule.eBasic).LoadLocalChecksum();
            App.Instance.WWWFileMgr.LoadWWWFile(BundleMgr.m_strRemoteBundleUrl + App.Instance.BundleChecksumMgr.GetChecksumData(BundleCheckModule.eBasic).GetChecksumBundleName(),
                new WWWListener(OnChecksumDownloaded));
            mLoadAddition = 0;
        }

        public override void Update()
        {
            if (waitingForIdleFinish)
            {
                idleTime += Time.deltaTime;
                if (idleTime > 0.01f)
                {
                    waitingForIdleFinish = false;
                    BundleLoadOver();
                }
            }
        }

        public override void Exit()
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BundleDownload, false);
        }

        public void BundleLoadOver()
        {
            LittleEmpire2.GameLogic.UI.GUIFrameFact.BuildGlobalUI();
            App.Instance.GUIFrameMgr.InitAssetBarUI();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            SwitchToLoginFrame();
        }

        public void SwitchToLoginFrame()
        {
            App.Instance.GameStateMgr.PushWaitingState(GameStateID.Login, new LoginStateParam());
            LoadingStateParam param = new LoadingStateParam("Login");
            App.Instance.GameStateMgr.SwitchTo(GameStateID.Loading, param);
        }

        private void OnChecksumDownloaded(WWW result)
        {
            TextAsset asset = result.assetBundle.Load(App.Instance.BundleChecksumMgr.GetChecksumData(BundleCheckModule.eBasic).GetChecksumFileName()) as TextAsset;
            result.assetBundle.Unload(false);
            App.Instance.BundleChecksumMgr.GetChecksumData(BundleCheckModule.eBasic).SetServerChecksumDic(asset.text);
            List<BundleElement> downloadList = App.Instance.BundleChecksumMgr.GetChecksumData(BundleCheckModule.eBasic).ComputeNeedDownLoadBundles();
            mDownLoadList.AddRange(downloadList);
            mTotalBundleNumber = mDownLoadList.Count;
            if (mTotalBundleNumber == 0)
            {
                BundleLoadOver();
                return;
            }

            BundleDownloadFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BundleDownload) as BundleDownloadFrame;
            frame.CallWapperFunction("SetTotal", mTotalBundleNumber);

            Logger.Log("Start download new bundles, bunlde number: " + mTotalBundleNumber);
            string showLog = string.Empty;
            foreach (BundleElement element in mDownLoadList)
            {
                showLog = showLog + element.name + "          ";
                App.Instance.WWWFileMgr.LoadWWWFile(GetFileURL(element.name), new WWWListener(OnSingleBundleDownloaded));
            }

            //show console log
            BundleDownloadFrameWapper wapper = frame.RootObject.GetComponent<BundleDownloadFrameWapper>();
            wapper.SetTotalInfo(showLog);
        }

        string GetFileURL(string name)
        {
            return BundleMgr.m_strRemoteBundleUrl + name;
        }

        private void OnSingleBundleDownloaded(WWW result)
        {
            string fileName = System.IO.Path.GetFileName(result.url);
            Logger.Log("load bundle : " + fileName);

            int downloaded = 0;
            string console = string.Empty;
            foreach (BundleElement element in mDownLoadList)
            {
                if (element.name == fileName)
                {
                    element.needDownLoad = true;
                    console = console + "[00ff00]" + element.name + "[-]          ";
                }

                if (element.needDownLoad)
                {
                    downloaded++;
                }
                else
                {
                    if (App.Instance.WWWFileMgr.IsDownloading(GetFileURL(element.name)))
                    {
                        console = console + "[ffff00]" + element.name + "[-]          ";
                    }
                    else
                    {
                        console = console + element.name + "          ";
                    }
                }
             }

            //save ver info and crc code
  #if !UNITY_WEBPLAYER 
            App.Instance.BundleChecksumMgr.GetChecksumData(BundleCheckModule.eBasic).SaveChecksumToDisk();
  #endif

            mLoadAddition = (float)downloaded / (float)mDownLoadList.Count;

            BundleDownloadFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BundleDownload) as BundleDownloadFrame;
            BundleDownloadFrameWapper wapper = frame.RootObject.GetComponent<BundleDownloadFrameWapper>();         
            wapper.SetTotalInfo(console);
            if (mDownLoadList.Count == downloaded)
            {
                wapper.SetNowNum(downloaded);
				wapper.BundleDownloadFinish();
                waitingForIdleFinish = true;                
            }
            else
            {
                wapper.SetNowNum(downloaded);
            }
        }

        private void OnLoadPrefab(Object resource, string name)
        {
            GameObject go = Object.Instantiate(resource, Vector3.zero, Quaternion.identity) as GameObject;
            GameObject parent = GameObject.Find("Main Camera");
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.forward;
        }
    }
}
