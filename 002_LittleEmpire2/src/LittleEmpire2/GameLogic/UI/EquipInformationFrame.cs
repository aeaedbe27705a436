/*
 * Shows one piece of equipment and routes the player to changing, removing, strengthening or
 * gem-inlaying it. Callers fill the static viewEquip and Index before activation, and Active hands
 * viewEquip to the wrapper. Each handler reads these statics together with
 * HeroToBattleFrame.curHero and clickedEquipType. Change, strengthen and inlay each pass the
 * equipment to another frame through a static field, open that frame and then hide this one.
 * Take-off sends an unequip request and also closes an open choose frame. DeActive resets
 * FromWhere so the next opening starts in wear mode.
 */
using System.Collections.Generic;
using UnityEngine;

using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;


namespace LittleEmpire2.GameLogic.UI
{
    class EquipInformationFrame : GUIFrame
    {
        /// <summary>
        /// Mode values for FromWhere; EquipWear is the only one this class assigns.
        /// </summary>
        public static int EquipWear = 0;
        public static int EquipTakeoff = 1;
        public static EquipInformationFrame instance = null;
        public static int FromWhere = EquipWear;

        /// <summary>
        /// The equipment being shown; it must be non-null before Change or Strength runs, since
        /// both dereference it.
        /// </summary>
        public static PBViewEquip viewEquip = null;
        /// <summary>
        /// Slot number from 1 to 6 that picks which bag list Change counts against; any other value
        /// leaves the count at zero.
        /// </summary>
        public static int Index = 0;
        public static int SelectIndex = 0;

        public EquipInformationFrame(int id)
            : base(id)
        {
            instance = this;
            needClose = true;
        }


        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipInfo_Change),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipInfo_Change));

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipInfo_TakeOff),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipInfo_TakeOff));

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipInfo_Strength),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipInfo_Strength));

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipInfo_GemInlay),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipInfo_GemInlay));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipInfo_Change),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipInfo_Change));

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipInfo_TakeOff),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipInfo_TakeOff));

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipInfo_Strength),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipInfo_Strength));

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipInfo_GemInlay),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipInfo_GemInlay));
        }

        public override void Active()
        {
            base.Active();

            CallWapperFunction(UIMessageStr.InitUI, viewEquip);
        }

        public override void DeActive()
        {
            // Reset before base.DeActive so a later opening defaults to wear mode, whatever the
            // caller had set.
            FromWhere = EquipWear;
            base.DeActive();
        }

        /// <summary>
        /// Returns whether the current hero has equipment in slot type: 1 weapon, 2 cloth, 3 armet,
        /// 4 left decoration, 5 right decoration, 6 artifact. A slot id with no matching item in
        /// the item system, or any type outside 1 to 6, gives false. HeroToBattleFrame.curHero must
        /// be set.
        /// </summary>
        private bool HaveEquip( int type) {

            DataSysItem dataItem = App.Instance.DataSysMgr.GetDataSys((int)(DataSysID.Item)) as DataSysItem;

            if (type == 1 && dataItem.GetEquip(HeroToBattleFrame.curHero.weaponId) != null)
            {
                return true;
            }
            else if (type == 2 && dataItem.GetEquip(HeroToBattleFrame.curHero.clothId) != null)
            {
                return true;
            }
            else if (type == 3 && dataItem.GetEquip(HeroToBattleFrame.curHero.armetId) != null)
            {
                return true;
            }
            else if (type == 4 && dataItem.GetEquip(HeroToBattleFrame.curHero.decorationLeftId) != null)
            {
                return true;
            }
            else if (type == 5 && dataItem.GetEquip(HeroToBattleFrame.curHero.decorationRightId) != null)
            {
                return true;
            }
            else if (type == 6 && dataItem.GetEquip(HeroToBattleFrame.curHero.artifactId) != null)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        void HandleEquipInfo_Change(GUIMsg pMsg)
        {
            DataSysItem dataItem = App.Instance.DataSysMgr.GetDataSys((int)(DataSysID.Item)) as DataSysItem;
            PBEquipConf equipConf = App.Instance.configMgr.GetEquipConf(viewEquip.gid);

            // Rebuilt before the lists are read so the count reflects the current bag.
            dataItem.ReBuildBagList();
            int num = 0;
            if (Index == 1)
            {
                num = GetCanUseEquipNum(viewEquip.id, dataItem.GetWeaponList());
            }
            else if (Index == 2)
            {
                num = GetCanUseEquipNum(viewEquip.id, dataItem.GetArmorList());
            }
            else if (Index == 3)
            {
                num = GetCanUseEquipNum(viewEquip.id, dataItem.GetHelmetList());
            }
            else if (Index == 4)
            {//右边饰品
                // Slot 4 excludes the hero's right decoration as well as the viewed item, so the
                // item already worn there is not counted as a choice.
                num = GetCanUseEquipNum(viewEquip.id, dataItem.GetDecorationList(), HeroToBattleFrame.curHero.decorationRightId);
            }
            else if (Index == 5)
            {//左边饰品
                // Slot 5 excludes the left decoration in the same way.
                num = GetCanUseEquipNum(viewEquip.id, dataItem.GetDecorationList(), HeroToBattleFrame.curHero.decorationLeftId);
            }
            else if (Index == 6)
            {//神器
                
            }

            // The choose frame opens only when at least one other item exists; otherwise a toast
            // is shown and this frame stays open.
            if (num > 0)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipChoose);
            }
            else
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_426"));
                return;
            }

            // The choose frame learns which item it is replacing through this static.
            EquipChooseFrame.viewEquip_id = viewEquip.id;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipChoose);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EquipInformation, false);
        }

        //计算该道具可用道具个数
        public int GetCanUseEquipNum(long key,  List<UIGameItem> equipList, long equipment = 0)
        {
            // Counts the items in equipList whose id matches neither key nor equipment. Example:
            // ids 10, 11, 12 and 13 with key 10 and equipment 12 give 2. With the default
            // equipment of 0 the same list gives 3, and an item whose id is 0 would also be
            // skipped. An empty list gives 0.
            Logger.Log("equipList.Count: " + equipList.Count +"  "+ key +"  "+ equipment);
            int num = 0;
            foreach (UIGameItem item in equipList)
            {
                Logger.Log("item.ViewEquip.id: " + item.Equip.id);
                if (key == item.Equip.id || equipment == item.Equip.id)
                {
                }
                else
                {
                    num = num + 1;
                }
            }

            return num;  
        }

        void HandleEquipInfo_TakeOff(GUIMsg pMsg)
        {
            // Uses the slot from HeroToBattleFrame.clickedEquipType, not this frame's Index.
            if (!HaveEquip(HeroToBattleFrame.clickedEquipType))
            {
                // Nothing is sent when the slot is empty; the message box explains this instead.
                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("equip_wear_no_equip_to_unload"));
            }
            else
            {
                // After the unequip request this frame closes; the choose frame is closed too, but
                // only when IsActive reports it open.
                Http_HeroManagemnet_Sender.SendPBUnEquipHeroMessage(HeroToBattleFrame.clickedEquipType, HeroToBattleFrame.curHero.id);

                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EquipInformation, false);
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.EquipChoose))
                {
                    App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EquipChoose, false);
                }
            }
        }

        void HandleEquipInfo_Strength(GUIMsg pMsg)
        {
            // EquipUpgradeFrame.instance must already exist, since its equipId is written here
            // before that frame is opened.
            EquipUpgradeFrame.viewEquip = viewEquip;
            EquipUpgradeFrame.instance.equipId = viewEquip.id;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipUpgrade);
            
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EquipInformation, false);
        }

        void HandleEquipInfo_GemInlay(GUIMsg pMsg)
        {
            // The gem inlay frame receives the equipment through its static curEquip before it is
            // activated.
            GemInlayFrame.curEquip = viewEquip;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.GemInlay);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EquipInformation, false);            
        }
    }
}
