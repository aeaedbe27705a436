/*
 * Shows PvP loot targets. HandleFragmentClick records the chosen city id in the playback data and
 * in currentLootResType, then requests a list for that city. HandleLootListMsg stores the received
 * opponents and either activates the frame, whose Active renders playerList, or refreshes the
 * already open view directly. The refresh message requests the list again for the last clicked
 * city, and the close message hides the frame with the bubble sound.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.view;


namespace LittleEmpire2.GameLogic.UI
{
    public class LootListFrame : GUIFrame
    {
        /// <summary>
        /// The last city id passed to HandleFragmentClick, reused by the refresh request. It is 0
        /// until the first click.
        /// </summary>
        private int currentLootResType;
        /// <summary>
        /// Set by HandleLootListMsg before activation so that Active can render it. It is null if
        /// Active runs first.
        /// </summary>
        List<PBViewPVPOpponent> playerList;
        public static LootListFrame instance = null;

        public LootListFrame(int iResID): base(iResID)
        {
            isRebuildFrame = true;
            instance = this;
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("RefreshLootListUsers", playerList);
            // Activating the list moves a running tutorial on, but only on a step whose hand
            // points at a frame button (arrow type 1).
            if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null)
            {
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowType == 1)
                {
                    App.Instance.NewbieGuideMgr.NextStep();
                }
            }
        }

        #region 信息注册
        //注册
        internal override void RegisterHandlers(GUIMsgMgr msgManager)
        {
            base.RegisterHandlers(msgManager);
            msgManager.RegisterHandler(SysUtil.StringToHash("CloseLootListMsg"), new GUIMsgMgr.GUIMsgHandler(HandleCloseLootListMsg));
            msgManager.RegisterHandler(SysUtil.StringToHash("RefreshLootTargetMsg"), new GUIMsgMgr.GUIMsgHandler(HandleRefreshTargetMsg));
       }
        public void HandleLootListMsg(List<PBViewPVPOpponent> items)
        {
            // Stored in both branches, so a later reactivation shows the newest list.
            playerList = items;
            if (!App.Instance.GUIFrameMgr.IsActive(GUIFrameID.LootList))
            {
                // Active renders the playerList assigned just above.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.LootList);
            }
            else
            {
                CallWapperFunction("RefreshLootListUsers", items);
            }
        }

        public void HandleFragmentClick(int cityId)
        {
            // Set together with the request, so the stored city matches the one being asked for.
            DataSysPlayBackData.cityId = cityId;
            HttpLootListSender.SendLootListRequest(cityId);
            currentLootResType = cityId;
        }

        //撤销
        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);
        }
        void HandleCloseLootListMsg(GUIMsg iMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.LootList);
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }

        void HandleRefreshTargetMsg(GUIMsg msg)   //刷新掠夺目标
        {
            // Requests the same city as the last fragment click.
            HttpLootListSender.SendLootListRequest(currentLootResType);
        }

        #endregion
    }
}
