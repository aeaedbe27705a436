/*
 * Gathers a user view into one protobuf message of 54 tagged fields: optional scalars, nested view
 * messages and repeated lists. Most int and bool fields track presence through a nullable backing
 * field. Each such field has a getter that falls back to 0 or false, a Specified flag, and
 * ShouldSerialize and Reset methods that protobuf-net finds by name to decide what to write.
 * Nested messages are nullable references, and every list is get-only and created with the object.
 * Tags run 1 to 54 in alphabetical order of the field names.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUser")]
  public class PBViewUser : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null means addFriend was never set or decoded. The public getter hides that by returning 0,
    /// so code that must tell unset from zero reads addFriendSpecified instead.
    /// </summary>
    private int? _addFriend;
    /// <summary>
    /// TwosComplement writes the int as a plain varint: one byte for 0 to 127, but ten bytes for
    /// any negative value. Assigning any value, even 0, marks the field present, so addFriend = 0
    /// makes addFriendSpecified true and the 0 gets written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"addFriend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int addFriend { get { return _addFriend ?? default(int); } set { _addFriend = value; } }
    /// <summary>
    /// The setter acts only when presence would change. Unset and given true, _addFriend becomes 0
    /// through the getter. Set and given false, it becomes null. Otherwise nothing happens, so true
    /// on a field holding 7 keeps 7.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool addFriendSpecified { get { return _addFriend != null; } set { if (value == (_addFriend == null)) _addFriend = value ? this.addFriend : (int?)null; } }
    /// <summary>
    /// protobuf-net finds this method by its name pattern and skips tag 1 when it returns false, so
    /// the method name must track the property name.
    /// </summary>
    private bool ShouldSerializeaddFriend() { return addFriendSpecified; }
    /// <summary>
    /// Clears addFriend back to null through the Specified setter, so it is no longer written.
    /// </summary>
    private void ResetaddFriend() { addFriendSpecified = false; }
    /// <summary>
    /// A nested message reference that is null unless tag 2 was present. The same holds for altar,
    /// arena, army and the other single message members.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"allianceSimple")]
    public com.zenmera.highlordserver.proto.view.PBViewAllianceSimple allianceSimple { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"altar")]
    public com.zenmera.highlordserver.proto.view.PBViewUserAltar altar { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"arena")]
    public com.zenmera.highlordserver.proto.view.PBViewArenaPVP arena { get; set; }
    /// <summary>
    /// A repeated field of opponents that is never null. Decoding appends in wire order, so reading
    /// into an instance that already holds items adds to them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"arenaOpps")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewPVPOpponent> arenaOpps { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewPVPOpponent>();
    /// <summary>
    /// army nests PBViewArmy, whose nested PBViewArmySoldierLevel type is the element type
    /// PBViewUpdate.soldierLevel lists.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"army")]
    public com.zenmera.highlordserver.proto.view.PBViewArmy army { get; set; }
    /// <summary>
    /// The element type matches PBViewUpdate.artfacts, which uses a different name and tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"artifacts")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHeroArtifact> artifacts { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHeroArtifact>();
    /// <summary>
    /// Optional like addFriend: an unset bagCapacity reads 0, which cannot be told from a sent zero
    /// without bagCapacitySpecified.
    /// </summary>
    private int? _bagCapacity;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"bagCapacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagCapacity { get { return _bagCapacity ?? default(int); } set { _bagCapacity = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool bagCapacitySpecified { get { return _bagCapacity != null; } set { if (value == (_bagCapacity == null)) _bagCapacity = value ? this.bagCapacity : (int?)null; } }
    private bool ShouldSerializebagCapacity() { return bagCapacitySpecified; }
    private void ResetbagCapacity() { bagCapacitySpecified = false; }
    /// <summary>
    /// blackList, friends and inviteUsers all hold PBViewUserSimple, so only the tag (9, 17 or 34)
    /// tells the three lists apart on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"blackList")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserSimple> blackList { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserSimple>();
    [global::ProtoBuf.ProtoMember(10, Name=@"buildings")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewBuilding> buildings { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewBuilding>();
    /// <summary>
    /// buyRecord is singular here, while PBViewUpdate names its list of the same
    /// PBViewUserBuyRecord type buyRecords.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, Name=@"buyRecord")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserBuyRecord> buyRecord { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserBuyRecord>();
    /// <summary>
    /// Follows the same optional pattern, so cityLevel is written only after it is assigned or
    /// after it arrived from the wire.
    /// </summary>
    private int? _cityLevel;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"cityLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cityLevel { get { return _cityLevel ?? default(int); } set { _cityLevel = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool cityLevelSpecified { get { return _cityLevel != null; } set { if (value == (_cityLevel == null)) _cityLevel = value ? this.cityLevel : (int?)null; } }
    private bool ShouldSerializecityLevel() { return cityLevelSpecified; }
    private void ResetcityLevel() { cityLevelSpecified = false; }
    /// <summary>
    /// dailytasks (tag 13) and tasks (tag 47) hold different element types, PBViewUserDailyTask and
    /// PBViewUserTask.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, Name=@"dailytasks")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserDailyTask> dailytasks { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserDailyTask>();
    /// <summary>
    /// enlargeProgress follows the optional int pattern, and nothing in this class bounds its
    /// range.
    /// </summary>
    private int? _enlargeProgress;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"enlargeProgress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enlargeProgress { get { return _enlargeProgress ?? default(int); } set { _enlargeProgress = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool enlargeProgressSpecified { get { return _enlargeProgress != null; } set { if (value == (_enlargeProgress == null)) _enlargeProgress = value ? this.enlargeProgress : (int?)null; } }
    private bool ShouldSerializeenlargeProgress() { return enlargeProgressSpecified; }
    private void ResetenlargeProgress() { enlargeProgressSpecified = false; }
    /// <summary>
    /// equipFragments and equips carry different element types, PBViewEquipFragment and
    /// PBViewEquip.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, Name=@"equipFragments")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquipFragment> equipFragments { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquipFragment>();
    [global::ProtoBuf.ProtoMember(16, Name=@"equips")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquip> equips { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquip>();
    [global::ProtoBuf.ProtoMember(17, Name=@"friends")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserSimple> friends { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserSimple>();
    /// <summary>
    /// Named gem here, while PBViewUpdate calls its list of the same type gems.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, Name=@"gem")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewGem> gem { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewGem>();
    /// <summary>
    /// A negative gold still round-trips, at ten bytes on the wire, since TwosComplement keeps the
    /// sign without zigzag encoding.
    /// </summary>
    private int? _gold;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gold { get { return _gold ?? default(int); } set { _gold = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool goldSpecified { get { return _gold != null; } set { if (value == (_gold == null)) _gold = value ? this.gold : (int?)null; } }
    private bool ShouldSerializegold() { return goldSpecified; }
    private void Resetgold() { goldSpecified = false; }
    /// <summary>
    /// The bool fields use the same pattern with bool?. Unset reads false, and hasArtifactSpecified
    /// separates a false that was sent from a false by default.
    /// </summary>
    private bool? _hasArtifact;
    /// <summary>
    /// DataFormat.Default lets protobuf-net use its normal bool encoding, a one-byte varint of 0 or
    /// 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"hasArtifact", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasArtifact { get { return _hasArtifact ?? default(bool); } set { _hasArtifact = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasArtifactSpecified { get { return _hasArtifact != null; } set { if (value == (_hasArtifact == null)) _hasArtifact = value ? this.hasArtifact : (bool?)null; } }
    private bool ShouldSerializehasArtifact() { return hasArtifactSpecified; }
    private void ResethasArtifact() { hasArtifactSpecified = false; }
    /// <summary>
    /// Each has flag is an independent bool, and nothing in this class ties hasArtifactFragment to
    /// whether heroArtFragments holds entries.
    /// </summary>
    private bool? _hasArtifactFragment;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"hasArtifactFragment", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasArtifactFragment { get { return _hasArtifactFragment ?? default(bool); } set { _hasArtifactFragment = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasArtifactFragmentSpecified { get { return _hasArtifactFragment != null; } set { if (value == (_hasArtifactFragment == null)) _hasArtifactFragment = value ? this.hasArtifactFragment : (bool?)null; } }
    private bool ShouldSerializehasArtifactFragment() { return hasArtifactFragmentSpecified; }
    private void ResethasArtifactFragment() { hasArtifactFragmentSpecified = false; }
    /// <summary>
    /// hasBuildings is not derived from buildings; the flag and the list are set and serialized
    /// separately.
    /// </summary>
    private bool? _hasBuildings;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"hasBuildings", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasBuildings { get { return _hasBuildings ?? default(bool); } set { _hasBuildings = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasBuildingsSpecified { get { return _hasBuildings != null; } set { if (value == (_hasBuildings == null)) _hasBuildings = value ? this.hasBuildings : (bool?)null; } }
    private bool ShouldSerializehasBuildings() { return hasBuildingsSpecified; }
    private void ResethasBuildings() { hasBuildingsSpecified = false; }
    private bool? _hasEquipFragment;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"hasEquipFragment", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasEquipFragment { get { return _hasEquipFragment ?? default(bool); } set { _hasEquipFragment = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasEquipFragmentSpecified { get { return _hasEquipFragment != null; } set { if (value == (_hasEquipFragment == null)) _hasEquipFragment = value ? this.hasEquipFragment : (bool?)null; } }
    private bool ShouldSerializehasEquipFragment() { return hasEquipFragmentSpecified; }
    private void ResethasEquipFragment() { hasEquipFragmentSpecified = false; }
    private bool? _hasEquips;
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"hasEquips", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasEquips { get { return _hasEquips ?? default(bool); } set { _hasEquips = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasEquipsSpecified { get { return _hasEquips != null; } set { if (value == (_hasEquips == null)) _hasEquips = value ? this.hasEquips : (bool?)null; } }
    private bool ShouldSerializehasEquips() { return hasEquipsSpecified; }
    private void ResethasEquips() { hasEquipsSpecified = false; }
    private bool? _hasGems;
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"hasGems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasGems { get { return _hasGems ?? default(bool); } set { _hasGems = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasGemsSpecified { get { return _hasGems != null; } set { if (value == (_hasGems == null)) _hasGems = value ? this.hasGems : (bool?)null; } }
    private bool ShouldSerializehasGems() { return hasGemsSpecified; }
    private void ResethasGems() { hasGemsSpecified = false; }
    private bool? _hasHeroes;
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"hasHeroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasHeroes { get { return _hasHeroes ?? default(bool); } set { _hasHeroes = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasHeroesSpecified { get { return _hasHeroes != null; } set { if (value == (_hasHeroes == null)) _hasHeroes = value ? this.hasHeroes : (bool?)null; } }
    private bool ShouldSerializehasHeroes() { return hasHeroesSpecified; }
    private void ResethasHeroes() { hasHeroesSpecified = false; }
    private bool? _hasItems;
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"hasItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasItems { get { return _hasItems ?? default(bool); } set { _hasItems = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasItemsSpecified { get { return _hasItems != null; } set { if (value == (_hasItems == null)) _hasItems = value ? this.hasItems : (bool?)null; } }
    private bool ShouldSerializehasItems() { return hasItemsSpecified; }
    private void ResethasItems() { hasItemsSpecified = false; }
    /// <summary>
    /// Unlike the other has fields, hasLayoutHero is a plain bool with no nullable backing,
    /// Specified flag or ShouldSerialize method. An absent tag 28 and a sent false are therefore
    /// the same to readers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(28, Name=@"hasLayoutHero")]
    public bool hasLayoutHero { get; set; }
    private bool? _hasSoulFragments;
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"hasSoulFragments", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasSoulFragments { get { return _hasSoulFragments ?? default(bool); } set { _hasSoulFragments = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasSoulFragmentsSpecified { get { return _hasSoulFragments != null; } set { if (value == (_hasSoulFragments == null)) _hasSoulFragments = value ? this.hasSoulFragments : (bool?)null; } }
    private bool ShouldSerializehasSoulFragments() { return hasSoulFragmentsSpecified; }
    private void ResethasSoulFragments() { hasSoulFragmentsSpecified = false; }
    [global::ProtoBuf.ProtoMember(30, Name=@"helpUserInfo")]
    public com.zenmera.highlordserver.proto.view.PBViewHelpUserInfo helpUserInfo { get; set; }
    [global::ProtoBuf.ProtoMember(31, Name=@"heroArtFragments")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewArtifactFragment> heroArtFragments { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewArtifactFragment>();
    /// <summary>
    /// heroes and layoutHeros (tag 36) share the PBViewHero type. Nothing here links the two lists,
    /// so an entry may appear in either or both.
    /// </summary>
    [global::ProtoBuf.ProtoMember(32, Name=@"heroes")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHero> heroes { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHero>();
    [global::ProtoBuf.ProtoMember(33, Name=@"instance")]
    public com.zenmera.highlordserver.proto.view.PBViewInstance instance { get; set; }
    /// <summary>
    /// inviteUsers is the third PBViewUserSimple list, and like blackList and friends it is told
    /// apart only by its tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(34, Name=@"inviteUsers")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserSimple> inviteUsers { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserSimple>();
    /// <summary>
    /// items is a repeated PBViewItem list that is never null, and PBViewUpdate.items shares its
    /// element type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(35, Name=@"items")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewItem> items { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewItem>();
    [global::ProtoBuf.ProtoMember(36, Name=@"layoutHeros")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHero> layoutHeros { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHero>();
    /// <summary>
    /// An optional int whose unit this class does not state. Like the others it reads 0 when unset,
    /// so a 0 here does not by itself mean the value was sent.
    /// </summary>
    private int? _leftPowerRecoverTime;
    [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"leftPowerRecoverTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftPowerRecoverTime { get { return _leftPowerRecoverTime ?? default(int); } set { _leftPowerRecoverTime = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool leftPowerRecoverTimeSpecified { get { return _leftPowerRecoverTime != null; } set { if (value == (_leftPowerRecoverTime == null)) _leftPowerRecoverTime = value ? this.leftPowerRecoverTime : (int?)null; } }
    private bool ShouldSerializeleftPowerRecoverTime() { return leftPowerRecoverTimeSpecified; }
    private void ResetleftPowerRecoverTime() { leftPowerRecoverTimeSpecified = false; }
    private int? _leftStaminaRecoverTime;
    [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name=@"leftStaminaRecoverTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftStaminaRecoverTime { get { return _leftStaminaRecoverTime ?? default(int); } set { _leftStaminaRecoverTime = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool leftStaminaRecoverTimeSpecified { get { return _leftStaminaRecoverTime != null; } set { if (value == (_leftStaminaRecoverTime == null)) _leftStaminaRecoverTime = value ? this.leftStaminaRecoverTime : (int?)null; } }
    private bool ShouldSerializeleftStaminaRecoverTime() { return leftStaminaRecoverTimeSpecified; }
    private void ResetleftStaminaRecoverTime() { leftStaminaRecoverTimeSpecified = false; }
    /// <summary>
    /// level is optional and shares the pattern: 0 is both the default and a legal sent value, told
    /// apart only by levelSpecified.
    /// </summary>
    private int? _level;
    [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level { get { return _level ?? default(int); } set { _level = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool levelSpecified { get { return _level != null; } set { if (value == (_level == null)) _level = value ? this.level : (int?)null; } }
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }
    /// <summary>
    /// mojo is one more optional int in the pattern; setting mojoSpecified to false stops it being
    /// written.
    /// </summary>
    private int? _mojo;
    [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"mojo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mojo { get { return _mojo ?? default(int); } set { _mojo = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool mojoSpecified { get { return _mojo != null; } set { if (value == (_mojo == null)) _mojo = value ? this.mojo : (int?)null; } }
    private bool ShouldSerializemojo() { return mojoSpecified; }
    private void Resetmojo() { mojoSpecified = false; }
    [global::ProtoBuf.ProtoMember(41, Name=@"mysteryItem")]
    public com.zenmera.highlordserver.proto.view.PBViewUserMysteryItem mysteryItem { get; set; }
    /// <summary>
    /// power is an optional int on tag 42, and assigning an explicit 0 sets powerSpecified to true.
    /// </summary>
    private int? _power;
    [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int power { get { return _power ?? default(int); } set { _power = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool powerSpecified { get { return _power != null; } set { if (value == (_power == null)) _power = value ? this.power : (int?)null; } }
    private bool ShouldSerializepower() { return powerSpecified; }
    private void Resetpower() { powerSpecified = false; }
    /// <summary>
    /// raidInstance nests PBViewRaidInstance, whose own instances list is never null once this
    /// member is non-null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(43, Name=@"raidInstance")]
    public com.zenmera.highlordserver.proto.view.PBViewRaidInstance raidInstance { get; set; }
    /// <summary>
    /// Same element type as PBViewUpdate.soulFragments, which uses tag 12 there and tag 44 here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(44, Name=@"soulFragments")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewSoulFragment> soulFragments { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewSoulFragment>();
    /// <summary>
    /// stamina, like power, is a plain optional int, and this class applies no cap or recovery
    /// logic. leftStaminaRecoverTime on tag 38 is likewise just another optional int.
    /// </summary>
    private int? _stamina;
    [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name=@"stamina", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stamina { get { return _stamina ?? default(int); } set { _stamina = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool staminaSpecified { get { return _stamina != null; } set { if (value == (_stamina == null)) _stamina = value ? this.stamina : (int?)null; } }
    private bool ShouldSerializestamina() { return staminaSpecified; }
    private void Resetstamina() { staminaSpecified = false; }
    /// <summary>
    /// starChest nests PBViewStarChest, so its history list is reachable only after checking this
    /// member for null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(46, Name=@"starChest")]
    public com.zenmera.highlordserver.proto.view.PBViewStarChest starChest { get; set; }
    /// <summary>
    /// tasks shares PBViewUserTask with PBViewUpdate.tasks, and both lists are never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(47, Name=@"tasks")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTask> tasks { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTask>();
    /// <summary>
    /// tavern and tech are nested message references that read null unless their tags, 48 and 49,
    /// were on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(48, Name=@"tavern")]
    public com.zenmera.highlordserver.proto.view.PBViewUserTavern tavern { get; set; }
    [global::ProtoBuf.ProtoMember(49, Name=@"tech")]
    public com.zenmera.highlordserver.proto.view.PBViewUserTech tech { get; set; }
    /// <summary>
    /// usedPopulation follows the optional pattern, and nothing in this class checks its value
    /// against anything.
    /// </summary>
    private int? _usedPopulation;
    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"usedPopulation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int usedPopulation { get { return _usedPopulation ?? default(int); } set { _usedPopulation = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool usedPopulationSpecified { get { return _usedPopulation != null; } set { if (value == (_usedPopulation == null)) _usedPopulation = value ? this.usedPopulation : (int?)null; } }
    private bool ShouldSerializeusedPopulation() { return usedPopulationSpecified; }
    private void ResetusedPopulation() { usedPopulationSpecified = false; }
    /// <summary>
    /// userGuide stays null unless tag 51 arrived.
    /// </summary>
    [global::ProtoBuf.ProtoMember(51, Name=@"userGuide")]
    public com.zenmera.highlordserver.proto.view.PBViewUserGuide userGuide { get; set; }
    /// <summary>
    /// userInfo is a single PBViewUserSimple, the same type the friends, blackList and inviteUsers
    /// lists hold.
    /// </summary>
    [global::ProtoBuf.ProtoMember(52, Name=@"userInfo")]
    public com.zenmera.highlordserver.proto.view.PBViewUserSimple userInfo { get; set; }
    /// <summary>
    /// wallHp keeps the pattern too; a negative value is accepted and costs ten bytes on the wire.
    /// </summary>
    private int? _wallHp;
    [global::ProtoBuf.ProtoMember(53, IsRequired = false, Name=@"wallHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wallHp { get { return _wallHp ?? default(int); } set { _wallHp = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool wallHpSpecified { get { return _wallHp != null; } set { if (value == (_wallHp == null)) _wallHp = value ? this.wallHp : (int?)null; } }
    private bool ShouldSerializewallHp() { return wallHpSpecified; }
    private void ResetwallHp() { wallHpSpecified = false; }
    /// <summary>
    /// xp carries tag 54, the highest here, so a new field needs a tag not yet used in this class.
    /// </summary>
    private int? _xp;
    [global::ProtoBuf.ProtoMember(54, IsRequired = false, Name=@"xp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int xp { get { return _xp ?? default(int); } set { _xp = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool xpSpecified { get { return _xp != null; } set { if (value == (_xp == null)) _xp = value ? this.xp : (int?)null; } }
    private bool ShouldSerializexp() { return xpSpecified; }
    private void Resetxp() { xpSpecified = false; }
    /// <summary>
    /// Starts null and is created only when protobuf-net asks with createIfMissing true, such as
    /// when it meets a tag this class does not map.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// An explicit interface implementation, so the hook is reachable only through IExtensible. It
    /// passes the field by ref so the helper can create and store the extension lazily.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
