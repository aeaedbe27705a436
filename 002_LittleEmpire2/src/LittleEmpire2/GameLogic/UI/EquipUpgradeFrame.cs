/*
 * Runs the equipment upgrade window and defers the enhance request. The request is sent when the
 * frame deactivates, if isNeedSendRequest is set. It carries curEquip's level and how many levels
 * the item has gained since originalLevel. Active builds the wrapper's tables and hides the
 * others; DeActive sends the request first, then re-enables the tables.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.view;


namespace LittleEmpire2.GameLogic.UI
{
    class EquipUpgradeFrame : GUIFrame
    {
        public static EquipUpgradeFrame instance = null;

        public static PBViewEquip viewEquip = null;

        public long equipId;
        public PBViewEquip curEquip;
        public bool isNeedSendRequest = false;

        public int originalLevel;
        
        public EquipUpgradeFrame(int id)
            : base(id)
        {
            instance = this;

            needClose = true;
            needResBarType = ENeedResBarType.eNeed;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);
        }

        public void SendEquipEnhanceRequest()
        {
            // Example: originalLevel 5 and curEquip.level 8 send level 8 with a gain of 3.
            // curEquip must be non-null here.
            HttpItemSender.SendEquipEnhanceRequset(curEquip.id, curEquip.level, curEquip.level - originalLevel);
            // Cleared through the static instance so a second DeActive does not send again.
            instance.isNeedSendRequest = false;
        }

        public override void Active()
        {
            base.Active();

            RootObject.GetComponent<EquipUpgradeFrameWrapper>().InitAllTables();

            CallWapperFunction(UIMessageStr.HideOtherTable, null);
        }

        public override void DeActive()
        {
            if (isNeedSendRequest)
            {
                SendEquipEnhanceRequest();
            }
            
            RootObject.GetComponent<EquipUpgradeFrameWrapper>().EnableAllTable();
            base.DeActive();
        }
    }
}
