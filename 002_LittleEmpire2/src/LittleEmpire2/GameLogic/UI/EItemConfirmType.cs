/*
 * Chooses whether an item confirmation is for selling the item or using it.
 */
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    public enum EItemConfirmType
    {
        ESellItem,
        EUseItem
    }
}
