/*
 * Creates and tears down the game's GUI frames in fixed batches through the App's GUIFrameMgr.
 * BuildFrame hands a frame type and its GUIFrameID constant to the manager's FrameBuilder.
 * DestroyFrame looks the id up in the manager, unregisters it there and then releases the frame.
 * BuildUndeadGUI, BuildGlobalUI and BuildBundleGUI build separate groups. DestroyGlobalUI releases
 * every id BuildGlobalUI and BuildBundleGUI use, the latter partly through DestroyBundleGUI, so of
 * the frames built here only Loading is left by the Destroy methods.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.LogicFrame;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Holds no state of its own; every call goes through App.Instance.GUIFrameMgr, so the App must
    /// already hold its frame manager before any method here runs.
    /// </summary>
    internal static class GUIFrameFact
    {
        /// <summary>
        /// eID is the integer the manager later stores and finds the frame by, so it must be the
        /// same constant later passed to Active, DeActive and DestroyFrame. GUIFrameMgr.Register
        /// ignores a frame whose id it already holds, so building the same id twice leaves the
        /// first frame in place.
        /// </summary>
        public static void BuildFrame<T>(int eID) where T : GUIFrame
        {
            App.Instance.GUIFrameMgr.FrameBuilder.BuildGuiFrame<T>(eID);
        }

        public static void DestroyFrame(int eID)
        {
            GUIFrameMgr frameMgr = App.Instance.GUIFrameMgr;
            
            // GetFrame returns null for an id with nothing registered, so destroying an id twice,
            // or one that was never built, passes this check and does nothing.
            GUIFrame guiFrame = frameMgr.GetFrame(eID);
            if (null != guiFrame)
            {
                // UnRegister runs before Release. It deactivates the frame at once if it is shown,
                // drops a queued activation, detaches its message handlers and clears its
                // FrameMgr, so Release acts on a frame the manager no longer updates or draws. A
                // queued deactivation left for the id is dropped on the next Update without
                // effect, because SyncActives only acts on ids still in activeFrames.
                frameMgr.UnRegister(guiFrame.FrameID);
                guiFrame.Release();
            }
        }

        public static void BuildUndeadGUI()
        {
            BuildFrame<LoadingFrame>(GUIFrameID.Loading);
        }

        public static void BuildGlobalUI()
        {
            // The order of this list only sets the order of the BuildGuiFrame calls. Drawing order
            // is decided later by GUIFrameMgr from the order in which frames are activated, not
            // the order they were built.
            BuildFrame<QuickLoginFrame>(GUIFrameID.QuickLogin);
            // GUIFrameMgr treats MainUI specially: StoreFrame and PushStoreFrame never save it.
            // While MainUIFrame.mThis is active, UpdateActiveList moves its resource bar between
            // top and normal placement.
            BuildFrame<MainUIFrame>(GUIFrameID.MainUI);
            BuildFrame<CityMainUIFrame>(GUIFrameID.CityMainUI);
            BuildFrame<BuildingMenuCreateFrame>(GUIFrameID.BuildingMenuCreate);
            BuildFrame<BuildingMenuSelectFrame>(GUIFrameID.BuildingMenuSelect);
            BuildFrame<HarvestMenuFrame>(GUIFrameID.HarvestMenu);
            BuildFrame<BoxFrame>(GUIFrameID.Box);
            BuildFrame<BuildingListFrame>(GUIFrameID.BuildingList);
            BuildFrame<SoldierRecruitmentFrame>(GUIFrameID.SoldierRecruitment);
            BuildFrame<SoldierInformationFrame>(GUIFrameID.SoldierInformation);
            BuildFrame<SoldierUpgradeFrame>(GUIFrameID.SoldierUpgrade);
            BuildFrame<SoldierUpgradeInformationFrame>(GUIFrameID.SoldierUpgradeInformation);
            BuildFrame<ScienceUpgradeFrame>(GUIFrameID.ScienceUpgrade);
            BuildFrame<HeroScienceUpgradeFrame>(GUIFrameID.HeroScienceUpgrade);
            BuildFrame<ArenaFrame>(GUIFrameID.Arena);
            BuildFrame<BuildingUpgradeInfoFrame>(GUIFrameID.BuildingUpgradeInfo);
            BuildFrame<BuildingSellInfoFrame>(GUIFrameID.BuildingSellInfo);
            BuildFrame<FriendsFrame>(GUIFrameID.Friends);
            BuildFrame<MailUIFrame>(GUIFrameID.MailUI);
            BuildFrame<SysMailContentFrame>(GUIFrameID.SysMailContent);
            BuildFrame<PlayerMailContentFrame>(GUIFrameID.PlayerMailContent);
            BuildFrame<MailComposeFrame>(GUIFrameID.MailCompose);
            BuildFrame<SocialDialogFrame>(GUIFrameID.SocialDialog);
            BuildFrame<AccountLoginFrame>(GUIFrameID.AccountLogin);
            BuildFrame<AccountRegisterFrame>(GUIFrameID.AccountRegister);
            BuildFrame<AccountChangePasswordFrame>(GUIFrameID.AccountChangePassword);
            BuildFrame<BattleMainFrame>(GUIFrameID.BattleMain);
            BuildFrame<ServerSelectFrame>(GUIFrameID.ServerSelect);
            BuildFrame<BistroFrame>(GUIFrameID.Bistro);
            BuildFrame<HeroInformationFrame>(GUIFrameID.HeroInformation);
            BuildFrame<HeroListFrame>(GUIFrameID.HeroList);
            BuildFrame<HeroInheritFrame>(GUIFrameID.HeroInherit);
            BuildFrame<HeroEvolveConformFrame>(GUIFrameID.HeroEvolveConform);
            BuildFrame<HeroToBattleFrame>(GUIFrameID.HeroToBattle);
            BuildFrame<HeroChooseFrame>(GUIFrameID.HeroChoose);
            BuildFrame<SkillLevelUpFrame>(GUIFrameID.SkillLevelUp);
            BuildFrame<EquipInformationFrame>(GUIFrameID.EquipInformation);
            BuildFrame<HeroAltarFrame>(GUIFrameID.HeroAltar);
            BuildFrame<HeroAltarChooseFrame>(GUIFrameID.HeroAltarChoose);
            BuildFrame<DescriptionDialogFrame>(GUIFrameID.DescriptionDialog);
            BuildFrame<EquipFragmentFrame>(GUIFrameID.EquipFragment);
            BuildFrame<EquipStrengthenFrame>(GUIFrameID.EquipStrengthen);
            BuildFrame<EquipDecomposeFrame>(GUIFrameID.EquipDecompose);
            BuildFrame<GemSynthesisFrame>(GUIFrameID.GemSynthesis);
            BuildFrame<GemInlayFrame>(GUIFrameID.GemInlay);
            BuildFrame<BagFrame>(GUIFrameID.Bag);
            BuildFrame<ItemConfirmFrame>(GUIFrameID.ItemConfirm);
            // PushStoreFrame leaves VisitUserMain out of the ids it saves, so PopStoreFrame does
            // not reopen it.
            BuildFrame<VisitUserMainFrame>(GUIFrameID.VisitUserMain);
            BuildFrame<HelpSpeedUpFrame>(GUIFrameID.HelpSpeedUp);
            BuildFrame<PlayerInteractionFrame>(GUIFrameID.PlayerInteraction);
            BuildFrame<FindUserFrame>(GUIFrameID.FindUser);
            BuildFrame<ExtendFriendFrame>(GUIFrameID.ExtendFriend);
            BuildFrame<FightHeroFrame>(GUIFrameID.FightHero);
            // BattleList is one of the four ids that IsNewbieguideForbidenFrm can block. While the
            // newbie guide runs a step aimed at another frame in the current game state, Active
            // drops it.
            BuildFrame<BattleListFrame>(GUIFrameID.BattleList);
            BuildFrame<ChallengeFrame>(GUIFrameID.Challenge);
            BuildFrame<TaskListFrame>(GUIFrameID.TaskList);
            BuildFrame<SpeedUpBuildingFrame>(GUIFrameID.SpeedUpBuilding);
            BuildFrame<CastleFrame>(GUIFrameID.Castle);
            BuildFrame<ShopFrame>(GUIFrameID.Shop);
            BuildFrame<ArtifactFrame>(GUIFrameID.Artifact);
            BuildFrame<ArtifactInfoFrame>(GUIFrameID.ArtifactInfo);
            BuildFrame<ArtifactEnhanceFrame>(GUIFrameID.ArtifactEnhance);
            BuildFrame<ArtifactEnhanceSelectionFrame>(GUIFrameID.ArtifactEnhanceSelection);
            BuildFrame<AdventureLevelInfoFrame>(GUIFrameID.AdventureLevelInfo);
            BuildFrame<BattleReportFrame>(GUIFrameID.BattleReport);
            BuildFrame<AdventureRewardFrame>(GUIFrameID.AdventureReward);
            BuildFrame<ReceiveRewardFrame>(GUIFrameID.ReceiveReward);
            BuildFrame<AdventureSweepResultFrame>(GUIFrameID.AdventureSweepResult);

            BuildFrame<DecoBuildingInfoFrame>(GUIFrameID.DecoBuildingInfo);
            BuildFrame<ScenarioFrame>(GUIFrameID.Scenario);
            BuildFrame<EventAdventureFrame>(GUIFrameID.EventAdventure);
            BuildFrame<EventAdventureLevelInfoFrame>(GUIFrameID.EventAdventureLevelInfo);
            BuildFrame<ArtifactWearFrame>(GUIFrameID.ArtifactWear);
            
            BuildFrame<AllianceMainFrame>(GUIFrameID.AllianceMain);
            BuildFrame<AllianceListFrame>(GUIFrameID.AllianceList);
            BuildFrame<AllianceIconChooseFrame>(GUIFrameID.AllianceIconChoose);
            BuildFrame<AllianceInformationFrame>(GUIFrameID.AllianceInformation);
            BuildFrame<AllianceMemberInfoFrame>(GUIFrameID.AllianceMemberInfo);
            BuildFrame<AllianceCreateFrame>(GUIFrameID.AllianceCreate);
            BuildFrame<AllianceApplyListFrame>(GUIFrameID.AllianceApplyList);
            BuildFrame<AllianceDonateFrame>(GUIFrameID.AllianceDonate);

            BuildFrame<TaskCompleteFrame>(GUIFrameID.TaskComplete);
            BuildFrame<BattleResultFrame>(GUIFrameID.BattleResult);
            // ExpandTerrain, like PlayerUpgrade, Loot and BattleList, can be refused by Active
            // during a running newbie-guide step.
            BuildFrame<ExpandTerrainFrame>(GUIFrameID.ExpandTerrain);
            BuildFrame<ChangeHeadFrame>(GUIFrameID.ChangeHead);
            BuildFrame<NetWaitUIFrame>(GUIFrameID.NetWait);
            BuildFrame<RecruitHeroFrame>(GUIFrameID.RecruitHero);
            BuildFrame<RecruitSoulFrame>(GUIFrameID.RecruitSoul);
            BuildFrame<EnemyWarriorTipsFrame>(GUIFrameID.EnemyWarriorTips);

            BuildFrame<EquipFrame>(GUIFrameID.Equip);
            BuildFrame<GemFrame>(GUIFrameID.Gem);
            BuildFrame<EquipChooseFrame>(GUIFrameID.EquipChoose);
            BuildFrame<GemChooseFrame>(GUIFrameID.GemChoose);
            BuildFrame<BistroLotteryFrame>(GUIFrameID.BistroLottery);
            BuildFrame<RecuritPreviewFrame>(GUIFrameID.RecruitPreview);
            BuildFrame<PlayerInfoFrame>(GUIFrameID.PlayerInfo);
            BuildFrame<SettingFrame>(GUIFrameID.Setting);
            BuildFrame<HeroAttrDetailFrame>(GUIFrameID.HeroAttrDetail);
            BuildFrame<ExpandTerrainWinFrame>(GUIFrameID.ExpandTerrainWin);
            BuildFrame<LootListFrame>(GUIFrameID.LootList);
            BuildFrame<LootFrame>(GUIFrameID.Loot);
            BuildFrame<ArtifactFragmentInfoFrame>(GUIFrameID.ArtifactFragmentInfo);
            // UpdateActiveList forces ShopCount to depth 100 whenever it recomputes depths,
            // whatever its place in the active list.
            BuildFrame<ShopCountFrame>(GUIFrameID.ShopCount);
            BuildFrame<PlayerUpgradeFrame>(GUIFrameID.PlayerUpgrade);
            BuildFrame<EquipUpgradeFrame>(GUIFrameID.EquipUpgrade);
            BuildFrame<EquipInlayFrame>(GUIFrameID.EquipInlay);
            BuildFrame<ItemInteractionUIFrame>(GUIFrameID.ItemInteractionUI);
            BuildFrame<HeroSoulListFrame>(GUIFrameID.HeroSoulList);
            BuildFrame<MysteryShopFrame>(GUIFrameID.MysteryShop);
            BuildFrame<ArenaShopFrame>(GUIFrameID.ArenaShop);
            BuildFrame<LoginedAccountListFrame>(GUIFrameID.LoginedAccountList);
            BuildFrame<CreateNameFrame>(GUIFrameID.CreateName);
            BuildFrame<FormationFrame>(GUIFrameID.Formation);
            BuildFrame<FormationSetNameFrame>(GUIFrameID.FormationSetName);
        }

        public static void BuildBundleGUI()
        {
            BuildFrame<BundleDownloadFrame>(GUIFrameID.BundleDownload);
            // MessageBox and CommonDialog are built in this batch, but DestroyBundleGUI releases
            // only BundleDownload. Those two stay registered until DestroyGlobalUI runs.
            BuildFrame<MessageBoxFrame>(GUIFrameID.MessageBox);
            BuildFrame<CommonDialogFrame>(GUIFrameID.CommonDialog);
        }

        public static void BuildBuildingUI()
        {

        }

        public static void DestroyGlobalUI()
        {
            // Each DestroyFrame call is independent, so this order need not mirror BuildGlobalUI.
            // MessageBox here, and CommonDialog further down, come from BuildBundleGUI.
            DestroyFrame(GUIFrameID.MessageBox);
            DestroyFrame(GUIFrameID.QuickLogin);
            DestroyFrame(GUIFrameID.MainUI);
            DestroyFrame(GUIFrameID.CityMainUI);
            DestroyFrame(GUIFrameID.Box);
            DestroyFrame(GUIFrameID.BuildingMenuCreate);
            DestroyFrame(GUIFrameID.BuildingMenuSelect);
            DestroyFrame(GUIFrameID.BuildingList);
            DestroyFrame(GUIFrameID.SoldierRecruitment);
            DestroyFrame(GUIFrameID.SoldierInformation);
            DestroyFrame(GUIFrameID.SoldierUpgrade);
            DestroyFrame(GUIFrameID.SoldierUpgradeInformation);
            DestroyFrame(GUIFrameID.ScienceUpgrade);
            DestroyFrame(GUIFrameID.HeroEvolveConform);
            DestroyFrame(GUIFrameID.HeroScienceUpgrade);
            DestroyFrame(GUIFrameID.HeroSearchPreview);
            DestroyFrame(GUIFrameID.MailUI);
            DestroyFrame(GUIFrameID.SysMailContent);
            DestroyFrame(GUIFrameID.PlayerMailContent);
            DestroyFrame(GUIFrameID.MailCompose);
            DestroyFrame(GUIFrameID.SocialDialog);
            DestroyFrame(GUIFrameID.Arena);
            DestroyFrame(GUIFrameID.BuildingUpgradeInfo);
            DestroyFrame(GUIFrameID.BuildingSellInfo);
            DestroyFrame(GUIFrameID.Friends);
            DestroyFrame(GUIFrameID.HarvestMenu);
            DestroyFrame(GUIFrameID.AccountLogin);
            DestroyFrame(GUIFrameID.AccountRegister);
            DestroyFrame(GUIFrameID.AccountChangePassword);
            DestroyFrame(GUIFrameID.BattleMain);
            DestroyFrame(GUIFrameID.ServerSelect);
            DestroyFrame(GUIFrameID.Bistro);
            DestroyFrame(GUIFrameID.HeroInformation);
            DestroyFrame(GUIFrameID.HeroList);
            DestroyFrame(GUIFrameID.HeroInherit);
            DestroyFrame(GUIFrameID.HeroToBattle);
            DestroyFrame(GUIFrameID.HeroChoose);
            DestroyFrame(GUIFrameID.SkillLevelUp);
            DestroyFrame(GUIFrameID.EquipInfo);
            DestroyFrame(GUIFrameID.EquipInformation);
            DestroyFrame(GUIFrameID.HeroAltar);
            DestroyFrame(GUIFrameID.HeroAltarChoose);
            DestroyFrame(GUIFrameID.DescriptionDialog);
            DestroyFrame(GUIFrameID.EquipFragment);
            DestroyFrame(GUIFrameID.EquipStrengthen);
            DestroyFrame(GUIFrameID.Bag);
            DestroyFrame(GUIFrameID.ItemConfirm);
            DestroyFrame(GUIFrameID.EquipDecompose);
            DestroyFrame(GUIFrameID.GemSynthesis);
            DestroyFrame(GUIFrameID.GemInlay);
            DestroyFrame(GUIFrameID.VisitUserMain);
            DestroyFrame(GUIFrameID.HelpSpeedUp);
            DestroyFrame(GUIFrameID.PlayerInteraction);
            DestroyFrame(GUIFrameID.FindUser);
            DestroyFrame(GUIFrameID.ExtendFriend);
            DestroyFrame(GUIFrameID.FightHero);
            DestroyFrame(GUIFrameID.BattleList);
            DestroyFrame(GUIFrameID.Challenge);
            DestroyFrame(GUIFrameID.TaskList);
            DestroyFrame(GUIFrameID.SpeedUpBuilding);
            DestroyFrame(GUIFrameID.Artifact);
            DestroyFrame(GUIFrameID.ArtifactInfo);
            DestroyFrame(GUIFrameID.ArtifactEnhance);
            DestroyFrame(GUIFrameID.ArtifactEnhanceSelection);
            DestroyFrame(GUIFrameID.AdventureLevelInfo);
            DestroyFrame(GUIFrameID.BattleReport);
            DestroyFrame(GUIFrameID.AdventureReward);
            DestroyFrame(GUIFrameID.ReceiveReward);
            DestroyFrame(GUIFrameID.AdventureSweepResult);
            DestroyFrame(GUIFrameID.DecoBuildingInfo);
            DestroyFrame(GUIFrameID.Scenario);
            DestroyFrame(GUIFrameID.EventAdventure);
            DestroyFrame(GUIFrameID.EventAdventureLevelInfo);
            DestroyFrame(GUIFrameID.ArtifactWear);
            DestroyFrame(GUIFrameID.AllianceMain);
            DestroyFrame(GUIFrameID.AllianceList);
            DestroyFrame(GUIFrameID.AllianceIconChoose);
            DestroyFrame(GUIFrameID.AllianceInformation);
            DestroyFrame(GUIFrameID.AllianceMemberInfo);
            DestroyFrame(GUIFrameID.AllianceCreate);
            DestroyFrame(GUIFrameID.AllianceApplyList);
            DestroyFrame(GUIFrameID.AllianceDonate);
            DestroyFrame(GUIFrameID.Castle);
            DestroyFrame(GUIFrameID.Shop);
            DestroyFrame(GUIFrameID.TaskComplete);
            DestroyFrame(GUIFrameID.CommonDialog);
            DestroyFrame(GUIFrameID.BattleResult);
            DestroyFrame(GUIFrameID.ExpandTerrain);
            DestroyFrame(GUIFrameID.ChangeHead);
            DestroyFrame(GUIFrameID.NetWait);
            DestroyFrame(GUIFrameID.RecruitHero);
            DestroyFrame(GUIFrameID.RecruitSoul);
            DestroyFrame(GUIFrameID.EnemyWarriorTips);
            DestroyFrame(GUIFrameID.Equip);
            DestroyFrame(GUIFrameID.Gem);
            DestroyFrame(GUIFrameID.EquipChoose);
            DestroyFrame(GUIFrameID.GemChoose);
            DestroyFrame(GUIFrameID.BistroLottery);
            DestroyFrame(GUIFrameID.RecruitPreview);
            DestroyFrame(GUIFrameID.PlayerInfo);
            DestroyFrame(GUIFrameID.Setting);
            DestroyFrame(GUIFrameID.HeroAttrDetail);
            DestroyFrame(GUIFrameID.ExpandTerrainWin);
            DestroyFrame(GUIFrameID.LootList);
            DestroyFrame(GUIFrameID.Loot);
            DestroyFrame(GUIFrameID.ArtifactFragmentInfo);
            DestroyFrame(GUIFrameID.ShopCount);
            DestroyFrame(GUIFrameID.PlayerUpgrade);
            DestroyFrame(GUIFrameID.ItemInteractionUI);
            DestroyFrame(GUIFrameID.EquipUpgrade);
            DestroyFrame(GUIFrameID.EquipInlay);
            DestroyFrame(GUIFrameID.HeroSoulList);
            DestroyFrame(GUIFrameID.MysteryShop);
            DestroyFrame(GUIFrameID.ArenaShop);
            DestroyFrame(GUIFrameID.LoginedAccountList);
            DestroyFrame(GUIFrameID.CreateName);
            DestroyFrame(GUIFrameID.Formation);
            DestroyFrame(GUIFrameID.FormationSetName);
            // Because this call releases BundleDownload, DestroyGlobalUI covers every id
            // BuildBundleGUI uses. A later DestroyBundleGUI call finds nothing registered and does
            // nothing.
            DestroyBundleGUI();
        }

        public static void DestroyBundleGUI()
        {
            // Only BundleDownload is released here. Use DestroyGlobalUI to also drop MessageBox
            // and CommonDialog.
            DestroyFrame(GUIFrameID.BundleDownload);
        }

        public static void DestroyBuildingUI()
        {

        }
    }
}
