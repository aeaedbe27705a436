/*
 * Runs the hero recruit screen. Activation resyncs recruit cool-downs from server time and starts
 * the countdown; a server time update repeats this, but only while the frame is active. The small,
 * middle and big recruit messages each store heroRecruitType, refresh the shown index and dispatch
 * through HandleDoRecruitRightNow. The chosen method sets the public recruit flags and then sends
 * the recruit request. Closing clears the choice and deactivates the BistroLottery frame. DeActive
 * sends a SoldierGoEvent for the first building of type 10000006.
 */
using LittleEmpire2.Base.Util;

using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;

using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.GameEvent;

using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    class BistroFrame : GUIFrame
    {
        /// <summary>
        /// -1 means no recruit is chosen. HandleDoRecruitRightNow ignores it, as it ignores any
        /// value outside the three RecruitType cases.
        /// </summary>
        public static int heroRecruitType = -1;
        public static int recruitType;
        /// <summary>
        /// Each recruit method sets these public statics immediately before SendHeroRecruitRequest,
        /// which takes no arguments.
        /// </summary>
        public static bool useHeroPointOrCrystal;
        //是否使用水晶
        public static bool useCrystall;

        public static BistroFrame frame = null;

        public BistroFrame(int assetId) :base(assetId)
        {
            frame = this;
            needsMaskBG = true;
            removeLastGUIWhenActive = false;
            needResBarType = ENeedResBarType.eNeed;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("SamllRecruit"), HandleSamllRecruit);
            msgMgr.RegisterHandler(SysUtil.StringToHash("MiddleRecruit"), HandleMiddleRecruit);
            msgMgr.RegisterHandler(SysUtil.StringToHash("BigRecruit"), HandleBigRecruit);
            msgMgr.RegisterHandler(SysUtil.StringToHash("DoRecruitRightNow"), HandleDoRecruitRightNow);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseHeroRecruit"), HandleCloseHeroRecruit);
            msgMgr.RegisterHandler(SysUtil.StringToHash("HeroRecharge"), HandleHeroRecharge);
            msgMgr.RegisterHandler(SysUtil.StringToHash("PreviewRecruit"), HandlePreviewRecruit);

            // This handler goes on the app-wide EventMgr and is keyed by plain name, not by hash;
            // UnRegisterHandlers removes it the same way.
            App.Instance.EventMgr.RegisterHandler("UpdateTimeDataFromServer", HandleUpdateTimeDataFromServer);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);

            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SamllRecruit"), HandleSamllRecruit);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("MiddleRecruit"), HandleMiddleRecruit);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BigRecruit"), HandleBigRecruit);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("DoRecruitRightNow"), HandleDoRecruitRightNow);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroRecruit"), HandleCloseHeroRecruit);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("HeroRecharge"), HandleHeroRecharge);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("PreviewRecruit"), HandlePreviewRecruit);

            App.Instance.EventMgr.UnRegisterHandler("UpdateTimeDataFromServer", HandleUpdateTimeDataFromServer);
        }


        public override void Active()
        {
            base.Active();
            // Cool-downs are refreshed before StartCounting, so the countdown begins from
            // server-synced values.
            DataSysHeroRecruit.UpdateHeroRecruitCDTimesDependOnServerSyncTime();
            CallWapperFunction("RefreshCurrentRecruitIndex", null);
            CallWapperFunction("StartCounting", null);
        }

        public override void DeActive()
        {
            base.DeActive();

            // Announces the first building of type 10000006 with a SoldierGoEvent flagged true,
            // then clears the recruit choice.
            LogicObj building = App.Instance.LogicSceneMgr.GetFirstBuildingByType(10000006);

            SoldierGoEvent evt = new SoldierGoEvent(building.DataID, true);
            App.Instance.EventMgr.SendEvent(evt);

            heroRecruitType = -1;
        }

        /// <summary>
        /// Each selector stores its type, refreshes the index, then runs HandleDoRecruitRightNow
        /// with null, since that handler never reads its message.
        /// </summary>
        void HandleSamllRecruit(GUIMsg msg)
        {
            heroRecruitType = (int)RecruitType.SMALL_RECRUIT;
            CallWapperFunction("RefreshCurrentRecruitIndex", null);
            HandleDoRecruitRightNow(null);
        }

        void HandleMiddleRecruit(GUIMsg msg)
        {
            heroRecruitType = (int)RecruitType.MIDDEL_RECRUIT;
            CallWapperFunction("RefreshCurrentRecruitIndex", null);
            HandleDoRecruitRightNow(null);
        }

        void HandleBigRecruit(GUIMsg msg)
        {
            heroRecruitType = (int)RecruitType.BIG_RECRUIT;
            CallWapperFunction("RefreshCurrentRecruitIndex", null);
            HandleDoRecruitRightNow(null);
        }

        void HandleCloseHeroRecruit(GUIMsg msg)
        {
            heroRecruitType = -1;
            CallWapperFunction("StopCounting", null);
            // Stops the countdown and closes the BistroLottery frame, not this one.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BistroLottery, false);
        }

        void HandleHeroRecharge(GUIMsg msg)
        {
        }

        void HandleDoRecruitRightNow(GUIMsg msg)
        {
            switch(heroRecruitType)
            {
                case (int)RecruitType.SMALL_RECRUIT: 
                    SamllRecruit();
                    break;
                case (int)RecruitType.MIDDEL_RECRUIT: 
                    MiddleRecruit();
                    break;
                case (int)RecruitType.BIG_RECRUIT: 
                    BigRecruit();
                    break;
            }
        }

        void HandlePreviewRecruit(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.RecruitPreview);
        }

        public void HandleUpdateTimeDataFromServer(GameEvent.Event evt)
        {
            // Server time updates are ignored while the frame is not active.
            if (IsActived)
            {
                DataSysHeroRecruit.UpdateHeroRecruitCDTimesDependOnServerSyncTime();
                CallWapperFunction("StartCounting", null);
            }
        }

        /// <summary>
        /// Tavern config 0 supplies maxDailyCount. With NextCustomRewardTime 0, DailyCustomCount 3
        /// and a max of 5, useHeroPointOrCrystal becomes false. A count of 5, or a positive reward
        /// time, makes it true.
        /// </summary>
        void SamllRecruit()
        {
            // 0:小人， 1：中人, 2: 大人
            recruitType = 0;
            // 获得抽卡配置表
            PBTavernConf currentTable = App.Instance.configMgr.GetTavernConf(0);
            // 在英雄免费次数未用完和游卡币不足时，作为使用英雄点
            useHeroPointOrCrystal = (DataSysHeroRecruit.NextCustomRewardTime > 0 || DataSysHeroRecruit.DailyCustomCount >= currentTable.maxDailyCount) ? true : false;
            // 作为使用英雄点和夜明珠是的共公参数
            useCrystall = false;
            HttpMsgSender.Http_HeroManagemnet_Sender.SendHeroRecruitRequest();
        }

        /// <summary>
        /// Same as the small recruit, but uses tavern config 1 with the elite timer and daily
        /// count.
        /// </summary>
        void MiddleRecruit()
        {
            // 0:小人， 1：中人, 2: 大人
            recruitType = 1;
            // 获得抽卡配置表
            PBTavernConf currentTable = App.Instance.configMgr.GetTavernConf(1);
            // 在英雄免费次数未用完和游卡币不足时，作为使用英雄点
            useHeroPointOrCrystal = (DataSysHeroRecruit.NextEliteRewardTime > 0 || DataSysHeroRecruit.DailyEliteCount >= currentTable.maxDailyCount) ? true : false;
            // 作为使用英雄点和夜明珠是的共公参数
            useCrystall = false;


            HttpMsgSender.Http_HeroManagemnet_Sender.SendHeroRecruitRequest();
        }

        /// <summary>
        /// Reads no config, timer or count: both flags are set true every time, and recruitType is
        /// 1, the same value the middle recruit uses.
        /// </summary>
        void BigRecruit()
        {
            // 0:小人， 1：中人, 2: 大人
            recruitType = 1;
            // 在英雄免费次数未用完和游卡币不足时，作为使用英雄点
            useHeroPointOrCrystal = true;
            // 作为使用英雄点和夜明珠是的共公参数
            useCrystall = true;
            HttpMsgSender.Http_HeroManagemnet_Sender.SendHeroRecruitRequest();
        }
    }
}
