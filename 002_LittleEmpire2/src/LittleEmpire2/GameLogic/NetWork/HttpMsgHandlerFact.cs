/*
 * Wires each reply action of PBBaseMessage.Action to a static handler method in one of the game's
 * handler classes, grouped by feature. Build is the only entry point and takes the message manager
 * to fill; it keeps no state of its own. Each handler is passed as a method group, so it must
 * match the delegate type RegisterHandler expects. Build must run before replies arrive, since an
 * action left out here reaches no handler.
 */
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.HttpMsgHandler;

namespace LittleEmpire2.GameLogic.NetWork
{
    /// <summary>
    /// Registers the handler of every server reply under the action its request was sent with.
    /// A reply carries the action of its request, and HttpMsgMgr looks the handler up by it.
    /// </summary>
    public class HttpMsgHandlerFact
    {
        /// <summary>
        /// Each action is registered once; HttpMsgMgr keeps the first handler of an action.
        /// </summary>
        public static void Build(HttpMsgMgr mgr)
        {
            // Login and account
            mgr.RegisterHandler(PBBaseMessage.Action._getServerList, Http_Login_Handle.HandleGetServerListRequest);
            // Login shares its handler class with the server list, registration, password, naming
            // and hero choice; only the action decides which method runs.
            mgr.RegisterHandler(PBBaseMessage.Action._login, Http_Login_Handle.HandleLoginResponse);
            mgr.RegisterHandler(PBBaseMessage.Action._register, Http_Login_Handle.HandleCompleteRegisterResponse);
            mgr.RegisterHandler(PBBaseMessage.Action._changePassword, Http_Login_Handle.HandleChangePasswordRequest);
            mgr.RegisterHandler(PBBaseMessage.Action._setName, Http_Login_Handle.HandleSetNameRequest);
            // _selectHero is answered by HandleChooseHeroRequest; the method names here don't
            // follow the action names, so trace a reply by its action.
            mgr.RegisterHandler(PBBaseMessage.Action._selectHero, Http_Login_Handle.HandleChooseHeroRequest);
            // The sync reply goes to HttpGeneralHandler, not the login class, though it is
            // registered in this group.
            mgr.RegisterHandler(PBBaseMessage.Action._sync, HttpGeneralHandler.HandleSyncRequest);

            // Buildings, city expansion and tasks
            mgr.RegisterHandler(PBBaseMessage.Action.CREATE_BUILDING, Http_Building_Handler.HandleCreateBuildResponse);
            // Each building operation is its own action, so a reply to one never reaches another's
            // handler.
            mgr.RegisterHandler(PBBaseMessage.Action.BUILDING_UPGRADE, Http_Building_Handler.HandleUpgradeBuildResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.BUILDING_PRODUCE, Http_Building_Handler.HandleBuildProduceResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.BUILDING_SELL, Http_Building_Handler.HandleSellBuildResponse);
            // Harvesting has three actions: plain harvest, harvest after construction and harvest
            // after upgrade. Each reply is handled by its own method.
            mgr.RegisterHandler(PBBaseMessage.Action.BUILDING_HARVEST, Http_Building_Handler.HandleBuildHarvestResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.BUILDING_HARVEST_CONSTRUCT, Http_Building_Handler.HandleBuildConstructHarvestResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.BUILDING_HARVEST_UPGRADE, Http_Building_Handler.HandleBuildUpgradeHarvestResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.BUILDING_SPEEDUP, Http_Building_Handler.HandleBuildSpeedUpResponse);
            // Moving a building is BUILDING_MOVE, handled as a transform change.
            mgr.RegisterHandler(PBBaseMessage.Action.BUILDING_MOVE, Http_Building_Handler.HandleBuildingTransformChangeResponse);
            // City expansion spans three actions, the expansion itself, its preparation and its
            // fight, each with its own reply handler.
            mgr.RegisterHandler(PBBaseMessage.Action.ENLARGE_CITY, Http_Building_Handler.HandleExpandTerrainResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.ENLARGE_CITY_PREPARE, Http_Building_Handler.HandleExpandTerrainPrepareResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.ENLARGE_CITY_FIGHT, Http_Building_Handler.HandleExpandTerrainFightResponse);
            // Task reward replies, normal and daily, are handled by the building handler class
            // rather than a class of their own.
            mgr.RegisterHandler(PBBaseMessage.Action.GET_TASK_REWARD, Http_Building_Handler.HandleCompleteTaskResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.GET_DAILY_TASK_REWARD, Http_Building_Handler.HandleCompleteDailyTaskResponse);

            // Heroes
            mgr.RegisterHandler(PBBaseMessage.Action.RECRUIT_HERO, Http_HeroManagemnet_Handle.HandleHeroRecuritResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.PROMOTE_HERO, Http_HeroManagemnet_Handle.HandleHeroPromoteResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.HERO_RESET, Http_HeroManagemnet_Handle.HandleHeroResetResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.SACRIFICE_HERO, Http_HeroManagemnet_Handle.HandleHeroSacrificeResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.EVOLVE_HERO, Http_HeroManagemnet_Handle.HandleHeroEvolveResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.HERO_CAN_FIGHT, Http_HeroManagemnet_Handle.HandlePBHeroCanFightMessage);
            // Converting a soul into a hero is registered as a hero action, not an item action.
            mgr.RegisterHandler(PBBaseMessage.Action.CONVERT_SOUL_TO_HERO, Http_HeroManagemnet_Handle.HandlePBConvertSoulToHeroMessage);
            // Equipping and unequipping are two actions with two handlers, both in the hero class
            // rather than the item class.
            mgr.RegisterHandler(PBBaseMessage.Action.EQUIP_HERO, Http_HeroManagemnet_Handle.HandlePBEquipHeroMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.UNEQUIP_HERO, Http_HeroManagemnet_Handle.HandlePBUnEquipHeroMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ENHANCE_HERO_SKILL, Http_HeroManagemnet_Handle.HandlePBEnhanceHeroSkillMessage);
            // VISIT_ARMY_LAYOUT replies also go to the hero class.
            mgr.RegisterHandler(PBBaseMessage.Action.VISIT_ARMY_LAYOUT, Http_HeroManagemnet_Handle.HandleVisitArmyLayeroutResponse);

            // Items, equips, gems and artifacts
            mgr.RegisterHandler(PBBaseMessage.Action.ITEM_USE, HttpItemHandle.HandlePBItemUseMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ITEM_BUY, HttpItemHandle.HandleBuyItemResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.ITEM_SELL, HttpItemHandle.HandleSellBagItemResponse);
            // Bag resorting comes back from the server under an action of its own.
            mgr.RegisterHandler(PBBaseMessage.Action.RESORT_BAG, HttpItemHandle.HandleBagResortResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.EQUIP_ENHANCE, HttpItemHandle.HandleEquipEnhanceResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.EQUIP_DECOMPOSE, HttpItemHandle.HandleEquipDecomposeResponse);
            // EQUIP_SYNTHESIS replies are handled as fragment synthesis.
            mgr.RegisterHandler(PBBaseMessage.Action.EQUIP_SYNTHESIS, HttpItemHandle.HandleEquipFragmentSynthesisResponse);
            // Inlaying, removing and combining gems are three actions with three handlers.
            mgr.RegisterHandler(PBBaseMessage.Action.GEM_INLAY, HttpItemHandle.HandleGemInlayResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.GEM_UNINLAY, HttpItemHandle.HandleGemUnInlayResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.GEM_SYNTHESIS, HttpItemHandle.HandleGemSynthesisResponse);
            // Artifact enhancement goes to HttpArtifactHandler, while artifact synthesis, on the
            // next line, goes to HttpLootlistHandler.
            mgr.RegisterHandler(PBBaseMessage.Action.ARTIFACT_ENHANCE, HttpArtifactHandler.HandleArtifactEnhanceResponse);
            mgr.RegisterHandler(PBBaseMessage.Action._synthesisArtifact, HttpLootlistHandler.HandlePBSynthesisArtifactMessage);

            // Shops
            mgr.RegisterHandler(PBBaseMessage.Action.MYSTERY_EXCHANGE, HttpShopHandler.HandleMysteryShopExchangeResponse);
            // The mystery shop has three actions: exchange, automatic refresh and manual refresh.
            // Each has its own handler.
            mgr.RegisterHandler(PBBaseMessage.Action.MYSTERY_AUTOREFRESH, HttpShopHandler.HandleMysteryShopAutoRefereshResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.MYSTERY_REFRESH, HttpShopHandler.HandleMysteryShopRefereshResponse);
            // ARENASHOP_EXCHANGE is handled by the battle-shop exchange method of the same class.
            mgr.RegisterHandler(PBBaseMessage.Action.ARENASHOP_EXCHANGE, HttpShopHandler.HandleBattleShopExhcangeResponse);

            // Adventure, battles and arena. Both arena fight actions carry the same message.
            mgr.RegisterHandler(PBBaseMessage.Action.LAYOUT_ARMY, HttpBattleHandle.HandleLayoutArmyMessageResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.ARENA_PVP_FIGHT, HttpBattleHandle.HandleArenaPVPFightMessageResponse);
            // Upper-case and underscore-prefixed names are separate members of
            // PBBaseMessage.Action. Both must be registered for a reply under either one to be
            // handled.
            mgr.RegisterHandler(PBBaseMessage.Action._arenaPVPFight, HttpBattleHandle.HandleArenaPVPFightMessageResponse);
            // Normal and raid instances each have a prepare action and a fight action, four
            // handlers in all.
            mgr.RegisterHandler(PBBaseMessage.Action.INSTANCE_PREPARE, HttpBattleHandle.HandlePBInstancePrepareMessageResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.INSTANCE_FIGHT, HttpBattleHandle.HandlePBInstanceFightMessageResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.RAID_INSTANCE_PREPARE, HttpBattleHandle.HandlePBRaidInstancePrepareMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.RAID_INSTANCE_FIGHT, HttpBattleHandle.HandlePBRaidInstanceFightMessage);
            // Sweep, reset and star-chest replies go to HttpInstanceMsgHandler, not the battle
            // class.
            mgr.RegisterHandler(PBBaseMessage.Action.INSTANCE_SWEEP, HttpInstanceMsgHandler.HandleSweepRequest);
            mgr.RegisterHandler(PBBaseMessage.Action.INSTANCE_RESET, HttpInstanceMsgHandler.HandleChallengeResetRequest);
            mgr.RegisterHandler(PBBaseMessage.Action.STAR_CHEST_OPEN, HttpInstanceMsgHandler.HandleStarChestOpenRequest);
            // PVP rank and opponent search go to HttpPvpHandle, while the arena fight itself stays
            // in HttpBattleHandle.
            mgr.RegisterHandler(PBBaseMessage.Action._getPVPTopRank, HttpPvpHandle.HandleGetPVPTopRankResponse);
            mgr.RegisterHandler(PBBaseMessage.Action._findPVPOpponent, HttpPvpHandle.HandleFindPVPOpponentResponse);
            // Arena grab uses its own find and fight actions, both handled by HttpLootlistHandler.
            mgr.RegisterHandler(PBBaseMessage.Action._arenaGrabFindOpps, HttpLootlistHandler.HandleLootListResponse);
            mgr.RegisterHandler(PBBaseMessage.Action._arenaGrabFight, HttpLootlistHandler.HandlePBArenaGrabFightMessageResponse);

            // Mail
            mgr.RegisterHandler(PBBaseMessage.Action._mailOperation, HttpMailHandler.HandleMailOperationResponse);

            // Friends and other players
            mgr.RegisterHandler(PBBaseMessage.Action.GET_RANDOM_USER, HttpSocialHandle.HandleGetAroundPlayerListResponse);
            // Friend invitations are answered here; accepting or rejecting one comes back under
            // AGREE_INVITE or REJECT_INVIT.
            mgr.RegisterHandler(PBBaseMessage.Action.INVITE_FRIEND, HttpSocialHandle.HandleAddFriendResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.DELETE_FRIEND, HttpSocialHandle.HandleDeleteFriendResponse);
            // Adding to and removing from the blacklist are two actions, FRIENDADD_BLACK and
            // FRIENDREM_BLACK.
            mgr.RegisterHandler(PBBaseMessage.Action.FRIENDADD_BLACK, HttpSocialHandle.HandleAddBlackListResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.FRIENDREM_BLACK, HttpSocialHandle.HandleRemoveFromBlackListResponse);
            // Visiting a user and finding one, further down, are separate actions with separate
            // handlers.
            mgr.RegisterHandler(PBBaseMessage.Action.VISITUSER, HttpSocialHandle.HandleVisitUserResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.AGREE_INVITE, HttpSocialHandle.HandleAgreeInviteResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.REJECT_INVIT, HttpSocialHandle.HandleRejectInviteResponse);
            // Help speed-up replies go to the social class, apart from BUILDING_SPEEDUP in the
            // building group.
            mgr.RegisterHandler(PBBaseMessage.Action.HELP_BUILDINGSPEED, HttpSocialHandle.HandleHelpSpeedUpResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.FINDUSER, HttpSocialHandle.HandleFindUserResponse);
            // ENLARGEFRIEND replies are handled as a friend-list extension.
            mgr.RegisterHandler(PBBaseMessage.Action.ENLARGEFRIEND, HttpSocialHandle.HandleExtendFriendResponse);
            // Head icon and signature changes reach the social class, not the login class.
            mgr.RegisterHandler(PBBaseMessage.Action.CHANGEICON, HttpSocialHandle.HandleChangeHeadIconResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.CHANGESIGN, HttpSocialHandle.HandleChangeSignResponse);

            // Alliance
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_CREATE, HttpAllianceHandle.HandleAllianceCreateResponse);
            // Alliance search by name, by rank and by random refresh are three actions, each with
            // its own handler.
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_SEARCH_NAME, HttpAllianceHandle.HandleAllianceSearchNameResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_GET_RANK, HttpAllianceHandle.HandleGetAllianceListByRankResponse);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_REFRESH, HttpAllianceHandle.HandleGetAllianceListByRandomResponse);
            // Joining runs over several actions: the request, listing applicants, denying or
            // allowing, and cancelling the request further down.
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_REQUEST_JOIN, HttpAllianceHandle.HandlePBAllianceRequestJoinMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_GET_APPLICANTS, HttpAllianceHandle.HandlePBAllianceGetApplicantsMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_DENY_REQUEST, HttpAllianceHandle.HandlePBAllianceDenyRequestMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_ALLOW_REQUEST, HttpAllianceHandle.HandlePBAllianceAllowRequestMessage);
            // Member management, meaning dismissal, promotion and change of chief, has one handler
            // per action.
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_DISMISS_MEMBER, HttpAllianceHandle.HandlePBAllianceDismissMemberMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_PROMOTION, HttpAllianceHandle.HandlePBAlliancePromotionMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_CHANGE_ALLIANCE_CHIEF, HttpAllianceHandle.HandlePBAllianceChangeAllianceChiefMessage);
            // Leveling the alliance and contributing resources are separate actions.
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_LEVEL_UP, HttpAllianceHandle.HandlePBAllianceLevelUpMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_CONTRIBUTE_RESOURCE, HttpAllianceHandle.HandleAllianceContributeResourceMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_CANCEL_REQUEST_JOIN, HttpAllianceHandle.HandlePBAllianceCancelRequestJoinMessage);
            // ALLIANCE_GET is separate from the search and list actions above and has its own
            // handler.
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_GET, HttpAllianceHandle.HandlePBAllianceGetMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_UPDATE_SIGNATURE, HttpAllianceHandle.HandlePBAllianceUpdateSignatureMessage);
            // Upgrading an alliance tech and a member achieving a tech are two actions with two
            // handlers.
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_UPGRADE_TECH, HttpAllianceHandle.HandlePBAllianceUpgradeTechMessage);
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_GET_MAILS, HttpAllianceHandle.HandlePBAllianceGetMailsMessage);
            // A new action needs its own line in Build before its replies can reach a handler
            // through this registration.
            mgr.RegisterHandler(PBBaseMessage.Action.ALLIANCE_MEMBER_ACHIEVE_TECH, HttpAllianceHandle.HandlePBAllianceMemberAchieveTechMessage);
        }
    }
}
