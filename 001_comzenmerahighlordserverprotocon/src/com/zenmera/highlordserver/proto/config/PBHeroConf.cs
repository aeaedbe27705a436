/*
 * Holds one hero's configuration as a protobuf message: quality and upgrade numbers, three
 * repeated id lists, base and growth float pairs for each stat, and a group of optional energy
 * values. Members up to tag 26 are plain properties, so an absent field leaves 0 or null and
 * cannot be told apart from a written zero. Tags 27 to 31 use nullable backing fields with
 * Specified flags, so absence and zero stay distinct there. Fields with tags the class does not
 * declare go to the extension object.
 */
namespace com.zenmera.highlordserver.proto.config
{
  /// <summary>
  /// protobuf-net resolves every member by tag number. No member here uses tag 1, so data arriving
  /// under that tag is kept only in the extension object.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBHeroConf")]
  public class PBHeroConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Plain members carry no Specified flag. A new or decoded object without this field holds 0,
    /// which is indistinguishable from a stored 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"quality")]
    public int quality { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"upgrade")]
    public int upgrade { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"evolveLevel")]
    public int evolveLevel { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"evolveSfCount")]
    public int evolveSfCount { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"costHonor")]
    public int costHonor { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"sfId")]
    public int sfId { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"maxLevel")]
    public int maxLevel { get; set; }
    /// <summary>
    /// This string has no fallback, unlike the nullable pattern further down, so it reads null when
    /// the field is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"descId")]
    public string descId { get; set; }
    /// <summary>
    /// The list is created with the object and has no setter, so it is never null and is empty when
    /// no elements arrive. The serializer adds decoded elements to the existing list, so reading
    /// into an object that already holds items appends to them. teamid and combineId behave the
    /// same way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"compositeId")]
    public global::System.Collections.Generic.List<int> compositeId { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(11, Name=@"teamid")]
    public global::System.Collections.Generic.List<int> teamid { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(12, Name=@"combineId")]
    public global::System.Collections.Generic.List<int> combineId { get; } = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// protobuf-net encodes float members as 4-byte fixed values, so each stat from here to tag 26
    /// costs the same size whatever its magnitude.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, Name=@"baseHp")]
    public float baseHp { get; set; }
    [global::ProtoBuf.ProtoMember(14, Name=@"hpGrow")]
    public float hpGrow { get; set; }
    [global::ProtoBuf.ProtoMember(15, Name=@"baseAttack")]
    public float baseAttack { get; set; }
    [global::ProtoBuf.ProtoMember(16, Name=@"attackGrow")]
    public float attackGrow { get; set; }
    [global::ProtoBuf.ProtoMember(17, Name=@"baseAp")]
    public float baseAp { get; set; }
    [global::ProtoBuf.ProtoMember(18, Name=@"apGrow")]
    public float apGrow { get; set; }
    [global::ProtoBuf.ProtoMember(19, Name=@"basePhysicalArmor")]
    public float basePhysicalArmor { get; set; }
    [global::ProtoBuf.ProtoMember(20, Name=@"physicalArmorGrow")]
    public float physicalArmorGrow { get; set; }
    [global::ProtoBuf.ProtoMember(21, Name=@"baseMagicArmor")]
    public float baseMagicArmor { get; set; }
    [global::ProtoBuf.ProtoMember(22, Name=@"magicArmorGrow")]
    public float magicArmorGrow { get; set; }
    [global::ProtoBuf.ProtoMember(23, Name=@"maxEnergy")]
    public float maxEnergy { get; set; }
    [global::ProtoBuf.ProtoMember(24, Name=@"expFactor")]
    public float expFactor { get; set; }
    [global::ProtoBuf.ProtoMember(25, Name=@"basePowerRank")]
    public float basePowerRank { get; set; }
    [global::ProtoBuf.ProtoMember(26, Name=@"lvPowerRankF")]
    public float lvPowerRankF { get; set; }
    /// <summary>
    /// From tag 27 onward each value is optional. A nullable field, a Specified flag, and
    /// ShouldSerialize and Reset methods let protobuf-net write it only when set, so 0f and absent
    /// are distinct.
    /// </summary>
    private float? _killToHeal;
    /// <summary>
    /// FixedSize states explicitly the same 4-byte float encoding that the plain floats above use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"killToHeal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float killToHeal { get { return _killToHeal ?? default(float); } set { _killToHeal = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool killToHealSpecified { get { return _killToHeal != null; } set { if (value == (_killToHeal == null)) _killToHeal = value ? this.killToHeal : (float?)null; } }
    private bool ShouldSerializekillToHeal() { return killToHealSpecified; }
    private void ResetkillToHeal() { killToHealSpecified = false; }
    private float? _energyInitial;
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"energyInitial", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float energyInitial { get { return _energyInitial ?? default(float); } set { _energyInitial = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool energyInitialSpecified { get { return _energyInitial != null; } set { if (value == (_energyInitial == null)) _energyInitial = value ? this.energyInitial : (float?)null; } }
    private bool ShouldSerializeenergyInitial() { return energyInitialSpecified; }
    private void ResetenergyInitial() { energyInitialSpecified = false; }
    private float? _energyRestorePerSec;
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"energyRestorePerSec", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float energyRestorePerSec { get { return _energyRestorePerSec ?? default(float); } set { _energyRestorePerSec = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool energyRestorePerSecSpecified { get { return _energyRestorePerSec != null; } set { if (value == (_energyRestorePerSec == null)) _energyRestorePerSec = value ? this.energyRestorePerSec : (float?)null; } }
    private bool ShouldSerializeenergyRestorePerSec() { return energyRestorePerSecSpecified; }
    private void ResetenergyRestorePerSec() { energyRestorePerSecSpecified = false; }
    private float? _energyRestorePerKill;
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"energyRestorePerKill", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float energyRestorePerKill { get { return _energyRestorePerKill ?? default(float); } set { _energyRestorePerKill = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool energyRestorePerKillSpecified { get { return _energyRestorePerKill != null; } set { if (value == (_energyRestorePerKill == null)) _energyRestorePerKill = value ? this.energyRestorePerKill : (float?)null; } }
    private bool ShouldSerializeenergyRestorePerKill() { return energyRestorePerKillSpecified; }
    private void ResetenergyRestorePerKill() { energyRestorePerKillSpecified = false; }
    private float? _energyReduce;
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"energyReduce", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float energyReduce { get { return _energyReduce ?? default(float); } set { _energyReduce = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool energyReduceSpecified { get { return _energyReduce != null; } set { if (value == (_energyReduce == null)) _energyReduce = value ? this.energyReduce : (float?)null; } }
    private bool ShouldSerializeenergyReduce() { return energyReduceSpecified; }
    private void ResetenergyReduce() { energyReduceSpecified = false; }
    /// <summary>
    /// Keeps unknown fields, including anything under the unused tag 1, so that they are written
    /// back on re-serialization. It is created only on demand.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
