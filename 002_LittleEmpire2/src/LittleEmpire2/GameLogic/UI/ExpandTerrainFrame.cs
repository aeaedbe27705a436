/*
 * Shows the expand-terrain prompt and starts the expansion battle. Active asks the wrapper to fill
 * in the description. The battle message looks up the enlarge-instance config for the next city
 * level and the current progress, and checks the player level against it. It then saves the store
 * frame, hides this frame and sends the prepare request. A close message hides the frame and plays
 * a click sound.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.UI
{
    class ExpandTerrainFrame : GUIFrame
    {
        public static ExpandTerrainFrame instance = null;

        public string szDesc = string.Empty;
        public bool isNeedBattle;

        public ExpandTerrainFrame(int id)
            : base(id)
        {
            instance = this;
            needClose = true;
            needMainStore = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.ExpandTerrainBattleMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleExpandTerrainBattleMsg));

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.CloseExpandTerrainMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleCloseExpandTerrainMsg));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.ExpandTerrainBattleMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleExpandTerrainBattleMsg));

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.CloseExpandTerrainMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleCloseExpandTerrainMsg));
        }

        public override void Active()
        {
            base.Active();

            CallWapperFunction(UIMessageStr.SetExpandTerrainDesc, null);
        }

        public override void Update()
        {
            if (!RootObject.activeSelf)
            {
                return;
            }
        }

        void HandleExpandTerrainBattleMsg(GUIMsg pMsg)
        {
            DataSysUser dataUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            // Keyed on the next city level: a city at level 3 with progress 2 looks up level 4,
            // progress 2.
            PBEnlargeInstanceConf enlarageInstanceConf = App.Instance.configMgr.GetEnlargeInstanceConf(dataUser.user.cityLevel + 1, dataUser.user.enlargeProgress);

            // A missing config stops the flow with a message box before any of its fields are
            // read.
            if (enlarageInstanceConf == null)
            {
                UICommon.ShowMessageBox("PBEnlargeInstanceConf is null");
                return;
            }

            // Players below the config's minUserLevel get a toast, and the frame stays open.
            if (dataUser.user.level < enlarageInstanceConf.minUserLevel)
            {
                string str = App.Instance.TextMgr.GetMutiText("text_430");
                UICommon.ShowToast(str);
                return;
            }

            // The store frame is pushed before this frame is hidden with true, and the request
            // goes out last.
            App.Instance.GUIFrameMgr.PushStoreFrame();
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ExpandTerrain, true);

            Http_Building_Sender.ExpandTerrainPrepareRequest();
        }

        void HandleCloseExpandTerrainMsg(GUIMsg pMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ExpandTerrain, false);
            // Hides with false and then plays the bubble sound, the same close pattern as the
            // fragment frame.
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }        
    }
}
