/*
 * Registers the asset name for each GUI frame ID and defines the frame behind the account
 * change-password dialog. RegisterGuiFrameCommonAssetes passes every ID/name pair through
 * RegisterCommonFrame into the FrameBuilder held by App.Instance.GUIFrameMgr, so the frame manager
 * must exist before registration runs. AccountChangePasswordFrame listens for two GUI messages
 * while its handlers are registered. One message forwards the entered strings to the login HTTP
 * sender. The other closes the dialog and, only on the login screen, brings the account login
 * frame back.
 */
using System;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Holds only static registration code, with no instance state of its own.
    /// </summary>
    class GuiAssetRegister
    {
        /// <summary>
        /// Registers each frame ID in this method against its asset name, one RegisterCommonFrame
        /// call per pair. Every call reads the builder from App.Instance.GUIFrameMgr, so this must
        /// run after the App and its frame manager are set up. A frame ID left out of this list
        /// gets no asset name from this method.
        /// </summary>
        public static void RegisterGuiFrameCommonAssetes()
        {
            RegisterCommonFrame(GUIFrameID.MessageBox, "MessageBoxUI");
            // The strings are passed to the builder unchanged, so each must match its asset's name
            // exactly, character for character, including the lower-case start of "loadingGo".
            RegisterCommonFrame(GUIFrameID.Loading, "loadingGo");
            RegisterCommonFrame(GUIFrameID.QuickLogin, "AccountQuickLoginUI");

            RegisterCommonFrame(GUIFrameID.CityMainUI, "CityMainUI");

            RegisterCommonFrame(GUIFrameID.MainUI, "MainUI");
            RegisterCommonFrame(GUIFrameID.BuildingMenuCreate, "BuildingMenuCreate");
            RegisterCommonFrame(GUIFrameID.BuildingMenuSelect, "BuildingMenuSelect");
            RegisterCommonFrame(GUIFrameID.HarvestMenu, "HarvestMenu");
            RegisterCommonFrame(GUIFrameID.Box, "Box");

            RegisterCommonFrame(GUIFrameID.BuildingList, "BuildingList");
            RegisterCommonFrame(GUIFrameID.SoldierRecruitment, "SoldierRecruitment");
            RegisterCommonFrame(GUIFrameID.SoldierInformation, "SoldierInfomation");
            RegisterCommonFrame(GUIFrameID.SoldierUpgradeInformation, "SoldierUpgradeInfo");
            RegisterCommonFrame(GUIFrameID.SoldierUpgrade, "SoldierUpgrade");
            RegisterCommonFrame(GUIFrameID.ScienceUpgrade, "ScienceUpgrade");
            RegisterCommonFrame(GUIFrameID.HeroScienceUpgrade, "HeroScienceUpgrade");

            RegisterCommonFrame(GUIFrameID.Arena, "ArenaUI");
            RegisterCommonFrame(GUIFrameID.BuildingUpgradeInfo, "BuildingUpgradeInfoUI");
            RegisterCommonFrame(GUIFrameID.BuildingSellInfo, "BuildingSellInfoUI");

            RegisterCommonFrame(GUIFrameID.Friends, "FriendsUI");
            // Several asset names differ from their ID names: MailUI maps to Mail2UI and
            // SysMailContent to MailContentAttachUI, and further down CommonBuildingInfo maps to
            // BuildingInfoUI. When tracing a frame to its asset, search for the string rather than
            // the ID.
            RegisterCommonFrame(GUIFrameID.MailUI, "Mail2UI");
            RegisterCommonFrame(GUIFrameID.SysMailContent, "MailContentAttachUI");
            RegisterCommonFrame(GUIFrameID.PlayerMailContent, "PlayerMailContentUI");
            RegisterCommonFrame(GUIFrameID.MailCompose, "MailComposeUI");
            RegisterCommonFrame(GUIFrameID.SocialDialog, "SocialDialogUI");

            RegisterCommonFrame(GUIFrameID.AccountLogin, "AccountLoginUI");
            RegisterCommonFrame(GUIFrameID.AccountRegister, "AccountRegisterUI");
            RegisterCommonFrame(GUIFrameID.AccountChangePassword, "AccountChangePasswordUI");
            RegisterCommonFrame(GUIFrameID.BattleMain, "BattleMainUI");
            RegisterCommonFrame(GUIFrameID.ServerSelect, "ServerSelectUI");
           
     
            RegisterCommonFrame(GUIFrameID.Bistro, "BistroUI");

            RegisterCommonFrame(GUIFrameID.HeroInformation, "HeroInformationUI");

            RegisterCommonFrame(GUIFrameID.HeroList, "HeroListUI");
            RegisterCommonFrame(GUIFrameID.HeroSoulList, "HeroSoulList");
            RegisterCommonFrame(GUIFrameID.HeroInherit, "HeroInheritUI");
            RegisterCommonFrame(GUIFrameID.HeroEvolveConform, "HeroEvolveConformUI");
            RegisterCommonFrame(GUIFrameID.HeroToBattle, "HeroToBattleUI");
            RegisterCommonFrame(GUIFrameID.HeroChoose, "HeroChooseUI");
            RegisterCommonFrame(GUIFrameID.SkillLevelUp, "SkillLevelUpUI");

            RegisterCommonFrame(GUIFrameID.EquipInformation, "EquipInfomationUI");

            RegisterCommonFrame(GUIFrameID.HeroAltar, "HeroAltarUI");
            RegisterCommonFrame(GUIFrameID.HeroAltarChoose, "HeroAltarChooseUI");           
            RegisterCommonFrame(GUIFrameID.DescriptionDialog, "DescriptionDialogUI");

            RegisterCommonFrame(GUIFrameID.EquipFragment, "EquipFragmentUI");

            RegisterCommonFrame(GUIFrameID.EquipStrengthen, "EquipStrengthenUI");
            RegisterCommonFrame(GUIFrameID.EquipDecompose, "EquipDecomposeUI");
            RegisterCommonFrame(GUIFrameID.GemSynthesis, "GemSynthesisUI");
            RegisterCommonFrame(GUIFrameID.GemInlay, "GemInlayUI");

            RegisterCommonFrame(GUIFrameID.Bag, "BagUI");
            RegisterCommonFrame(GUIFrameID.ItemConfirm, "ItemConfirmUI");
            RegisterCommonFrame(GUIFrameID.VisitUserMain, "VisitUserMainUI");
            RegisterCommonFrame(GUIFrameID.HelpSpeedUp, "HelpSpeedUpUI");
            RegisterCommonFrame(GUIFrameID.PlayerInteraction, "PlayerInteractionUI");
            RegisterCommonFrame(GUIFrameID.FindUser, "FindUserUI");
            RegisterCommonFrame(GUIFrameID.ExtendFriend, "ExtendFriendUI");
            RegisterCommonFrame(GUIFrameID.FightHero, "FightHeroUI");            
            RegisterCommonFrame(GUIFrameID.BattleList, "BattleListUI");

            RegisterCommonFrame(GUIFrameID.Challenge, "ChallengeUI");

            RegisterCommonFrame(GUIFrameID.Artifact, "ArtifactUI");
            RegisterCommonFrame(GUIFrameID.ArtifactInfo, "ArtifactInfoUI");
            RegisterCommonFrame(GUIFrameID.ArtifactEnhance, "ArtifactEnhanceUI");
            RegisterCommonFrame(GUIFrameID.ArtifactEnhanceSelection, "ArtifactEnhanceSelectionUI");

            RegisterCommonFrame(GUIFrameID.AdventureLevelInfo, "AdventureLevelInfo");
            RegisterCommonFrame(GUIFrameID.BattleReport, "BattleReportUI");          
            RegisterCommonFrame(GUIFrameID.AdventureReward, "AdventureReward");
            RegisterCommonFrame(GUIFrameID.ReceiveReward, "ReceiveRewardPanel");
            RegisterCommonFrame(GUIFrameID.AdventureSweepResult, "AdventureSweepResult");

            RegisterCommonFrame(GUIFrameID.DecoBuildingInfo, "DecoBuildingInfoUI");
            RegisterCommonFrame(GUIFrameID.Scenario, "ScenarioUI");

            RegisterCommonFrame(GUIFrameID.EventAdventure, "EventAdventureUI");
            RegisterCommonFrame(GUIFrameID.EventAdventureLevelInfo, "EventAdventureLevelInfo");
            RegisterCommonFrame(GUIFrameID.ArtifactWear, "ArtifactWearUI");

            RegisterCommonFrame(GUIFrameID.BundleDownload, "BundleDownloadUI");

            RegisterCommonFrame(GUIFrameID.TaskList, "TaskListUI");
            RegisterCommonFrame(GUIFrameID.SpeedUpBuilding, "SpeedUpBuildingUI");

            RegisterCommonFrame(GUIFrameID.AllianceMain, "AllianceMainUI");
            RegisterCommonFrame(GUIFrameID.AllianceList, "AllianceListUI");
            RegisterCommonFrame(GUIFrameID.AllianceIconChoose, "AllianceIconChooseUI");
            RegisterCommonFrame(GUIFrameID.AllianceInformation, "AllianceInformationUI");
            RegisterCommonFrame(GUIFrameID.AllianceMemberInfo, "AllianceMemberInfoUI");
            RegisterCommonFrame(GUIFrameID.AllianceCreate, "AllianceCreateUI");
            RegisterCommonFrame(GUIFrameID.AllianceApplyList, "AllianceApplyListUI");
            RegisterCommonFrame(GUIFrameID.AllianceDonate, "AllianceDonateUI");
            RegisterCommonFrame(GUIFrameID.CommonDialog, "CommonDialogUI");

            RegisterCommonFrame(GUIFrameID.Shop, "ShopUI");
            RegisterCommonFrame(GUIFrameID.Castle, "CastleUI");

            RegisterCommonFrame(GUIFrameID.TaskComplete, "TaskCompleteUI");

            RegisterCommonFrame(GUIFrameID.BattleResult, "BattleResultUI");

            RegisterCommonFrame(GUIFrameID.ExpandTerrain, "ExpandTerrainUI");

            RegisterCommonFrame(GUIFrameID.ChangeHead, "ChangeHeadUI");

            RegisterCommonFrame(GUIFrameID.CountDown, "CountDownUI");
            RegisterCommonFrame(GUIFrameID.NetWait, "NetWaitUI");
            RegisterCommonFrame(GUIFrameID.CommonBuildingInfo, "BuildingInfoUI");

            RegisterCommonFrame(GUIFrameID.RecruitHero, "RecruitHero");
            RegisterCommonFrame(GUIFrameID.RecruitSoul, "RecruitSoul");

            RegisterCommonFrame(GUIFrameID.EnemyWarriorTips, "EmenyWarriorTipsUI");

            RegisterCommonFrame(GUIFrameID.EquipChoose, "EquipChooseUI");
            RegisterCommonFrame(GUIFrameID.GemChoose, "GemChooseUI");

            RegisterCommonFrame(GUIFrameID.Equip, "EquipUI");
            RegisterCommonFrame(GUIFrameID.Gem, "GemUI");

            RegisterCommonFrame(GUIFrameID.BistroLottery, "BistroLotteryUI");
            RegisterCommonFrame(GUIFrameID.RecruitPreview, "RecuritPreviewUI");
            RegisterCommonFrame(GUIFrameID.PlayerInfo, "PlayerInfoUI");
            RegisterCommonFrame(GUIFrameID.Setting, "SettingUI");
            RegisterCommonFrame(GUIFrameID.HeroAttrDetail, "HeroDetailAttrUI");
            RegisterCommonFrame(GUIFrameID.ExpandTerrainWin, "ExpandTerrainWinUI");

            RegisterCommonFrame(GUIFrameID.LootList, "LootListUI");
            RegisterCommonFrame(GUIFrameID.Loot, "LootUI");
            RegisterCommonFrame(GUIFrameID.ArtifactFragmentInfo, "ArtifactFragmentInfoUI");

            RegisterCommonFrame(GUIFrameID.ShopCount, "ShopCountUI");

            RegisterCommonFrame(GUIFrameID.PlayerUpgrade, "PlayerUpgradeUI");
            RegisterCommonFrame(GUIFrameID.EquipUpgrade, "EquipUpgradeUI");
            RegisterCommonFrame(GUIFrameID.EquipInlay, "EquipInlayUI");

            RegisterCommonFrame(GUIFrameID.ItemInteractionUI, "ItemInteractionUI");

            RegisterCommonFrame(GUIFrameID.MysteryShop, "MysteryShopUI");
            RegisterCommonFrame(GUIFrameID.ArenaShop, "ArenaShopUI");

       
            RegisterCommonFrame(GUIFrameID.LoginedAccountList, "LoginedAccountListUI");
            RegisterCommonFrame(GUIFrameID.CreateName, "CreateNameDialogUI");

            RegisterCommonFrame(GUIFrameID.Formation, "FormationUI");
            RegisterCommonFrame(GUIFrameID.FormationSetName, "FormationSetNameUI");
        }

        /// <summary>
        /// Fetches the builder afresh on each call instead of caching it, so every registration
        /// goes to whichever FrameBuilder the manager holds at that moment. guiID is an int because
        /// the GUIFrameID members are passed in directly as int values.
        /// </summary>
        private static void RegisterCommonFrame(int guiID, String assetName)
        {
            GUIFrameBuilder builder = App.Instance.GUIFrameMgr.FrameBuilder;
            builder.RegisterGuiAsset(guiID, assetName);
        }
    }

    /// <summary>
    /// Frame for the change-password dialog. It publishes its most recently constructed instance
    /// through the static Instance field and reacts to two named GUI messages.
    /// </summary>
    class AccountChangePasswordFrame : GUIFrame
    {
        public AccountChangePasswordFrame(int frameType)
            : base(frameType)
        {
            // Overwrites the static reference on every construction, so Instance points at the
            // latest frame built, whether or not that frame is active. This class never resets it.
            Instance = this;
            // Sets a flag inherited from GUIFrame; its effect is decided by the base frame code.
            m_ShouldCloseFuzzy = true;
        }

        public static AccountChangePasswordFrame Instance = null;

        /// <summary>
        /// Chains to the base registration first, then keys each handler by the hash of its message
        /// name. UnRegisterHandlers repeats the same names and method groups, so a renamed message
        /// or handler must be changed in both methods.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ChangePassword"), HandleChangePassword);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseChangePassword"), HandleCloseChangePassword);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            // Removes the same two name/handler pairs added in RegisterHandlers, after the base
            // unregistration.
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ChangePassword"), HandleChangePassword);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseChangePassword"), HandleCloseChangePassword);
        }

        private void HandleChangePassword(GUIMsg msg)
        {
            // Messages sent under "ChangePassword" must be IntStringParamsMsg. With any other type
            // the as-cast gives null, and reading StrParam1 on it throws a NullReferenceException.
            IntStringParamsMsg strCfgMsg = msg as IntStringParamsMsg;
            // The three string slots carry the account email, the old password and the new one.
            HttpMsgSender.Http_Login_Sender.SendChangePasswordRequest(strCfgMsg.StrParam1, strCfgMsg.StrParam2, strCfgMsg.StrParam3);
        }

        private void HandleCloseChangePassword(GUIMsg msg)
        {
            // The dialog is deactivated first, then the game state is checked. The account login
            // frame is pushed only while LoginState is current, so closing the dialog from any
            // other state just hides it.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AccountChangePassword);
            if (App.Instance.GameStateMgr.CurrentState is LoginState)
            {
                App.Instance.GUIFrameMgr.PushAccountLoginFrame();
            }
        }
    }
}
