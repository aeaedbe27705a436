using System;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Maps each GUI frame type id to the name of the asset that the frame builder loads for it.
    /// </summary>
    class GuiAssetRegister
    {
        /// <summary>
        /// Each id is registered once here. Whether a repeated id overrides or throws depends on
        /// RegisterGuiAsset.
        /// </summary>
        public static void RegisterGuiFrameCommonAssetes()
        {
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_MESSAGE_BOX, "MessageBoxUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_LOADINGGO, "loadingGo");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ACCOUNT_QUICKLOGIN, "AccountQuickLoginUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_CITY, "CityMainUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_MAIN, "MainUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BUILDING_MENU_CREATE, "BuildingMenuCreate");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BUILDING_MENU_SELECT, "BuildingMenuSelect");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HARVEST_MENU, "HarvestMenu");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BOX, "Box");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BUILDING_LIST, "BuildingList");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_SOLDIER_RECRUITMENT, "SoldierRecruitment");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_SOLDIER_INFO, "SoldierInfomation");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_SOLDIER_LVUP, "SoldierUpgradeInfo");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_SOLDIER_UPDATE, "SoldierUpgrade");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_SCIENCE_UPGRADE, "ScienceUpgrade");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_SCIENCE_UPGRADE, "HeroScienceUpgrade");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ARENA, "ArenaUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BUILDING_UPGRADE_INFO, "BuildingUpgradeInfoUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BUILDING_SELL_INFO, "BuildingSellInfoUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_FRIENDS, "FriendsUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_MAIL, "Mail2UI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_MAIL_CONTENT_ATTACH, "MailContentAttachUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_PLAYER_MAIL_CONTENT, "PlayerMailContentUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_MAIL_COMPOSE, "MailComposeUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_SOCIALDIALOG, "SocialDialogUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALT_ACCOUNTLOGIN, "AccountLoginUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALT_ACCOUNTREGISTER, "AccountRegisterUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALT_ACCOUNT_CHANGE_PASSWORD, "AccountChangePasswordUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BATTLE_MAIN, "BattleMainUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALT_SERVER_SELECT, "ServerSelectUI");
           
     
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_BISTRO, "BistroUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_INFORMATION, "HeroInformationUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_LIST, "HeroListUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_SOUL_LIST, "HeroSoulList");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_INHERIT, "HeroInheritUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_EVOLVE_CONFORM, "HeroEvolveConformUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_TO_BATTLE, "HeroToBattleUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_CHOOSE, "HeroChooseUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_SKILLLVUP, "SkillLevelUpUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_EQUIP_INFO, "EquipInfomationUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_ALTAR, "HeroAltarUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_ALTAR_CHOOSE, "HeroAltarChooseUI");           
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_FOR_DESCRIPTION_DIALOG, "DescriptionDialogUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_FRAGMENT, "EquipFragmentUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_EQUIP_STRENGTHEN, "EquipStrengthenUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_EQUIP_DECOMPOSE, "EquipDecomposeUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_GEM_SYNEESIS, "GemSynthesisUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_GEM_INLAY, "GemInlayUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BAG, "BagUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BAGacquire, "ItemConfirmUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_VISIT_USER_MAIN, "VisitUserMainUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HELP_SPEED_UOP_USE, "HelpSpeedUpUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HELP_PLAYER_INTERACTION, "PlayerInteractionUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HELP_FIND_USER, "FindUserUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HELP_EXTEND_FRIEND, "ExtendFriendUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_FIGHT_HERO, "FightHeroUI");            
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BATTLE_LIST, "BattleListUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_CHALLENGE, "ChallengeUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ARTIFACT, "ArtifactUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ARTIFACT_INFO_UI, "ArtifactInfoUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ARTIFACT_ENHANCE, "ArtifactEnhanceUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ARTIFACT_ENHANCE_SELECTION, "ArtifactEnhanceSelectionUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ADVENTURE_LEVEL_INFO, "AdventureLevelInfo");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BATTLE_BATTLEREPORTUI, "BattleReportUI");          
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ADVENTURE_REWARD, "AdventureReward");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_RECEIVE_REWARD, "ReceiveRewardPanel");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ADVENTURE_SWEEP_RESULT, "AdventureSweepResult");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_DEFORATE_BUILDING_INFO, "DecoBuildingInfoUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_SCENARIO, "ScenarioUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_EVENT_ADVENTURE, "EventAdventureUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_EVENT_ADVENTURE_LEVEL_INFO, "EventAdventureLevelInfo");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ARTIFACT_WEAR_UI, "ArtifactWearUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BUNDLE_DOWNLOAD, "BundleDownloadUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_TASKLIST_UI, "TaskListUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_SCIENCE_SPEEDUP_INFO, "SpeedUpBuildingUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALLIANCE_MAIN, "AllianceMainUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALLIANCE_LIST, "AllianceListUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALLIANCE_ICON_CHOOSE, "AllianceIconChooseUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALLIANCE_INFO_SHOW, "AllianceInformationUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALLIANCE_MEMBER_INFO, "AllianceMemberInfoUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALLIANCE_CREATE, "AllianceCreateUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALLIANCE_APPLY_LIST, "AllianceApplyListUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_DONATE_ITEM, "AllianceDonateUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_COMMON_DIALOG, "CommonDialogUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_SHOP, "ShopUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_CASTLE, "CastleUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_TASK_COMPLETE, "TaskCompleteUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BATTLE_RESULT, "BattleResultUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_EXPANDTERRAIN, "ExpandTerrainUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_CHANGEHEADIMAGE, "ChangeHeadUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_COUNTDOWN, "CountDownUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_NETWAIT, "NetWaitUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_COMMON_BUILDING_INFO, "BuildingInfoUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_RECRUIT_HERO, "RecruitHero");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_RECRUIT_SOUL, "RecruitSoul");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ENEMY_WARRIOR_TIPS, "EmenyWarriorTipsUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_WAREHOUSE_CHOOSE_EQUIP, "EquipChooseUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_WAREHOUSE_CHOOSE_GEM, "GemChooseUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_WAREHOUSE_EQUIP, "EquipUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_WAREHOUSE_GEM, "GemUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_BISTRO_LOTTERY, "BistroLotteryUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_REFRESH_PREVIEW, "RecuritPreviewUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_PLAYER_INFO, "PlayerInfoUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_SETTING, "SettingUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_HERO_DETIAILATTR, "HeroDetailAttrUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_EXPAND_TERRAIN_WIN, "ExpandTerrainWinUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_LOOT_LIST, "LootListUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_LOOT, "LootUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ARTIFACT_FRAGMENT_INFO_UI, "ArtifactFragmentInfoUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_BUY_ITEM, "ShopCountUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_PLAYER_UPGRADE, "PlayerUpgradeUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_EQUIP_UPGRADE, "EquipUpgradeUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_EQUIP_INLAY, "EquipInlayUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_USE_ITEM, "ItemInteractionUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_WISH_LOTTERY, "MysteryShopUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ARENA_SHOP, "ArenaShopUI");

       
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_ALT_ACCOUNTLIST, "LoginedAccountListUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_CreateName_DIALOG, "CreateNameDialogUI");

            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_FORMATION, "FormationUI");
            RegisterCommonFrame(GUIFrameTypeID.GUI_FRAME_TYPE_FORMATION_SETNAME, "FormationSetNameUI");
        }

        /// <summary>
        /// Registration goes through App.MAIN.UIFrameBuilder, so that builder has to exist before
        /// this runs.
        /// </summary>
        private static void RegisterCommonFrame(int guiID, String assetName)
        {
            GUIFrameBuilder builder = App.MAIN.UIFrameBuilder;
            builder.RegisterGuiAsset(guiID, assetName);
        }
    }

    /// <summary>
    /// Change-password dialog. It forwards the form to the login sender and, when closed, returns
    /// to the login frame while still in the login state.
    /// </summary>
    class AccountChangePasswordFrame : GUIFrame
    {
        public AccountChangePasswordFrame(int frameType)
            : base(frameType)
        {
            // The static Instance always points to the most recently built frame and is never
            // cleared here.
            Instance = this;
            m_ShouldCloseFuzzy = true;
        }

        public static AccountChangePasswordFrame Instance = null;

        /// <summary>
        /// Handlers are keyed by the hash of the message name, so the name strings must match the
        /// ones senders hash.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ChangePassword"), HandleChangePassword);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseChangePassword"), HandleCloseChangePassword);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            // Unregistering passes the same hash and delegate as registration, so the two lists
            // must stay in step.
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ChangePassword"), HandleChangePassword);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseChangePassword"), HandleCloseChangePassword);
        }

        private void HandleChangePassword(GUIMsg msg)
        {
            // The message must be an IntStringParamsMsg; any other type makes the cast null and
            // the next line throws.
            IntStringParamsMsg strCfgMsg = msg as IntStringParamsMsg;
            // P1 is passed as an unsigned id, so a negative value wraps to a large unsigned
            // number.
            HttpMsgSender.Http_Login_Sender.SendChangePasswordRequest((uint)strCfgMsg.P1, strCfgMsg.S1, strCfgMsg.Reserve_S);
        }

        private void HandleCloseChangePassword(GUIMsg msg)
        {
            // The frame is deactivated before the login frame is pushed, so both are not active at
            // once.
            App.MAIN.UIFrameBuilder.DeActive(GUIFrameTypeID.GUI_FRAME_TYPE_ALT_ACCOUNT_CHANGE_PASSWORD);
            if (App.MAIN.GameState is LoginState)
            {
                App.MAIN.UIFrameBuilder.PushAccountLoginFrame();
            }
        }
    }
}
