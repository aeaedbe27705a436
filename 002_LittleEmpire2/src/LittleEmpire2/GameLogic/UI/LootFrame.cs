/*
 * Loot frame that builds its UI through InitUI on activation and keeps a war-avoid item timer up
 * to date. Besides the XMessage GUI message, it subscribes to the app-wide WarAvoidItemUpdate
 * event while registered. The event handler asks the UI to refresh the timer only while the frame
 * is active.
 */
using System;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto;

namespace LittleEmpire2.GameLogic.UI
{
    class LootFrame : GUIFrame
    {
        public static LootFrame lootFrameInstance;

        public LootFrame(int iResID) : base(iResID)
        {
            lootFrameInstance = this;
            isRebuildFrame = true;
        }

        #region 信息注册函数
        //注册
        internal override void RegisterHandlers(GUIMsgMgr msgManager)
        {
            base.RegisterHandlers(msgManager);
            msgManager.RegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(HandleXMessage));
            // This is the global event manager, not the GUI message manager, so the subscription
            // has to be removed in UnRegisterHandlers to end with the frame.
            App.Instance.EventMgr.RegisterHandler("WarAvoidItemUpdate", new EventMgr.EventHandler(HandleUpdateTimeDataFromServer));
        }

        //撤销
        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(HandleXMessage));
            // A new delegate matches the registered one because the target and method are the
            // same.
            App.Instance.EventMgr.UnRegisterHandler("WarAvoidItemUpdate", new EventMgr.EventHandler(HandleUpdateTimeDataFromServer));
        }

        void HandleXMessage(GUIMsg iMsg)
        {
            XGUIMsg msg = iMsg as XGUIMsg;
            if (msg == null)
                return;
        }
        #endregion

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI");
        }

        public void HandleUpdateTimeDataFromServer(LittleEmpire2.GameLogic.GameEvent.Event msg)
        {
            // Events that arrive while the frame is inactive are ignored, not queued.
            if (IsActived)
            {
                CallWapperFunction("UpdateWarAvoidItemTime");
            }
        }
    }
}
