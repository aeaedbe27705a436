/*
 * Shows the equipment decomposition window. On activation it rebuilds the item system's bag list
 * and asks the UI wrapper to reinitialise. It answers two GUI messages: one closes the window
 * through the frame manager, and the other sends the decompose request over HTTP. Handlers are
 * registered and unregistered in matching pairs, so the message manager keeps none of them once
 * the frame unregisters.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    class EquipDecomposeFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor to the most recently built frame, so other code can reach it
        /// statically.
        /// </summary>
        public static EquipDecomposeFrame instance = null;

        public EquipDecomposeFrame(int id)
            : base(id)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.CloseEquipDecompose),
                new GUIMsgMgr.GUIMsgHandler(HandleCloseEquipDecompose));

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipDecompose),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipDecompose));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.CloseEquipDecompose),
                new GUIMsgMgr.GUIMsgHandler(HandleCloseEquipDecompose));

            pMgr.UnRegisterHandler(SysUtil.StringToHash(UIMessageStr.EquipDecompose),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipDecompose));					
        }

        public override void Active()
        {
            DataSysItem dataItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
            // Rebuilt before base.Active and ReInitUI so the wrapper reinitialises against the
            // current bag contents.
            dataItem.ReBuildBagList();

            base.Active();

            CallWapperFunction(UIMessageStr.ReInitUI, null);
        }

        void HandleCloseEquipDecompose(GUIMsg pMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EquipDecompose);
        }

        /// <summary>
        /// Bound to the decompose button message; it sends the decompose request.
        /// </summary>
        void HandleEquipDecompose(GUIMsg pMsg)
        {
            HttpMsgSender.HttpItemSender.SendEquipDecomposeRequset();
        }
    }
}
