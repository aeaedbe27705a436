/*
 * Describes one skill as a protobuf message. It holds animation and timing data, effect and sound
 * names, targeting choices, costs, cooldown, trigger settings, weapon start positions, and the
 * lists of per-level PBSkillLevelConf and PBSkillEffectDetailConf entries. Six enum-typed members
 * on tags 10, 35, 39, 40, 41 and 42 track presence. Each keeps its value in a nullable backing
 * field, exposes a Specified flag, and has ShouldSerialize and Reset methods that protobuf-net
 * finds by name to decide whether to write the field and how to clear it. Every other scalar
 * member reads as zero, false or null when absent. The nested class A contains only the
 * PBTargetPriority2 enum used by tag 41, plus its own extension store.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBSkillConf")]
  public class PBSkillConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"actTurning")]
    public int actTurning { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"animation")]
    public string animation { get; set; }
    /// <summary>
    /// animations and animationWeights are separate repeated fields. Nothing here keeps their
    /// lengths equal, so any index pairing between them depends entirely on the data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"animations")]
    public global::System.Collections.Generic.List<string> animations { get; } = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(4, Name=@"animationWeights")]
    public global::System.Collections.Generic.List<float> animationWeights { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(5, Name=@"attackDelay")]
    public float attackDelay { get; set; }
    /// <summary>
    /// The singular attackDoTime and attackTotalTime sit beside the lists attackDoTimes and
    /// attackTotalTimes as independent fields on their own tags. Setting one never changes the
    /// other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"attackDoTime")]
    public float attackDoTime { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"attackDoTimes")]
    public global::System.Collections.Generic.List<float> attackDoTimes { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(8, Name=@"attackTotalTime")]
    public float attackTotalTime { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"attackTotalTimes")]
    public global::System.Collections.Generic.List<float> attackTotalTimes { get; } = new global::System.Collections.Generic.List<float>();
    /// <summary>
    /// Stays null until a value is set or decoded. Null is the only thing that marks tag 10 as
    /// absent.
    /// </summary>
    private com.zenmera.highlordserver.proto.config.PBAttackType? _attackTypeEnum;
    /// <summary>
    /// While unset, the getter falls back to default(PBAttackType), the enum's zero value. Reading
    /// therefore always yields a value but cannot show absence; attackTypeEnumSpecified reports
    /// that instead. Any set, including setting the zero value, makes the field present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"attackTypeEnum", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.zenmera.highlordserver.proto.config.PBAttackType attackTypeEnum { get { return _attackTypeEnum ?? default(com.zenmera.highlordserver.proto.config.PBAttackType); } set { _attackTypeEnum = value; } }
    /// <summary>
    /// The setter acts only when the requested state differs from the current one, which is exactly
    /// when value == (field == null). Setting true on an unset field stores the getter's current
    /// result, the zero value. Setting false on a set field nulls it. Example: the field is unset,
    /// and setting Specified = true stores default(PBAttackType), so Specified then reads true;
    /// setting true again changes nothing. XmlIgnore and Browsable(false) keep this flag out of XML
    /// serialization and property grids.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool attackTypeEnumSpecified { get { return _attackTypeEnum != null; } set { if (value == (_attackTypeEnum == null)) _attackTypeEnum = value ? this.attackTypeEnum : (com.zenmera.highlordserver.proto.config.PBAttackType?)null; } }
    /// <summary>
    /// protobuf-net calls this by name and writes tag 10 only when it returns true, so an unset
    /// value is left out of the output entirely.
    /// </summary>
    private bool ShouldSerializeattackTypeEnum() { return attackTypeEnumSpecified; }
    /// <summary>
    /// protobuf-net's reset hook, found by name. Clearing goes through the Specified setter, which
    /// nulls the backing field and returns the member to absent.
    /// </summary>
    private void ResetattackTypeEnum() { attackTypeEnumSpecified = false; }
    [global::ProtoBuf.ProtoMember(11, Name=@"banFlags")]
    public global::System.Collections.Generic.List<int> banFlags { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(12, Name=@"branchInfo")]
    public global::System.Collections.Generic.List<int> branchInfo { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(13, Name=@"cooldown")]
    public float cooldown { get; set; }
    [global::ProtoBuf.ProtoMember(14, Name=@"deadEffect")]
    public string deadEffect { get; set; }
    /// <summary>
    /// Each element decodes as an embedded PBSkillEffectDetailConf message, in encoded order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, Name=@"effectDetailList")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBSkillEffectDetailConf> effectDetailList { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBSkillEffectDetailConf>();
    [global::ProtoBuf.ProtoMember(16, Name=@"endEffect")]
    public string endEffect { get; set; }
    [global::ProtoBuf.ProtoMember(17, Name=@"energeCost")]
    public int energeCost { get; set; }
    [global::ProtoBuf.ProtoMember(18, Name=@"flyEffect")]
    public string flyEffect { get; set; }
    [global::ProtoBuf.ProtoMember(19, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(20, Name=@"gravity")]
    public int gravity { get; set; }
    [global::ProtoBuf.ProtoMember(21, Name=@"healEffect")]
    public string healEffect { get; set; }
    /// <summary>
    /// hitBone and triggerTypeEnum are enum-typed but do not track presence, unlike tags 10, 35,
    /// 39, 40, 41 and 42. When their field is absent they read as the enum's zero value, which
    /// looks the same as an explicit zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22, Name=@"hitBone")]
    public com.zenmera.highlordserver.proto.config.PBEWarriorAtkHitBone hitBone { get; set; }
    [global::ProtoBuf.ProtoMember(23, Name=@"hitEffect")]
    public string hitEffect { get; set; }
    [global::ProtoBuf.ProtoMember(24, Name=@"hitEffectOffset")]
    public float hitEffectOffset { get; set; }
    [global::ProtoBuf.ProtoMember(25, Name=@"hitSound")]
    public string hitSound { get; set; }
    [global::ProtoBuf.ProtoMember(26, Name=@"icon")]
    public string icon { get; set; }
    [global::ProtoBuf.ProtoMember(27, Name=@"interruptPower")]
    public float interruptPower { get; set; }
    /// <summary>
    /// Per-level data, one PBSkillLevelConf per element, kept in encoded order. No lookup by level
    /// is provided here, so callers index or search the list themselves.
    /// </summary>
    [global::ProtoBuf.ProtoMember(28, Name=@"levelConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBSkillLevelConf> levelConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBSkillLevelConf>();
    [global::ProtoBuf.ProtoMember(29, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(30, Name=@"pathType")]
    public int pathType { get; set; }
    /// <summary>
    /// shakeCamera is a plain bool, so it reads false both when absent and when sent as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(31, Name=@"shakeCamera")]
    public bool shakeCamera { get; set; }
    [global::ProtoBuf.ProtoMember(32, Name=@"shakeDelay")]
    public float shakeDelay { get; set; }
    [global::ProtoBuf.ProtoMember(33, Name=@"shakeDuration")]
    public float shakeDuration { get; set; }
    /// <summary>
    /// Held as a string, not a number; this class does no parsing of it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(34, Name=@"shakePower")]
    public string shakePower { get; set; }
    /// <summary>
    /// Tag 35 follows the same presence pattern as attackTypeEnum. While unset, the getter yields
    /// the zero value of PBSpellExecuteType.
    /// </summary>
    private com.zenmera.highlordserver.proto.config.PBSpellExecuteType? _spellExecuteTypeEnum;
    [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"spellExecuteTypeEnum", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.zenmera.highlordserver.proto.config.PBSpellExecuteType spellExecuteTypeEnum { get { return _spellExecuteTypeEnum ?? default(com.zenmera.highlordserver.proto.config.PBSpellExecuteType); } set { _spellExecuteTypeEnum = value; } }
    /// <summary>
    /// As with the other Specified setters, a change happens only when the requested state differs;
    /// true on an unset field stores the zero value.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool spellExecuteTypeEnumSpecified { get { return _spellExecuteTypeEnum != null; } set { if (value == (_spellExecuteTypeEnum == null)) _spellExecuteTypeEnum = value ? this.spellExecuteTypeEnum : (com.zenmera.highlordserver.proto.config.PBSpellExecuteType?)null; } }
    private bool ShouldSerializespellExecuteTypeEnum() { return spellExecuteTypeEnumSpecified; }
    private void ResetspellExecuteTypeEnum() { spellExecuteTypeEnumSpecified = false; }
    [global::ProtoBuf.ProtoMember(36, Name=@"spellType")]
    public int spellType { get; set; }
    [global::ProtoBuf.ProtoMember(37, Name=@"starSound")]
    public string starSound { get; set; }
    [global::ProtoBuf.ProtoMember(38, Name=@"steelArmorPower")]
    public float steelArmorPower { get; set; }
    /// <summary>
    /// Tag 39 follows the same presence pattern, falling back to the zero value of PBTargetGroup.
    /// </summary>
    private com.zenmera.highlordserver.proto.config.PBTargetGroup? _targetGroupEnum;
    [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name=@"targetGroupEnum", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.zenmera.highlordserver.proto.config.PBTargetGroup targetGroupEnum { get { return _targetGroupEnum ?? default(com.zenmera.highlordserver.proto.config.PBTargetGroup); } set { _targetGroupEnum = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool targetGroupEnumSpecified { get { return _targetGroupEnum != null; } set { if (value == (_targetGroupEnum == null)) _targetGroupEnum = value ? this.targetGroupEnum : (com.zenmera.highlordserver.proto.config.PBTargetGroup?)null; } }
    private bool ShouldSerializetargetGroupEnum() { return targetGroupEnumSpecified; }
    private void ResettargetGroupEnum() { targetGroupEnumSpecified = false; }
    /// <summary>
    /// Tag 40 follows the same presence pattern, falling back to the zero value of
    /// PBTargetPosition.
    /// </summary>
    private com.zenmera.highlordserver.proto.config.PBTargetPosition? _targetPositionEnum;
    [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"targetPositionEnum", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.zenmera.highlordserver.proto.config.PBTargetPosition targetPositionEnum { get { return _targetPositionEnum ?? default(com.zenmera.highlordserver.proto.config.PBTargetPosition); } set { _targetPositionEnum = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool targetPositionEnumSpecified { get { return _targetPositionEnum != null; } set { if (value == (_targetPositionEnum == null)) _targetPositionEnum = value ? this.targetPositionEnum : (com.zenmera.highlordserver.proto.config.PBTargetPosition?)null; } }
    private bool ShouldSerializetargetPositionEnum() { return targetPositionEnumSpecified; }
    private void ResettargetPositionEnum() { targetPositionEnumSpecified = false; }
    /// <summary>
    /// Typed by the enum nested in class A, so its full name runs through PBSkillConf.A. While
    /// unset, the getter yields random, the member with value 0.
    /// </summary>
    private com.zenmera.highlordserver.proto.config.PBSkillConf.A.PBTargetPriority2? _targetPriority2Enum;
    [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name=@"targetPriority2Enum", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.zenmera.highlordserver.proto.config.PBSkillConf.A.PBTargetPriority2 targetPriority2Enum { get { return _targetPriority2Enum ?? default(com.zenmera.highlordserver.proto.config.PBSkillConf.A.PBTargetPriority2); } set { _targetPriority2Enum = value; } }
    /// <summary>
    /// Example: with the field unset, setting targetPriority2Enum = nearest makes
    /// targetPriority2EnumSpecified read true. Setting the flag to false then nulls the field, and
    /// the getter drops back to random.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool targetPriority2EnumSpecified { get { return _targetPriority2Enum != null; } set { if (value == (_targetPriority2Enum == null)) _targetPriority2Enum = value ? this.targetPriority2Enum : (com.zenmera.highlordserver.proto.config.PBSkillConf.A.PBTargetPriority2?)null; } }
    /// <summary>
    /// Tag 41 is written only while the backing field is non-null.
    /// </summary>
    private bool ShouldSerializetargetPriority2Enum() { return targetPriority2EnumSpecified; }
    private void ResettargetPriority2Enum() { targetPriority2EnumSpecified = false; }
    /// <summary>
    /// Uses the sibling PBTargetPriority enum declared directly in PBSkillConf, not
    /// A.PBTargetPriority2. Both name value 0 random, but they differ at 1 and 2: hero and
    /// heroWeakest here, nearest and farthest in A.
    /// </summary>
    private com.zenmera.highlordserver.proto.config.PBSkillConf.PBTargetPriority? _targetPriorityEnum;
    [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name=@"targetPriorityEnum", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.zenmera.highlordserver.proto.config.PBSkillConf.PBTargetPriority targetPriorityEnum { get { return _targetPriorityEnum ?? default(com.zenmera.highlordserver.proto.config.PBSkillConf.PBTargetPriority); } set { _targetPriorityEnum = value; } }
    /// <summary>
    /// A Specified of true with the getter reading random means random was set explicitly. A
    /// Specified of false means tag 42 was absent.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool targetPriorityEnumSpecified { get { return _targetPriorityEnum != null; } set { if (value == (_targetPriorityEnum == null)) _targetPriorityEnum = value ? this.targetPriorityEnum : (com.zenmera.highlordserver.proto.config.PBSkillConf.PBTargetPriority?)null; } }
    private bool ShouldSerializetargetPriorityEnum() { return targetPriorityEnumSpecified; }
    private void ResettargetPriorityEnum() { targetPriorityEnumSpecified = false; }
    /// <summary>
    /// Plain float with no range check here; any value, including a negative one, is stored as
    /// given.
    /// </summary>
    [global::ProtoBuf.ProtoMember(43, Name=@"triggerPossibility")]
    public float triggerPossibility { get; set; }
    /// <summary>
    /// Reads as the zero value of PBTriggerType when absent, because no presence is tracked.
    /// </summary>
    [global::ProtoBuf.ProtoMember(44, Name=@"triggerTypeEnum")]
    public com.zenmera.highlordserver.proto.config.PBTriggerType triggerTypeEnum { get; set; }
    [global::ProtoBuf.ProtoMember(45, Name=@"weaponSpeed")]
    public float weaponSpeed { get; set; }
    /// <summary>
    /// Start coordinates are split across three parallel repeated fields on tags 46, 47 and 48.
    /// Nothing here ties their counts together, so a start position built from element i of each
    /// list needs the data to supply equal lengths.
    /// </summary>
    [global::ProtoBuf.ProtoMember(46, Name=@"weaponStartPositionXs")]
    public global::System.Collections.Generic.List<float> weaponStartPositionXs { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(47, Name=@"weaponStartPositionYs")]
    public global::System.Collections.Generic.List<float> weaponStartPositionYs { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(48, Name=@"weaponStartPositionZs")]
    public global::System.Collections.Generic.List<float> weaponStartPositionZs { get; } = new global::System.Collections.Generic.List<float>();
    /// <summary>
    /// A message type with no fields of its own that scopes the PBTargetPriority2 enum. The enum is
    /// used through the type name, so no instance of A is needed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"A")]
    public class A : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Wire numbers come from the ProtoEnum Value attributes: random 0, nearest 1, farthest 2.
      /// </summary>
      [global::ProtoBuf.ProtoContract(Name=@"PBTargetPriority2")]
      public enum PBTargetPriority2
      {
        [global::ProtoBuf.ProtoEnum(Name=@"random", Value=0)]
        random = 0,
        [global::ProtoBuf.ProtoEnum(Name=@"nearest", Value=1)]
        nearest = 1,
        [global::ProtoBuf.ProtoEnum(Name=@"farthest", Value=2)]
        farthest = 2
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Declared alongside the members, so it is reached as PBSkillConf.PBTargetPriority. Its
    /// numbers 0, 1 and 2 are what tag 42 carries on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBTargetPriority")]
    public enum PBTargetPriority
    {
      [global::ProtoBuf.ProtoEnum(Name=@"random", Value=0)]
      random = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"hero", Value=1)]
      hero = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"heroWeakest", Value=2)]
      heroWeakest = 2
    }
    /// <summary>
    /// Unknown tags met while decoding a PBSkillConf are kept here and written back on the next
    /// encode. createIfMissing lets callers that only read avoid creating the store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
