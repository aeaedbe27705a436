/*
 * Handles single-step and one-key equipment strengthening. Both handlers look up the equipment
 * config for viewEquip, then the enhance config for its type, quality and current level. They
 * refuse the request when the player lacks the gold for that level or when the item has reached
 * the player's level; otherwise they send an enhance request. Callers set the static viewEquip
 * before activation, and Active passes it to the wrapper.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.UI {
    class EquipStrengthenFrame : GUIFrame {
        public static EquipStrengthenFrame instance = null;
        public static PBViewEquip viewEquip = null;
        public static int equipStrengthenType = 1;

        public EquipStrengthenFrame(int id)
            : base(id) {
            instance = this;
            needClose = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr) {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipStrengthen),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipStrengtheng));

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.OneKeyEquipStrengthen),
                new GUIMsgMgr.GUIMsgHandler(HandleOneKeyEquipStrengtheng));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr) {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.EquipStrengthen),
                new GUIMsgMgr.GUIMsgHandler(HandleEquipStrengtheng));

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.OneKeyEquipStrengthen),
                new GUIMsgMgr.GUIMsgHandler(HandleOneKeyEquipStrengtheng));
        }

        public override void Active() {
            base.Active();

            CallWapperFunction(UIMessageStr.InitUI, viewEquip);
        }

        void HandleEquipStrengtheng(GUIMsg pMsg) {
            DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            PBEquipConf equipConf = App.Instance.configMgr.GetEquipConf(viewEquip.gid);
            // The cost is that of the current level, so this check covers only the next step.
            PBEquipEnhanceConf equipEnhanceConf = App.Instance.configMgr.GetEquipEnhanceConf(equipConf.type, equipConf.quality, viewEquip.level);

            // Gold is checked before level, so a player short on both gets the shop frame's
            // insufficient-gold prompt.
            if (equipEnhanceConf.enhanceGold > userData.user.gold) {
                ShopFrame.Instance.DealInsufficientGold(App.Instance.TextMgr.GetMutiText("text_210"));
                return;
            }
            else if (viewEquip.level >= userData.user.level) {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_209"));
                return;
            } else {
                Logger.Log(" viewEquip.level " + viewEquip.level + "   userdata.ViewUser.level" + userData.user.level);
                // Requests the next level only, with 0 as the third argument.
                HttpItemSender.SendEquipEnhanceRequset(viewEquip.id, viewEquip.level + 1, 0);
            }
        }

        void HandleOneKeyEquipStrengtheng(GUIMsg pMsg) {
            DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            PBEquipConf equipConf = App.Instance.configMgr.GetEquipConf(viewEquip.gid);
            // Runs the same two checks as the single-step handler, so one-key also needs at least
            // the gold for one step.
            PBEquipEnhanceConf equipEnhanceConf = App.Instance.configMgr.GetEquipEnhanceConf(equipConf.type, equipConf.quality, viewEquip.level);


            if (equipEnhanceConf.enhanceGold > userData.user.gold) {
                ShopFrame.Instance.DealInsufficientGold(App.Instance.TextMgr.GetMutiText("text_210"));
                return;
            }
            else if (viewEquip.level >= userData.user.level) {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_209"));
                return;
            } else {
                Logger.Log(" viewEquip.level " + viewEquip.level + "   userdata.ViewUser.level" + userData.user.level);
                // Sends -1 where the single-step handler sends level + 1.
                HttpItemSender.SendEquipEnhanceRequset(viewEquip.id, -1, 0);
            }
            
        }
    }
}
