/*
 * Holds the string names of GUI messages and wrapper methods in one place. Each value equals its
 * constant's identifier, so a frame and its layout can share one spelling of a name.
 */
namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Names shared by the frames and their layouts. Each constant is its own name: the message
    /// names are hashed with SysUtil.StringToHash for the handler table, and the wrapper method
    /// names are passed to CallWapperFunction.
    /// </summary>
    public static class UIMessageStr
    {
        // GUI messages sent by the layouts' buttons
        public const string CloseEquipDecompose = "CloseEquipDecompose";
        public const string EquipDecompose = "EquipDecompose";
        public const string CloseEquipFragmentMsg = "CloseEquipFragmentMsg";
        public const string XMessage = "XMessage";
        public const string EquipInfo_Change = "EquipInfo_Change";
        public const string EquipInfo_TakeOff = "EquipInfo_TakeOff";
        public const string EquipInfo_Strength = "EquipInfo_Strength";
        public const string EquipInfo_GemInlay = "EquipInfo_GemInlay";
        /// <summary>
        /// The value is hashed as it stands, so it must stay spelled exactly as the layout sends
        /// it; a corrected spelling would hash differently and reach no handler.
        /// </summary>
        public const string ShowEquipmentInfomation = "ShowEquipmentInfomation";
        public const string EquipStrengthen = "EquipStrengthen";
        public const string OneKeyEquipStrengthen = "OneKeyEquipStrengthen";
        public const string ExpandTerrainBattleMsg = "ExpandTerrainBattleMsg";
        /// <summary>
        /// CloseExpandTerrainMsg and ExpandTerrainCloseMsg are different strings and so different
        /// hashes. A handler registered under one is never reached by a message sent under the
        /// other.
        /// </summary>
        public const string CloseExpandTerrainMsg = "CloseExpandTerrainMsg";
        public const string ExpandTerrainCloseMsg = "ExpandTerrainCloseMsg";
        public const string ExtendFriendOkMsg = "ExtendFriendOkMsg";
        public const string ExtendFriendCancelMsg = "ExtendFriendCancelMsg";
        public const string CloseFightHeroMsg = "CloseFightHeroMsg";
        public const string CloseFindUserMsg = "CloseFindUserMsg";
        public const string AddFriendMsg = "AddFriendMsg";
        public const string FindUserMsg = "FindUserMsg";
        public const string OnEventAdventureCloseBtn = "OnEventAdventureCloseBtn";
        public const string OnEventAdventureLevelInfoCloseBtn = "OnEventAdventureLevelInfoCloseBtn";

        // Wrapper methods called by the frames
        public const string InitUI = "InitUI";
        /// <summary>
        /// These values are method names on a wrapper, so each has to match the method's spelling
        /// exactly. For example, UpdataEquipment must keep its spelling to reach a method with that
        /// name.
        /// </summary>
        public const string HideOtherTable = "HideOtherTable";
        public const string ReInitUI = "ReInitUI";
        public const string EquipFragmentSynthesisSuccess = "EquipFragmentSynthesisSuccess";
        public const string ShowEquipFragmentFrame = "ShowEquipFragmentFrame";
        public const string InitAllTables = "InitAllTables";
        public const string UpdataEquipment = "UpdataEquipment";
        public const string SetExpandTerrainDesc = "SetExpandTerrainDesc";
        public const string UpdateFindUser = "UpdateFindUser";
        public const string OnFrameActive = "OnFrameActive";
        public const string SetType = "SetType";
    }
}
