using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Lists the equipment that fits the hero's slot picked in HeroToBattleFrame
    /// (clickedEquipType: 1 weapon, 2 armor, 3 helmet, 4 and 5 the two ornaments). Picking an
    /// item is done by the wrapper, which sends the equip request and closes the frame.
    /// </summary>
    class EquipChooseFrame : GUIFrame
    {
        /// <summary>
        /// Id of the item the hero wears in the slot; it is left out of the list.
        /// </summary>
        public static long equippedId = 0;

        /// <summary>
        /// Item shown in EquipInformationFrame when the chooser was opened from it to replace the
        /// item; 0 when the slot was empty.
        /// </summary>
        public static long viewEquip_id = 0;

        /// <summary>
        /// Slot position handed on by the opener.
        /// </summary>
        public static int location = 0;

        public EquipChooseFrame(int frameID) : base(frameID)
        {
        }

        public override void Active()
        {
            base.Active();
            equippedId = viewEquip_id;

            DataSysItem itemSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
            itemSys.ReBuildBagList();
            CallWapperFunction("InitAllTables", GetSlotList(itemSys, HeroToBattleFrame.clickedEquipType));
            CallWapperFunction("RefreshTable");
        }

        /// <summary>
        /// The replaced item is only remembered for one opening.
        /// </summary>
        public override void DeActive()
        {
            base.DeActive();
            viewEquip_id = 0;
        }

        private List<UIGameItem> GetSlotList(DataSysItem itemSys, int equipType)
        {
            switch (equipType)
            {
                case 1:
                    return itemSys.GetWeaponList();
                case 2:
                    return itemSys.GetArmorList();
                case 3:
                    return itemSys.GetHelmetList();
                case 4:
                case 5:
                    return itemSys.GetDecorationList();
                default:
                    return itemSys.GetEquipList();
            }
        }
    }
}
