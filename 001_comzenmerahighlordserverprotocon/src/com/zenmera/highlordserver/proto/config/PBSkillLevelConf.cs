/*
 * Holds one level's skill parameters as a protobuf message, reached through
 * PBSkillConf.levelConfs. It covers affected area, rates, auto-spell settings, bounce settings,
 * costs, effect and extra lists, initial cooldown, splash radius and weapon repeat data. Only
 * autoSpellType and weaponRepeatTypeEnum track presence, through nullable backing fields with
 * Specified flags and ShouldSerialize and Reset methods. Every other member reads as zero, null or
 * an empty list when absent. The nested class A holds the PBBounceType enum used by
 * bounceTypeEnum.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBSkillLevelConf")]
  public class PBSkillLevelConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"affectHeight")]
    public float affectHeight { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"affectWidth")]
    public float affectWidth { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"apRate")]
    public float apRate { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"attackRate")]
    public float attackRate { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"autoSpellDuration")]
    public float autoSpellDuration { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"autoSpellLevel")]
    public int autoSpellLevel { get; set; }
    /// <summary>
    /// Null until set or decoded. This makes autoSpellType the only integer here that can tell an
    /// absent value from 0.
    /// </summary>
    private int? _autoSpellType;
    /// <summary>
    /// TwosComplement encodes the int as an ordinary varint. A negative value takes ten bytes on
    /// the wire, while a small non-negative value takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"autoSpellType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int autoSpellType { get { return _autoSpellType ?? default(int); } set { _autoSpellType = value; } }
    /// <summary>
    /// Example: after autoSpellType = 3, setting autoSpellTypeSpecified = false nulls the field and
    /// the getter returns 0. Setting the flag true again stores 0, not 3, because the old value is
    /// gone.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool autoSpellTypeSpecified { get { return _autoSpellType != null; } set { if (value == (_autoSpellType == null)) _autoSpellType = value ? this.autoSpellType : (int?)null; } }
    /// <summary>
    /// protobuf-net calls this by name, so tag 7 is written only while a value is present.
    /// </summary>
    private bool ShouldSerializeautoSpellType() { return autoSpellTypeSpecified; }
    /// <summary>
    /// Resets the member to absent through the Specified setter.
    /// </summary>
    private void ResetautoSpellType() { autoSpellTypeSpecified = false; }
    [global::ProtoBuf.ProtoMember(8, Name=@"bounceCount")]
    public int bounceCount { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"bouncePower")]
    public float bouncePower { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"bounceRadius")]
    public float bounceRadius { get; set; }
    /// <summary>
    /// Does not track presence: when absent it reads straight, the 0 member of A.PBBounceType.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, Name=@"bounceTypeEnum")]
    public com.zenmera.highlordserver.proto.config.PBSkillLevelConf.A.PBBounceType bounceTypeEnum { get; set; }
    /// <summary>
    /// costGold and costItemCount are floats, so fractional amounts are stored as given, with no
    /// rounding here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, Name=@"costGold")]
    public float costGold { get; set; }
    [global::ProtoBuf.ProtoMember(13, Name=@"costItemCount")]
    public float costItemCount { get; set; }
    /// <summary>
    /// Elements are PBSkillEffectConf messages. The list starts empty, and decoding appends to it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, Name=@"effects")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBSkillEffectConf> effects { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBSkillEffectConf>();
    [global::ProtoBuf.ProtoMember(15, Name=@"extraDamage")]
    public float extraDamage { get; set; }
    /// <summary>
    /// Repeated doubles, kept at double precision unlike the float fields around them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, Name=@"extras")]
    public global::System.Collections.Generic.List<double> extras { get; } = new global::System.Collections.Generic.List<double>();
    [global::ProtoBuf.ProtoMember(17, Name=@"extraShoot")]
    public float extraShoot { get; set; }
    [global::ProtoBuf.ProtoMember(18, Name=@"heroLevel")]
    public int heroLevel { get; set; }
    [global::ProtoBuf.ProtoMember(19, Name=@"initialCD")]
    public float initialCD { get; set; }
    [global::ProtoBuf.ProtoMember(20, Name=@"splashRadius")]
    public float splashRadius { get; set; }
    [global::ProtoBuf.ProtoMember(21, Name=@"weaponRepeatDelayTime")]
    public float weaponRepeatDelayTime { get; set; }
    /// <summary>
    /// While unset, the getter yields sameSpot, the 0 member. weaponRepeatTypeEnumSpecified tells
    /// that apart from an explicit sameSpot.
    /// </summary>
    private com.zenmera.highlordserver.proto.config.PBSkillLevelConf.PBWeaponRepeatType? _weaponRepeatTypeEnum;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"weaponRepeatTypeEnum", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.zenmera.highlordserver.proto.config.PBSkillLevelConf.PBWeaponRepeatType weaponRepeatTypeEnum { get { return _weaponRepeatTypeEnum ?? default(com.zenmera.highlordserver.proto.config.PBSkillLevelConf.PBWeaponRepeatType); } set { _weaponRepeatTypeEnum = value; } }
    /// <summary>
    /// Setting true on an unset field stores sameSpot; setting false on a set field nulls it. Other
    /// calls leave the field as it is.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool weaponRepeatTypeEnumSpecified { get { return _weaponRepeatTypeEnum != null; } set { if (value == (_weaponRepeatTypeEnum == null)) _weaponRepeatTypeEnum = value ? this.weaponRepeatTypeEnum : (com.zenmera.highlordserver.proto.config.PBSkillLevelConf.PBWeaponRepeatType?)null; } }
    private bool ShouldSerializeweaponRepeatTypeEnum() { return weaponRepeatTypeEnumSpecified; }
    private void ResetweaponRepeatTypeEnum() { weaponRepeatTypeEnumSpecified = false; }
    [global::ProtoBuf.ProtoMember(23, Name=@"weaponsCount")]
    public int weaponsCount { get; set; }
    /// <summary>
    /// Scopes PBBounceType; it has no fields besides its extension store.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"A")]
    public class A : global::ProtoBuf.IExtensible
    {
      [global::ProtoBuf.ProtoContract(Name=@"PBBounceType")]
      public enum PBBounceType
      {
        [global::ProtoBuf.ProtoEnum(Name=@"straight", Value=0)]
        straight = 0,
        [global::ProtoBuf.ProtoEnum(Name=@"random", Value=1)]
        random = 1
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// The wire numbers 0, 1 and 2 come from the Value attributes, not from the order of the
    /// members.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBWeaponRepeatType")]
    public enum PBWeaponRepeatType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"sameSpot", Value=0)]
      sameSpot = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"random", Value=1)]
      random = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"randomOnce", Value=2)]
      randomOnce = 2
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
