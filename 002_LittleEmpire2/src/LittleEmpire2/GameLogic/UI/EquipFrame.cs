/*
 * Opens the main equipment window with a resource bar and a close button, and on activation asks
 * its wrapper to build all of its tables. It registers one handler, for XMessage, and removes it
 * again on unregistration.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    class EquipFrame : GUIFrame
    {
        public static EquipFrame instance = null;

        public EquipFrame(int id)
            : base(id)
        {
            instance = this;

            needClose = true;

            // Requests the resource bar for this window, as the upgrade frame and both event
            // adventure frames also do.
            needResBarType = ENeedResBarType.eNeed;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.XMessage),
                new GUIMsgMgr.GUIMsgHandler(HandleXMessage));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.XMessage),
                new GUIMsgMgr.GUIMsgHandler(HandleXMessage));
        }

        void HandleXMessage(GUIMsg pMsg)
        {
            XGUIMsg p = pMsg as XGUIMsg;

            if (p == null)
            {
                return;
            }
        }

        public override void Active()
        {
            base.Active();

            CallWapperFunction(UIMessageStr.InitAllTables, null);
        }
    }
}
