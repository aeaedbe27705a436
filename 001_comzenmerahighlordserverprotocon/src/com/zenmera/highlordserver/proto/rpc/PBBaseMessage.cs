/*
 * Top-level envelope that the call messages, such as the alliance, arena and artifact messages,
 * are placed into. Tag 1 holds a numeric code from the nested Action enum, and each remaining
 * property, at tags 2 to 96, can hold one call message. Properties left null are skipped when
 * serializing, so an envelope encodes only the action plus whichever payload slots were filled.
 * Nothing in the class ties the action code to a payload or limits how many payloads are set; that
 * pairing is left to the code that builds and reads the envelope.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBBaseMessage")]
  public class PBBaseMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Action declares no member with value 0, so a new PBBaseMessage whose action was never
    /// assigned holds (Action)0, which matches no named member. The value is an enum code, not a
    /// field number: action = ALLIANCE_UPGRADE_TECH (39) goes with the payload in
    /// allianceUpgradeTech at tag 21.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"action")]
    public com.zenmera.highlordserver.proto.rpc.PBBaseMessage.Action action { get; set; }
    /// <summary>
    /// Payload tags run from 2 to 96 in alphabetical order of property name, ignoring case, and
    /// have no general arithmetic link to Action values. For example, agreeInvite is tag 2 while
    /// AGREE_INVITE is 20, so mapping between the two needs an explicit table or switch.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"agreeInvite")]
    public com.zenmera.highlordserver.proto.rpc.PBAgreeInviteMessage agreeInvite { get; set; }
    /// <summary>
    /// The alliance slots at tags 3 to 21 pair with the ALLIANCE_ codes 21 to 39 in the same order,
    /// so within this run the code equals the tag plus 18. For example, allianceGet is tag 10 and
    /// ALLIANCE_GET is 28. The offset holds only inside this run.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"allianceAllowRequest")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceAllowRequestMessage allianceAllowRequest { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"allianceCancelRequestJoin")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceCancelRequestJoinMessage allianceCancelRequestJoin { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"allianceChangeAllianceChief")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceChangeAllianceChiefMessage allianceChangeAllianceChief { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"allianceContributeResource")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceContributeResourceMessage allianceContributeResource { get; set; }
    /// <summary>
    /// This slot is tag 7, yet Action value 7 is _sendMail, whose payload is sendMail at tag 87.
    /// The action that matches this slot by name is ALLIANCE_CREATE (25), so equal numbers in the
    /// two spaces mean nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"allianceCreate")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceCreateMessage allianceCreate { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"allianceDenyRequest")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceDenyRequestMessage allianceDenyRequest { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"allianceDismissMember")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceDismissMemberMessage allianceDismissMember { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"allianceGet")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceGetMessage allianceGet { get; set; }
    [global::ProtoBuf.ProtoMember(11, Name=@"allianceGetApplicants")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceGetApplicantsMessage allianceGetApplicants { get; set; }
    [global::ProtoBuf.ProtoMember(12, Name=@"allianceGetMails")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceGetMailsMessage allianceGetMails { get; set; }
    [global::ProtoBuf.ProtoMember(13, Name=@"allianceGetRank")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceGetRankMessage allianceGetRank { get; set; }
    [global::ProtoBuf.ProtoMember(14, Name=@"allianceLevelUp")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceLevelUpMessage allianceLevelUp { get; set; }
    [global::ProtoBuf.ProtoMember(15, Name=@"allianceMemberAchieveTech")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceMemberAchieveTechMessage allianceMemberAchieveTech { get; set; }
    [global::ProtoBuf.ProtoMember(16, Name=@"alliancePromotion")]
    public com.zenmera.highlordserver.proto.rpc.PBAlliancePromotionMessage alliancePromotion { get; set; }
    [global::ProtoBuf.ProtoMember(17, Name=@"allianceRefresh")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceRefreshMessage allianceRefresh { get; set; }
    [global::ProtoBuf.ProtoMember(18, Name=@"allianceRequestJoin")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceRequestJoinMessage allianceRequestJoin { get; set; }
    [global::ProtoBuf.ProtoMember(19, Name=@"allianceSearchName")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceSearchNameMessage allianceSearchName { get; set; }
    /// <summary>
    /// Carries the message whose request body holds one signature string. Its name match in Action
    /// is ALLIANCE_UPDATE_SIGNATURE (38), which is 20 plus the run's offset of 18.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, Name=@"allianceUpdateSignature")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceUpdateSignatureMessage allianceUpdateSignature { get; set; }
    [global::ProtoBuf.ProtoMember(21, Name=@"allianceUpgradeTech")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceUpgradeTechMessage allianceUpgradeTech { get; set; }
    /// <summary>
    /// The two arena grab slots, tags 22 and 23, line up by name with _arenaGrabFight (11) and
    /// _arenaGrabFindOpps (12). The envelope itself enforces no order between a lookup and a fight.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22, Name=@"arenaGrabFight")]
    public com.zenmera.highlordserver.proto.rpc.PBArenaGrabFightMessage arenaGrabFight { get; set; }
    [global::ProtoBuf.ProtoMember(23, Name=@"arenaGrabFindOpps")]
    public com.zenmera.highlordserver.proto.rpc.PBArenaGrabFindOppsMessage arenaGrabFindOpps { get; set; }
    /// <summary>
    /// Two Action members have names matching this tag 24 slot: _arenaPVPFight (10) and
    /// ARENA_PVP_FIGHT (41). The class accepts either value alongside this payload, or neither, and
    /// which code a peer expects is not decided here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(24, Name=@"arenaPVPFight")]
    public com.zenmera.highlordserver.proto.rpc.PBArenaPVPFightMessage arenaPVPFight { get; set; }
    /// <summary>
    /// Tag 25 pairs by name with ARENASHOP_EXCHANGE (40), and tag 26 below pairs with
    /// ARTIFACT_ENHANCE (42). Value 41 between them belongs to ARENA_PVP_FIGHT, so the Action
    /// values follow their own sequence rather than the field list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(25, Name=@"arenaShopExchange")]
    public com.zenmera.highlordserver.proto.rpc.PBArenaShopExchangeMessage arenaShopExchange { get; set; }
    [global::ProtoBuf.ProtoMember(26, Name=@"artifactEnhance")]
    public com.zenmera.highlordserver.proto.rpc.PBArtifactEnhanceMessage artifactEnhance { get; set; }
    /// <summary>
    /// The building payloads at tags 27 to 32 correspond by name to Action values in the 400 range.
    /// For example, buildingHarvest (27) pairs with BUILDING_HARVEST (406), and
    /// buildingHarvestUpgrade (29) pairs with BUILDING_HARVEST_UPGRADE (408).
    /// </summary>
    [global::ProtoBuf.ProtoMember(27, Name=@"buildingHarvest")]
    public com.zenmera.highlordserver.proto.rpc.PBHarvestBuildingMessage buildingHarvest { get; set; }
    [global::ProtoBuf.ProtoMember(28, Name=@"buildingHarvestConstruct")]
    public com.zenmera.highlordserver.proto.rpc.PBHarvestConstructBuildingMessage buildingHarvestConstruct { get; set; }
    [global::ProtoBuf.ProtoMember(29, Name=@"buildingHarvestUpgrade")]
    public com.zenmera.highlordserver.proto.rpc.PBHarvestUpgradeBuildingMessage buildingHarvestUpgrade { get; set; }
    /// <summary>
    /// Unlike the other slots, both the property and its schema name start with a capital B. Only
    /// tag 30 reaches the binary encoding, so the casing matters only where names are used, such as
    /// reflection or a produced schema. By name, it pairs with BUILDING_PRODUCE (404).
    /// </summary>
    [global::ProtoBuf.ProtoMember(30, Name=@"BuildingProduce")]
    public com.zenmera.highlordserver.proto.rpc.PBProduceBuildingMessage BuildingProduce { get; set; }
    /// <summary>
    /// Tag 31 pairs by name with BUILDING_SELL (405), though the payload type puts the verb first,
    /// as in PBSellBuildingMessage.
    /// </summary>
    [global::ProtoBuf.ProtoMember(31, Name=@"buildingSell")]
    public com.zenmera.highlordserver.proto.rpc.PBSellBuildingMessage buildingSell { get; set; }
    [global::ProtoBuf.ProtoMember(32, Name=@"buildingUpgrade")]
    public com.zenmera.highlordserver.proto.rpc.PBBuildingUpgradeMessage buildingUpgrade { get; set; }
    /// <summary>
    /// changeIcon (33) and changeSign (35) pair with CHANGEICON (43) and CHANGESIGN (44).
    /// changePassword, between them, pairs with _changePassword (4) from the low-numbered group.
    /// </summary>
    [global::ProtoBuf.ProtoMember(33, Name=@"changeIcon")]
    public com.zenmera.highlordserver.proto.rpc.PBChangeIconMessage changeIcon { get; set; }
    [global::ProtoBuf.ProtoMember(34, Name=@"changePassword")]
    public com.zenmera.highlordserver.proto.rpc.PBChangePasswordMessage changePassword { get; set; }
    [global::ProtoBuf.ProtoMember(35, Name=@"changeSign")]
    public com.zenmera.highlordserver.proto.rpc.PBChangeSignMessage changeSign { get; set; }
    [global::ProtoBuf.ProtoMember(36, Name=@"convertSoulToHero")]
    public com.zenmera.highlordserver.proto.rpc.PBConvertSoulToHeroMessage convertSoulToHero { get; set; }
    [global::ProtoBuf.ProtoMember(37, Name=@"createBuilding")]
    public com.zenmera.highlordserver.proto.rpc.PBCreateBuildingMessage createBuilding { get; set; }
    [global::ProtoBuf.ProtoMember(38, Name=@"deleteFriend")]
    public com.zenmera.highlordserver.proto.rpc.PBDeleteFriendMessage deleteFriend { get; set; }
    [global::ProtoBuf.ProtoMember(39, Name=@"enhanceHeroSkill")]
    public com.zenmera.highlordserver.proto.rpc.PBEnhanceHeroSkillMessage enhanceHeroSkill { get; set; }
    /// <summary>
    /// The three city slots at tags 40 to 42 pair with ENLARGE_CITY (411), ENLARGE_CITY_FIGHT (413)
    /// and ENLARGE_CITY_PREPARE (412). Alphabetical tag order puts Fight before Prepare, while the
    /// codes put Prepare first.
    /// </summary>
    [global::ProtoBuf.ProtoMember(40, Name=@"enlargeCity")]
    public com.zenmera.highlordserver.proto.rpc.PBEnlargeCityMessage enlargeCity { get; set; }
    [global::ProtoBuf.ProtoMember(41, Name=@"enlargeCityFight")]
    public com.zenmera.highlordserver.proto.rpc.PBEnlargeCityFightMessage enlargeCityFight { get; set; }
    [global::ProtoBuf.ProtoMember(42, Name=@"enlargeCityPrepare")]
    public com.zenmera.highlordserver.proto.rpc.PBEnlargeCityPrepareMessage enlargeCityPrepare { get; set; }
    [global::ProtoBuf.ProtoMember(43, Name=@"enlargeFriend")]
    public com.zenmera.highlordserver.proto.rpc.PBEnlargeFriendMessage enlargeFriend { get; set; }
    [global::ProtoBuf.ProtoMember(44, Name=@"equipDecompose")]
    public com.zenmera.highlordserver.proto.rpc.PBEquipDecomposeMessage equipDecompose { get; set; }
    [global::ProtoBuf.ProtoMember(45, Name=@"equipEnhance")]
    public com.zenmera.highlordserver.proto.rpc.PBEquipEnhanceMessage equipEnhance { get; set; }
    [global::ProtoBuf.ProtoMember(46, Name=@"equipHero")]
    public com.zenmera.highlordserver.proto.rpc.PBEquipHeroMessage equipHero { get; set; }
    [global::ProtoBuf.ProtoMember(47, Name=@"evolveHero")]
    public com.zenmera.highlordserver.proto.rpc.PBEvolveHeroMessage evolveHero { get; set; }
    /// <summary>
    /// findPVPOpponent (48) and getPVPTopRank (56) pair with _findPVPOpponent (13) and
    /// _getPVPTopRank (14), both in the underscore-named low block.
    /// </summary>
    [global::ProtoBuf.ProtoMember(48, Name=@"findPVPOpponent")]
    public com.zenmera.highlordserver.proto.rpc.PBFindPVPOpponentMessage findPVPOpponent { get; set; }
    [global::ProtoBuf.ProtoMember(49, Name=@"findUser")]
    public com.zenmera.highlordserver.proto.rpc.PBFindUserMessage findUser { get; set; }
    [global::ProtoBuf.ProtoMember(50, Name=@"friendAddBlack")]
    public com.zenmera.highlordserver.proto.rpc.PBFriendAddBlackMessage friendAddBlack { get; set; }
    [global::ProtoBuf.ProtoMember(51, Name=@"friendRemBlack")]
    public com.zenmera.highlordserver.proto.rpc.PBFriendRemBlackMessage friendRemBlack { get; set; }
    /// <summary>
    /// The three gem slots, tags 52 to 54, match GEM_INLAY (434), GEM_SYNTHESIS (436) and
    /// GEM_UNINLAY (435) by name. The tags follow name order, while the codes run 434, 435, 436 in
    /// a different order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(52, Name=@"gemInlay")]
    public com.zenmera.highlordserver.proto.rpc.PBGemInlayMessage gemInlay { get; set; }
    [global::ProtoBuf.ProtoMember(53, Name=@"gemSynthesis")]
    public com.zenmera.highlordserver.proto.rpc.PBGemSynthesisMessage gemSynthesis { get; set; }
    [global::ProtoBuf.ProtoMember(54, Name=@"gemUnInlay")]
    public com.zenmera.highlordserver.proto.rpc.PBGemUnInlayMessage gemUnInlay { get; set; }
    [global::ProtoBuf.ProtoMember(55, Name=@"getDailyTaskReward")]
    public com.zenmera.highlordserver.proto.rpc.PBGetDailyTaskRewardMessage getDailyTaskReward { get; set; }
    [global::ProtoBuf.ProtoMember(56, Name=@"getPVPTopRank")]
    public com.zenmera.highlordserver.proto.rpc.PBGetPVPTopRankMessage getPVPTopRank { get; set; }
    [global::ProtoBuf.ProtoMember(57, Name=@"getRandomUser")]
    public com.zenmera.highlordserver.proto.rpc.PBGetRandomUserMessage getRandomUser { get; set; }
    [global::ProtoBuf.ProtoMember(58, Name=@"getServerList")]
    public com.zenmera.highlordserver.proto.rpc.PBGetServerListMessage getServerList { get; set; }
    [global::ProtoBuf.ProtoMember(59, Name=@"getTaskReward")]
    public com.zenmera.highlordserver.proto.rpc.PBGetTaskRewardMessage getTaskReward { get; set; }
    [global::ProtoBuf.ProtoMember(60, Name=@"helpBuildingSpeed")]
    public com.zenmera.highlordserver.proto.rpc.PBHelpBuildingSpeedMessage helpBuildingSpeed { get; set; }
    [global::ProtoBuf.ProtoMember(61, Name=@"heroCanFight")]
    public com.zenmera.highlordserver.proto.rpc.PBHeroCanFightMessage heroCanFight { get; set; }
    [global::ProtoBuf.ProtoMember(62, Name=@"heroReset")]
    public com.zenmera.highlordserver.proto.rpc.PBHeroResetMessage heroReset { get; set; }
    [global::ProtoBuf.ProtoMember(63, Name=@"instanceFight")]
    public com.zenmera.highlordserver.proto.rpc.PBInstanceFightMessage instanceFight { get; set; }
    [global::ProtoBuf.ProtoMember(64, Name=@"instancePrepare")]
    public com.zenmera.highlordserver.proto.rpc.PBInstancePrepareMessage instancePrepare { get; set; }
    [global::ProtoBuf.ProtoMember(65, Name=@"instanceReset")]
    public com.zenmera.highlordserver.proto.rpc.PBInstanceResetMessage instanceReset { get; set; }
    [global::ProtoBuf.ProtoMember(66, Name=@"instanceSweep")]
    public com.zenmera.highlordserver.proto.rpc.PBInstanceSweepMessage instanceSweep { get; set; }
    [global::ProtoBuf.ProtoMember(67, Name=@"inviteFriend")]
    public com.zenmera.highlordserver.proto.rpc.PBInviteFriendMessage inviteFriend { get; set; }
    [global::ProtoBuf.ProtoMember(68, Name=@"itemBuy")]
    public com.zenmera.highlordserver.proto.rpc.PBItemBuyMessage itemBuy { get; set; }
    [global::ProtoBuf.ProtoMember(69, Name=@"itemSell")]
    public com.zenmera.highlordserver.proto.rpc.PBItemSellMessage itemSell { get; set; }
    [global::ProtoBuf.ProtoMember(70, Name=@"itemUse")]
    public com.zenmera.highlordserver.proto.rpc.PBItemUseMessage itemUse { get; set; }
    [global::ProtoBuf.ProtoMember(71, Name=@"layoutArmy")]
    public com.zenmera.highlordserver.proto.rpc.PBLayoutArmyMessage layoutArmy { get; set; }
    /// <summary>
    /// Tag 72 pairs with _login (3). Action values 1 to 3 cover _getServerList, _register and
    /// _login, whose payloads sit at tags 58, 82 and 72.
    /// </summary>
    [global::ProtoBuf.ProtoMember(72, Name=@"login")]
    public com.zenmera.highlordserver.proto.rpc.PBLoginMessage login { get; set; }
    [global::ProtoBuf.ProtoMember(73, Name=@"mailOperation")]
    public com.zenmera.highlordserver.proto.rpc.PBMailOperationMessage mailOperation { get; set; }
    /// <summary>
    /// moveBuilding (74) and speedUpBuilding (89) put the verb first, while their Action names,
    /// BUILDING_MOVE (410) and BUILDING_SPEEDUP (409), put it last. A search using one spelling
    /// will miss the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(74, Name=@"moveBuilding")]
    public com.zenmera.highlordserver.proto.rpc.PBMoveBuildingMessage moveBuilding { get; set; }
    [global::ProtoBuf.ProtoMember(75, Name=@"mysteryAutoRefresh")]
    public com.zenmera.highlordserver.proto.rpc.PBMysteryAutoRefreshMessage mysteryAutoRefresh { get; set; }
    [global::ProtoBuf.ProtoMember(76, Name=@"mysteryExchange")]
    public com.zenmera.highlordserver.proto.rpc.PBMysteryExchangeMessage mysteryExchange { get; set; }
    [global::ProtoBuf.ProtoMember(77, Name=@"mysteryRefresh")]
    public com.zenmera.highlordserver.proto.rpc.PBMysteryRefreshMessage mysteryRefresh { get; set; }
    [global::ProtoBuf.ProtoMember(78, Name=@"promoteHero")]
    public com.zenmera.highlordserver.proto.rpc.PBPromoteHeroMessage promoteHero { get; set; }
    [global::ProtoBuf.ProtoMember(79, Name=@"raidInstanceFight")]
    public com.zenmera.highlordserver.proto.rpc.PBRaidInstanceFightMessage raidInstanceFight { get; set; }
    [global::ProtoBuf.ProtoMember(80, Name=@"raidInstancePrepare")]
    public com.zenmera.highlordserver.proto.rpc.PBRaidInstancePrepareMessage raidInstancePrepare { get; set; }
    [global::ProtoBuf.ProtoMember(81, Name=@"recruitHero")]
    public com.zenmera.highlordserver.proto.rpc.PBRecruitHeroMessage recruitHero { get; set; }
    [global::ProtoBuf.ProtoMember(82, Name=@"register")]
    public com.zenmera.highlordserver.proto.rpc.PBRegisterMessage register { get; set; }
    [global::ProtoBuf.ProtoMember(83, Name=@"rejectInvite")]
    public com.zenmera.highlordserver.proto.rpc.PBRejectInviteMessage rejectInvite { get; set; }
    [global::ProtoBuf.ProtoMember(84, Name=@"resortBag")]
    public com.zenmera.highlordserver.proto.rpc.PBResortBagMessage resortBag { get; set; }
    [global::ProtoBuf.ProtoMember(85, Name=@"sacrificeHero")]
    public com.zenmera.highlordserver.proto.rpc.PBSacrificeHeroMessage sacrificeHero { get; set; }
    [global::ProtoBuf.ProtoMember(86, Name=@"selectHero")]
    public com.zenmera.highlordserver.proto.rpc.PBSelectHeroMessage selectHero { get; set; }
    [global::ProtoBuf.ProtoMember(87, Name=@"sendMail")]
    public com.zenmera.highlordserver.proto.rpc.PBSendMailMessage sendMail { get; set; }
    [global::ProtoBuf.ProtoMember(88, Name=@"setName")]
    public com.zenmera.highlordserver.proto.rpc.PBSetNameMessage setName { get; set; }
    [global::ProtoBuf.ProtoMember(89, Name=@"speedUpBuilding")]
    public com.zenmera.highlordserver.proto.rpc.PBSpeedUpBuildingMessage speedUpBuilding { get; set; }
    [global::ProtoBuf.ProtoMember(90, Name=@"starChestOpen")]
    public com.zenmera.highlordserver.proto.rpc.PBStarChestOpenMessage starChestOpen { get; set; }
    /// <summary>
    /// Tag 91 pairs with _sync (351), which lies outside the contiguous block of values 1 to 62.
    /// </summary>
    [global::ProtoBuf.ProtoMember(91, Name=@"sync")]
    public com.zenmera.highlordserver.proto.rpc.PBSyncMessage sync { get; set; }
    [global::ProtoBuf.ProtoMember(92, Name=@"synthesisArtifact")]
    public com.zenmera.highlordserver.proto.rpc.PBSynthesisArtifactMessage synthesisArtifact { get; set; }
    /// <summary>
    /// synthesisEquip (93) pairs with EQUIP_SYNTHESIS (433), and synthesisArtifact (92) pairs with
    /// _synthesisArtifact (9). One Action name reverses the word order and the other keeps it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(93, Name=@"synthesisEquip")]
    public com.zenmera.highlordserver.proto.rpc.PBSynthesisEquipMessage synthesisEquip { get; set; }
    [global::ProtoBuf.ProtoMember(94, Name=@"unEquipHero")]
    public com.zenmera.highlordserver.proto.rpc.PBUnEquipHeroMessage unEquipHero { get; set; }
    [global::ProtoBuf.ProtoMember(95, Name=@"visitArmyLayout")]
    public com.zenmera.highlordserver.proto.rpc.PBVisitArmyLayoutMessage visitArmyLayout { get; set; }
    /// <summary>
    /// visitUser ends the list at tag 96. A new payload slot needs a tag that no property here
    /// uses, such as 97, because reusing a tag would make old and new peers decode each other's
    /// bytes as the wrong message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(96, Name=@"visitUser")]
    public com.zenmera.highlordserver.proto.rpc.PBVisitUserMessage visitUser { get; set; }
    /// <summary>
    /// Action codes are written on the wire by their Value, not by position. Members can be
    /// reordered freely, but a Value must stay fixed once peers depend on it. Values run from 1 to
    /// 62, then 351 and 361, then 401 to 439, and no member has value 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Action")]
    public enum Action
    {
      /// <summary>
      /// Lowest code. default(Action) is 0, one below this, so a code of 0 matches no member.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"_getServerList", Value=1)]
      _getServerList = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"_register", Value=2)]
      _register = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"_login", Value=3)]
      _login = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"_changePassword", Value=4)]
      _changePassword = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"_setName", Value=5)]
      _setName = 5,
      [global::ProtoBuf.ProtoEnum(Name=@"_selectHero", Value=6)]
      _selectHero = 6,
      [global::ProtoBuf.ProtoEnum(Name=@"_sendMail", Value=7)]
      _sendMail = 7,
      [global::ProtoBuf.ProtoEnum(Name=@"_mailOperation", Value=8)]
      _mailOperation = 8,
      [global::ProtoBuf.ProtoEnum(Name=@"_synthesisArtifact", Value=9)]
      _synthesisArtifact = 9,
      [global::ProtoBuf.ProtoEnum(Name=@"_arenaPVPFight", Value=10)]
      _arenaPVPFight = 10,
      [global::ProtoBuf.ProtoEnum(Name=@"_arenaGrabFight", Value=11)]
      _arenaGrabFight = 11,
      [global::ProtoBuf.ProtoEnum(Name=@"_arenaGrabFindOpps", Value=12)]
      _arenaGrabFindOpps = 12,
      [global::ProtoBuf.ProtoEnum(Name=@"_findPVPOpponent", Value=13)]
      _findPVPOpponent = 13,
      [global::ProtoBuf.ProtoEnum(Name=@"_getPVPTopRank", Value=14)]
      _getPVPTopRank = 14,
      /// <summary>
      /// From here the names switch from a leading underscore with camelCase to upper case with
      /// underscores, but the values keep counting on from 14 without a gap.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"HEART_BEAT_REQ", Value=15)]
      HEART_BEAT_REQ = 15,
      [global::ProtoBuf.ProtoEnum(Name=@"CHANGE_NAME_REQ", Value=16)]
      CHANGE_NAME_REQ = 16,
      [global::ProtoBuf.ProtoEnum(Name=@"CHANGE_PORTRAIT_REQ", Value=17)]
      CHANGE_PORTRAIT_REQ = 17,
      [global::ProtoBuf.ProtoEnum(Name=@"CHANGE_NAME_AND_PORTRAIT_REQ", Value=18)]
      CHANGE_NAME_AND_PORTRAIT_REQ = 18,
      [global::ProtoBuf.ProtoEnum(Name=@"TAVERN_CHOOSE_ADVENTURER_CLASS", Value=19)]
      TAVERN_CHOOSE_ADVENTURER_CLASS = 19,
      /// <summary>
      /// AGREE_INVITE (20) starts an alphabetical run that ends at VISITUSER (62). Its payload is
      /// agreeInvite at tag 2.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"AGREE_INVITE", Value=20)]
      AGREE_INVITE = 20,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_ALLOW_REQUEST", Value=21)]
      ALLIANCE_ALLOW_REQUEST = 21,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_CANCEL_REQUEST_JOIN", Value=22)]
      ALLIANCE_CANCEL_REQUEST_JOIN = 22,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_CHANGE_ALLIANCE_CHIEF", Value=23)]
      ALLIANCE_CHANGE_ALLIANCE_CHIEF = 23,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_CONTRIBUTE_RESOURCE", Value=24)]
      ALLIANCE_CONTRIBUTE_RESOURCE = 24,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_CREATE", Value=25)]
      ALLIANCE_CREATE = 25,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_DENY_REQUEST", Value=26)]
      ALLIANCE_DENY_REQUEST = 26,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_DISMISS_MEMBER", Value=27)]
      ALLIANCE_DISMISS_MEMBER = 27,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_GET", Value=28)]
      ALLIANCE_GET = 28,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_GET_APPLICANTS", Value=29)]
      ALLIANCE_GET_APPLICANTS = 29,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_GET_MAILS", Value=30)]
      ALLIANCE_GET_MAILS = 30,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_GET_RANK", Value=31)]
      ALLIANCE_GET_RANK = 31,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_LEVEL_UP", Value=32)]
      ALLIANCE_LEVEL_UP = 32,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_MEMBER_ACHIEVE_TECH", Value=33)]
      ALLIANCE_MEMBER_ACHIEVE_TECH = 33,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_PROMOTION", Value=34)]
      ALLIANCE_PROMOTION = 34,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_REFRESH", Value=35)]
      ALLIANCE_REFRESH = 35,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_REQUEST_JOIN", Value=36)]
      ALLIANCE_REQUEST_JOIN = 36,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_SEARCH_NAME", Value=37)]
      ALLIANCE_SEARCH_NAME = 37,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_UPDATE_SIGNATURE", Value=38)]
      ALLIANCE_UPDATE_SIGNATURE = 38,
      [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE_UPGRADE_TECH", Value=39)]
      ALLIANCE_UPGRADE_TECH = 39,
      [global::ProtoBuf.ProtoEnum(Name=@"ARENASHOP_EXCHANGE", Value=40)]
      ARENASHOP_EXCHANGE = 40,
      [global::ProtoBuf.ProtoEnum(Name=@"ARENA_PVP_FIGHT", Value=41)]
      ARENA_PVP_FIGHT = 41,
      [global::ProtoBuf.ProtoEnum(Name=@"ARTIFACT_ENHANCE", Value=42)]
      ARTIFACT_ENHANCE = 42,
      [global::ProtoBuf.ProtoEnum(Name=@"CHANGEICON", Value=43)]
      CHANGEICON = 43,
      [global::ProtoBuf.ProtoEnum(Name=@"CHANGESIGN", Value=44)]
      CHANGESIGN = 44,
      [global::ProtoBuf.ProtoEnum(Name=@"DELETE_FRIEND", Value=45)]
      DELETE_FRIEND = 45,
      [global::ProtoBuf.ProtoEnum(Name=@"ENLARGEFRIEND", Value=46)]
      ENLARGEFRIEND = 46,
      [global::ProtoBuf.ProtoEnum(Name=@"FINDUSER", Value=47)]
      FINDUSER = 47,
      [global::ProtoBuf.ProtoEnum(Name=@"FRIENDADD_BLACK", Value=48)]
      FRIENDADD_BLACK = 48,
      [global::ProtoBuf.ProtoEnum(Name=@"FRIENDREM_BLACK", Value=49)]
      FRIENDREM_BLACK = 49,
      [global::ProtoBuf.ProtoEnum(Name=@"GET_RANDOM_USER", Value=50)]
      GET_RANDOM_USER = 50,
      [global::ProtoBuf.ProtoEnum(Name=@"HELP_BUILDINGSPEED", Value=51)]
      HELP_BUILDINGSPEED = 51,
      [global::ProtoBuf.ProtoEnum(Name=@"INSTANCE_FIGHT", Value=52)]
      INSTANCE_FIGHT = 52,
      [global::ProtoBuf.ProtoEnum(Name=@"INSTANCE_PREPARE", Value=53)]
      INSTANCE_PREPARE = 53,
      [global::ProtoBuf.ProtoEnum(Name=@"INVITE_FRIEND", Value=54)]
      INVITE_FRIEND = 54,
      [global::ProtoBuf.ProtoEnum(Name=@"LAYOUT_ARMY", Value=55)]
      LAYOUT_ARMY = 55,
      [global::ProtoBuf.ProtoEnum(Name=@"MYSTERY_AUTOREFRESH", Value=56)]
      MYSTERY_AUTOREFRESH = 56,
      [global::ProtoBuf.ProtoEnum(Name=@"MYSTERY_EXCHANGE", Value=57)]
      MYSTERY_EXCHANGE = 57,
      [global::ProtoBuf.ProtoEnum(Name=@"MYSTERY_REFRESH", Value=58)]
      MYSTERY_REFRESH = 58,
      [global::ProtoBuf.ProtoEnum(Name=@"RAID_INSTANCE_FIGHT", Value=59)]
      RAID_INSTANCE_FIGHT = 59,
      [global::ProtoBuf.ProtoEnum(Name=@"RAID_INSTANCE_PREPARE", Value=60)]
      RAID_INSTANCE_PREPARE = 60,
      [global::ProtoBuf.ProtoEnum(Name=@"REJECT_INVIT", Value=61)]
      REJECT_INVIT = 61,
      /// <summary>
      /// VISITUSER (62) closes the contiguous block. The next value, _sync, jumps to 351, so the
      /// numbers 63 to 350 name no member.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"VISITUSER", Value=62)]
      VISITUSER = 62,
      [global::ProtoBuf.ProtoEnum(Name=@"_sync", Value=351)]
      _sync = 351,
      /// <summary>
      /// _syncStamina (361) sits alone between _sync (351) and the 401 block, so 352 to 360 and 362
      /// to 400 name no member.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"_syncStamina", Value=361)]
      _syncStamina = 361,
      /// <summary>
      /// _newerGuide (401) opens a contiguous run up to STAR_CHEST_OPEN (439). Every value from 401
      /// to 439 is taken, so a new member in this range would need 440 or higher.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"_newerGuide", Value=401)]
      _newerGuide = 401,
      /// <summary>
      /// CREATE_BUILDING (402) pairs by name with createBuilding at tag 37, while the next code,
      /// BUILDING_UPGRADE (403), pairs with buildingUpgrade at tag 32.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"CREATE_BUILDING", Value=402)]
      CREATE_BUILDING = 402,
      [global::ProtoBuf.ProtoEnum(Name=@"BUILDING_UPGRADE", Value=403)]
      BUILDING_UPGRADE = 403,
      [global::ProtoBuf.ProtoEnum(Name=@"BUILDING_PRODUCE", Value=404)]
      BUILDING_PRODUCE = 404,
      [global::ProtoBuf.ProtoEnum(Name=@"BUILDING_SELL", Value=405)]
      BUILDING_SELL = 405,
      [global::ProtoBuf.ProtoEnum(Name=@"BUILDING_HARVEST", Value=406)]
      BUILDING_HARVEST = 406,
      [global::ProtoBuf.ProtoEnum(Name=@"BUILDING_HARVEST_CONSTRUCT", Value=407)]
      BUILDING_HARVEST_CONSTRUCT = 407,
      [global::ProtoBuf.ProtoEnum(Name=@"BUILDING_HARVEST_UPGRADE", Value=408)]
      BUILDING_HARVEST_UPGRADE = 408,
      [global::ProtoBuf.ProtoEnum(Name=@"BUILDING_SPEEDUP", Value=409)]
      BUILDING_SPEEDUP = 409,
      [global::ProtoBuf.ProtoEnum(Name=@"BUILDING_MOVE", Value=410)]
      BUILDING_MOVE = 410,
      [global::ProtoBuf.ProtoEnum(Name=@"ENLARGE_CITY", Value=411)]
      ENLARGE_CITY = 411,
      [global::ProtoBuf.ProtoEnum(Name=@"ENLARGE_CITY_PREPARE", Value=412)]
      ENLARGE_CITY_PREPARE = 412,
      [global::ProtoBuf.ProtoEnum(Name=@"ENLARGE_CITY_FIGHT", Value=413)]
      ENLARGE_CITY_FIGHT = 413,
      [global::ProtoBuf.ProtoEnum(Name=@"GET_TASK_REWARD", Value=414)]
      GET_TASK_REWARD = 414,
      [global::ProtoBuf.ProtoEnum(Name=@"GET_DAILY_TASK_REWARD", Value=415)]
      GET_DAILY_TASK_REWARD = 415,
      /// <summary>
      /// The hero codes 416 to 422 pair, in order, with payload tags 81 (recruitHero), 78
      /// (promoteHero), 62 (heroReset), 85 (sacrificeHero), 47 (evolveHero), 61 (heroCanFight) and
      /// 36 (convertSoulToHero).
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"RECRUIT_HERO", Value=416)]
      RECRUIT_HERO = 416,
      [global::ProtoBuf.ProtoEnum(Name=@"PROMOTE_HERO", Value=417)]
      PROMOTE_HERO = 417,
      [global::ProtoBuf.ProtoEnum(Name=@"HERO_RESET", Value=418)]
      HERO_RESET = 418,
      [global::ProtoBuf.ProtoEnum(Name=@"SACRIFICE_HERO", Value=419)]
      SACRIFICE_HERO = 419,
      [global::ProtoBuf.ProtoEnum(Name=@"EVOLVE_HERO", Value=420)]
      EVOLVE_HERO = 420,
      [global::ProtoBuf.ProtoEnum(Name=@"HERO_CAN_FIGHT", Value=421)]
      HERO_CAN_FIGHT = 421,
      [global::ProtoBuf.ProtoEnum(Name=@"CONVERT_SOUL_TO_HERO", Value=422)]
      CONVERT_SOUL_TO_HERO = 422,
      [global::ProtoBuf.ProtoEnum(Name=@"EQUIP_HERO", Value=423)]
      EQUIP_HERO = 423,
      [global::ProtoBuf.ProtoEnum(Name=@"UNEQUIP_HERO", Value=424)]
      UNEQUIP_HERO = 424,
      [global::ProtoBuf.ProtoEnum(Name=@"ENHANCE_HERO_SKILL", Value=425)]
      ENHANCE_HERO_SKILL = 425,
      [global::ProtoBuf.ProtoEnum(Name=@"VISIT_ARMY_LAYOUT", Value=426)]
      VISIT_ARMY_LAYOUT = 426,
      /// <summary>
      /// ITEM_USE (427), ITEM_BUY (428) and ITEM_SELL (429) pair with itemUse (70), itemBuy (68)
      /// and itemSell (69). RESORT_BAG (430) pairs with resortBag (84).
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"ITEM_USE", Value=427)]
      ITEM_USE = 427,
      [global::ProtoBuf.ProtoEnum(Name=@"ITEM_BUY", Value=428)]
      ITEM_BUY = 428,
      [global::ProtoBuf.ProtoEnum(Name=@"ITEM_SELL", Value=429)]
      ITEM_SELL = 429,
      [global::ProtoBuf.ProtoEnum(Name=@"RESORT_BAG", Value=430)]
      RESORT_BAG = 430,
      [global::ProtoBuf.ProtoEnum(Name=@"EQUIP_ENHANCE", Value=431)]
      EQUIP_ENHANCE = 431,
      [global::ProtoBuf.ProtoEnum(Name=@"EQUIP_DECOMPOSE", Value=432)]
      EQUIP_DECOMPOSE = 432,
      [global::ProtoBuf.ProtoEnum(Name=@"EQUIP_SYNTHESIS", Value=433)]
      EQUIP_SYNTHESIS = 433,
      [global::ProtoBuf.ProtoEnum(Name=@"GEM_INLAY", Value=434)]
      GEM_INLAY = 434,
      [global::ProtoBuf.ProtoEnum(Name=@"GEM_UNINLAY", Value=435)]
      GEM_UNINLAY = 435,
      [global::ProtoBuf.ProtoEnum(Name=@"GEM_SYNTHESIS", Value=436)]
      GEM_SYNTHESIS = 436,
      /// <summary>
      /// INSTANCE_SWEEP (437) and INSTANCE_RESET (438) sit far from INSTANCE_FIGHT (52) and
      /// INSTANCE_PREPARE (53), even though all four payloads are neighbours at tags 63 to 66.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"INSTANCE_SWEEP", Value=437)]
      INSTANCE_SWEEP = 437,
      [global::ProtoBuf.ProtoEnum(Name=@"INSTANCE_RESET", Value=438)]
      INSTANCE_RESET = 438,
      /// <summary>
      /// Highest code, at 439. It pairs by name with starChestOpen at tag 90.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"STAR_CHEST_OPEN", Value=439)]
      STAR_CHEST_OPEN = 439,
    }
    /// <summary>
    /// Stores tags this envelope doesn't declare and is created on demand by
    /// Extensible.GetExtensionObject. Bytes from a peer that adds payload tag 97 are therefore kept
    /// through a read and re-write rather than lost, though no property exposes them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
