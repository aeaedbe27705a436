/*
 * Shows the equipment storage window and asks the wrapper to refresh the equipment on activation.
 * It opens the equipment information frame when the wrapper sends ShowEquipmentInfomation.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    class EquipmentStorageFrame : GUIFrame
    {
        public static EquipmentStorageFrame instance = null;

        public EquipmentStorageFrame(int id)
            : base(id)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.ShowEquipmentInfomation),
                new GUIMsgMgr.GUIMsgHandler(HandleShowEquipmentInfomation));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.ShowEquipmentInfomation),
                new GUIMsgMgr.GUIMsgHandler(HandleShowEquipmentInfomation));
        }

        public override void Active()
        {
            base.Active();

            CallWapperFunction(UIMessageStr.UpdataEquipment, null);
        }

        void HandleShowEquipmentInfomation(GUIMsg pMsg)
        {
            // The message is expected to be a QuickParamMsg. Its IntParam is only logged, and the
            // information frame opens with whatever EquipInformationFrame.viewEquip already holds.
            QuickParamMsg quickMsg = pMsg as QuickParamMsg;

            App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipInformation);
            Logger.Log("ShowEquipmentInfomation - index: " + quickMsg.IntParam);
        }
        
    }
}
