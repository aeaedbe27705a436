/*
 * Confirmation frame for selling an item from the bag. Active builds the UI through
 * CallWapperFunction("BuildUI") and resets the shared static selectid to 1. Two GUI messages drive
 * the frame: one only closes it, the other sells the whole stack at the 1-based position selectid
 * in the item data system's list and then closes it. The confirm type, the selection and the last
 * constructed instance are static fields, so every piece of code that touches this class shares
 * them.
 */
using System.Collections.Generic;
using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.Mail;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Stored in the static itemConfirmType. The members are numbered from 1, so the default value
    /// 0 matches neither of them.
    /// </summary>
    enum EItemConfirmType
    {
        ChangeUnitType = 1,

        BreakCity = 2,//破城
    }

    class ItemConfirmFrame : GUIFrame
    {
        public static EItemConfirmType itemConfirmType;
        /// <summary>
        /// 1-based position in DataSysItem.GetItemList(), so a value of 1 means items[0].
        /// </summary>
        public static int selectid = 1;

        public static ItemConfirmFrame ItemConfirmFrameInstance = null;

        public ItemConfirmFrame(int iResID) : base(iResID)
        {
            ItemConfirmFrameInstance = this;
            isRebuildFrame = true;
        }

        #region 信息注册函数
        //注册
        internal override void RegisterHandlers(GUIMsgMgr msgManager)
        {
            base.RegisterHandlers(msgManager);
            msgManager.RegisterHandler(SysUtil.StringToHash("CloseItemConfirm"), new GUIMsgMgr.GUIMsgHandler(HandleCloseItemConfirm));
            msgManager.RegisterHandler(SysUtil.StringToHash("ItemConfirm"), new GUIMsgMgr.GUIMsgHandler(HandleItemConfirm));
        }
        //撤销
        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);
            // A new delegate instance still removes the registered handler, because delegates
            // compare equal when their target and method match.
            msgManager.UnRegisterHandler(SysUtil.StringToHash("CloseItemConfirm"), new GUIMsgMgr.GUIMsgHandler(HandleCloseItemConfirm));
            msgManager.UnRegisterHandler(SysUtil.StringToHash("ItemConfirm"), new GUIMsgMgr.GUIMsgHandler(HandleItemConfirm));
        }
        public override void Active()
        {
            base.Active();
            CallWapperFunction("BuildUI");
            // Runs after BuildUI, so any selection made during the build is replaced by 1.
            selectid = 1;
        }

        //关闭该ui
        void HandleCloseItemConfirm(GUIMsg iMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ItemConfirm);
        }

        /// <summary>
        /// Sells the stack at position selectid of the bag's list, all of it.
        /// </summary>
        void HandleItemConfirm(GUIMsg iMsg) 
        {
            DataSysItem dataSysItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
            List<UIGameItem> items = dataSysItem.GetItemList();
            // An out-of-range index sends no request, but the frame still closes. This covers 0,
            // negatives and an empty list; for example, selectid 3 with only 2 items skips the
            // request.
            if (selectid >= 1 && selectid <= items.Count)
            {
                // Converts to a 0-based index: selectid 1 sends the id of items[0] with its full
                // count.
                HttpItemSender.SendItemSellRequset(items[selectid - 1].Item.id, items[selectid - 1].Item.count);
            }
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ItemConfirm);
        }
        #endregion

    }
}
