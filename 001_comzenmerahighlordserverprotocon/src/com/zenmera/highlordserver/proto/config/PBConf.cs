/*
 * Protobuf root message that bundles the whole game configuration: one list per kind of config
 * record, a few single nested messages (attribute mapping, user init, power rank, global) and an
 * int version. Deserializing one PBConf fills every list at once, and the other config types in
 * this namespace are reached through it. The lists are get-only and pre-created, so they are never
 * null and start empty, while the single nested messages stay null until the data supplies them.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBConf")]
  public class PBConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tags 1 to 40 run in alphabetical order of field name, ignoring case, with globalConf at 41
    /// and mysteryShopConfs at 42 after them; a new field needs tag 43 or above, and reordering or
    /// reusing a tag breaks existing data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"allianceTechConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBAllianceTechConf> allianceTechConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBAllianceTechConf>();
    /// <summary>
    /// Each element is a flat shop entry with its own gid, and nothing here rejects two entries
    /// that share a gid.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"arenaShopConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBArenaShopConf> arenaShopConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBArenaShopConf>();
    /// <summary>
    /// artifacts and artiFragments are separate top-level lists; each fragment carries a
    /// synthesisArtifactGid int and each artifact a synthesisFragments int list, and nothing here
    /// checks them against each other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"artifacts")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBArtifactConf> artifacts { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBArtifactConf>();
    [global::ProtoBuf.ProtoMember(4, Name=@"artiFragments")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBArtifactFragmentConf> artiFragments { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBArtifactFragmentConf>();
    /// <summary>
    /// attributeConfs is a list of attribute definitions, each with its own gid, separate from the
    /// single attrMapping message at tag 6.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"attributeConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBAttributeConf> attributeConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBAttributeConf>();
    /// <summary>
    /// attrMapping is a single message, not a list, and stays null when absent, so callers must
    /// null-check it just like initConf, powerRankConf and globalConf.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"attrMapping")]
    public com.zenmera.highlordserver.proto.config.PBAttrMappingConf attrMapping { get; set; }
    /// <summary>
    /// Each building element nests its own per-level lists in turn, so this one field carries most
    /// of the building data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"buildingConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBBuildingConf> buildingConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBBuildingConf>();
    [global::ProtoBuf.ProtoMember(8, Name=@"conditionsConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBConditionsConf> conditionsConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBConditionsConf>();
    /// <summary>
    /// dailyTasks and tasks at tag 35 are separate lists with different element types.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"dailyTasks")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBDailyTaskConf> dailyTasks { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBDailyTaskConf>();
    /// <summary>
    /// enlargeInstanceItems and instanceItems at tag 24 are two lists with different element types.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"enlargeInstanceItems")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBEnlargeInstanceConf> enlargeInstanceItems { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBEnlargeInstanceConf>();
    [global::ProtoBuf.ProtoMember(11, Name=@"equipConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBEquipConf> equipConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBEquipConf>();
    /// <summary>
    /// Equipment data is split over three lists, equipConf, equipEnhanceConfs and
    /// equipFragmentConfs, each with its own element type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, Name=@"equipEnhanceConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBEquipEnhanceConf> equipEnhanceConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBEquipEnhanceConf>();
    [global::ProtoBuf.ProtoMember(13, Name=@"equipFragmentConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBEquipFragmentConf> equipFragmentConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBEquipFragmentConf>();
    [global::ProtoBuf.ProtoMember(14, Name=@"flagConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBFlagEffectConf> flagConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBFlagEffectConf>();
    [global::ProtoBuf.ProtoMember(15, Name=@"gemConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBGemConf> gemConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBGemConf>();
    /// <summary>
    /// guideConfs and guideDetails are separate lists of different element types at adjacent tags
    /// 16 and 17.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, Name=@"guideConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBGuideConf> guideConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBGuideConf>();
    [global::ProtoBuf.ProtoMember(17, Name=@"guideDetails")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBGuideDetailConf> guideDetails { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBGuideDetailConf>();
    [global::ProtoBuf.ProtoMember(18, Name=@"heroArtifactConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBHeroArtifactConf> heroArtifactConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBHeroArtifactConf>();
    [global::ProtoBuf.ProtoMember(19, Name=@"heroLevelConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBHeroLevelConf> heroLevelConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBHeroLevelConf>();
    /// <summary>
    /// heroSkillConf and monsterSkillConf at tag 27 share the PBHeroSkillConf element type but sit
    /// in separate lists, so the same element type is read from two places and a lookup must pick
    /// the right list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, Name=@"heroSkillConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBHeroSkillConf> heroSkillConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBHeroSkillConf>();
    [global::ProtoBuf.ProtoMember(21, Name=@"heroTeamConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBHeroTeamConf> heroTeamConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBHeroTeamConf>();
    [global::ProtoBuf.ProtoMember(22, Name=@"iconConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBIconConf> iconConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBIconConf>();
    /// <summary>
    /// A single user init message that stays null when the data omits it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(23, Name=@"initConf")]
    public com.zenmera.highlordserver.proto.config.PBUserInitConf initConf { get; set; }
    [global::ProtoBuf.ProtoMember(24, Name=@"instanceItems")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBInstanceConf> instanceItems { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBInstanceConf>();
    [global::ProtoBuf.ProtoMember(25, Name=@"items")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBItemConf> items { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBItemConf>();
    /// <summary>
    /// levelConf holds user level records, distinct from the level lists nested inside artifacts,
    /// buildings and alliance techs.
    /// </summary>
    [global::ProtoBuf.ProtoMember(26, Name=@"levelConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBUserLevelConf> levelConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBUserLevelConf>();
    /// <summary>
    /// Same element type as heroSkillConf, but a different tag and a different list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(27, Name=@"monsterSkillConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBHeroSkillConf> monsterSkillConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBHeroSkillConf>();
    /// <summary>
    /// powerRankConf is a single message and may be null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(28, Name=@"powerRankConf")]
    public com.zenmera.highlordserver.proto.config.PBPowerRankConf powerRankConf { get; set; }
    [global::ProtoBuf.ProtoMember(29, Name=@"raidConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBRaidConf> raidConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBRaidConf>();
    [global::ProtoBuf.ProtoMember(30, Name=@"scenarioConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBScenarioConf> scenarioConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBScenarioConf>();
    [global::ProtoBuf.ProtoMember(31, Name=@"skillConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBSkillConf> skillConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBSkillConf>();
    [global::ProtoBuf.ProtoMember(32, Name=@"soulFragmentConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBSoulFragmentConf> soulFragmentConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBSoulFragmentConf>();
    [global::ProtoBuf.ProtoMember(33, Name=@"starChestConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBStarChestConf> starChestConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBStarChestConf>();
    /// <summary>
    /// storeItems, arenaShopConfs and mysteryShopConfs are three distinct shop lists with their own
    /// element types, and an entry in one never shows up through another.
    /// </summary>
    [global::ProtoBuf.ProtoMember(34, Name=@"storeItems")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBStoreConf> storeItems { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBStoreConf>();
    [global::ProtoBuf.ProtoMember(35, Name=@"tasks")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTaskConf> tasks { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTaskConf>();
    /// <summary>
    /// tavernConf and tavernRewardConf are separate lists at tags 36 and 37.
    /// </summary>
    [global::ProtoBuf.ProtoMember(36, Name=@"tavernConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTavernConf> tavernConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTavernConf>();
    [global::ProtoBuf.ProtoMember(37, Name=@"tavernRewardConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTavernRewardConf> tavernRewardConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTavernRewardConf>();
    /// <summary>
    /// techConf and allianceTechConfs use different element types and different tags, so they are
    /// not interchangeable.
    /// </summary>
    [global::ProtoBuf.ProtoMember(38, Name=@"techConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTechConf> techConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTechConf>();
    /// <summary>
    /// version is a plain int carried with the rest of the data, and it reads as zero when the
    /// field is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(39, Name=@"version")]
    public int version { get; set; }
    [global::ProtoBuf.ProtoMember(40, Name=@"warriorConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBWarriorConf> warriorConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBWarriorConf>();
    /// <summary>
    /// globalConf sits at tag 41, outside the alphabetical run, and like the other single messages
    /// it is null until supplied.
    /// </summary>
    [global::ProtoBuf.ProtoMember(41, Name=@"globalConf")]
    public com.zenmera.highlordserver.proto.config.PBGlobalConf globalConf { get; set; }
    /// <summary>
    /// mysteryShopConfs takes tag 42, the highest in use, so the next new field starts at 43.
    /// </summary>
    [global::ProtoBuf.ProtoMember(42, Name=@"mysteryShopConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBMysteryShopConf> mysteryShopConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBMysteryShopConf>();
    /// <summary>
    /// Fields this class does not declare, such as data under tags it does not know, are kept here
    /// and written back when the message is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
