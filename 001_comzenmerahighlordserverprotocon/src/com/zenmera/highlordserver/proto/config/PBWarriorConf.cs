/*
 * Describes one warrior type as a protobuf-net message with 51 fields: six optional base stats,
 * positions and rotations kept as separate float components, strings for assets and anchor points,
 * two repeated death-effect lists, an embedded PBHeroConf and a repeated list of
 * PBWarriorLevelConf entries. Only the six base stats track presence; every other scalar reads as
 * 0 or null when absent. Field numbers identify values on the wire, so renaming a property is
 * harmless but renumbering breaks existing data.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBWarriorConf")]
  public class PBWarriorConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Anchor names such as attackedPoint, headPoint, leftPoint and rightPoint are plain strings
    /// that stay null when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"attackedPoint")]
    public string attackedPoint { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"attackRange")]
    public int attackRange { get; set; }
    /// <summary>
    /// Null means field 3 was absent; the getter then reports 0, so use baseCriticalSpecified to
    /// tell 0 from missing.
    /// </summary>
    private float? _baseCritical;
    /// <summary>
    /// FixedSize writes the float as a 4-byte fixed32; with IsRequired false it is written only
    /// when baseCriticalSpecified is true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"baseCritical", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float baseCritical { get { return _baseCritical ?? default(float); } set { _baseCritical = value; } }
    /// <summary>
    /// Example: on a fresh object, baseCriticalSpecified = true stores 0f and field 3 is now
    /// written as 0; setting it false afterwards nulls it and the field is skipped. Assigning
    /// baseCritical itself also makes it specified.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool baseCriticalSpecified { get { return _baseCritical != null; } set { if (value == (_baseCritical == null)) _baseCritical = value ? this.baseCritical : (float?)null; } }
    /// <summary>
    /// protobuf-net finds ShouldSerializebaseCritical and ResetbaseCritical by their names; they
    /// are private yet still used.
    /// </summary>
    private bool ShouldSerializebaseCritical() { return baseCriticalSpecified; }
    private void ResetbaseCritical() { baseCriticalSpecified = false; }
    /// <summary>
    /// Fields 4 to 8 repeat the baseCritical pattern exactly: a nullable backing field, a
    /// defaulting getter, a Specified flag and the two name-matched hooks.
    /// </summary>
    private float? _baseDodge;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"baseDodge", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float baseDodge { get { return _baseDodge ?? default(float); } set { _baseDodge = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool baseDodgeSpecified { get { return _baseDodge != null; } set { if (value == (_baseDodge == null)) _baseDodge = value ? this.baseDodge : (float?)null; } }
    private bool ShouldSerializebaseDodge() { return baseDodgeSpecified; }
    private void ResetbaseDodge() { baseDodgeSpecified = false; }
    /// <summary>
    /// Any value assigned, including 0, marks baseHpPerSecond as present and writes field 5.
    /// </summary>
    private float? _baseHpPerSecond;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"baseHpPerSecond", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float baseHpPerSecond { get { return _baseHpPerSecond ?? default(float); } set { _baseHpPerSecond = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool baseHpPerSecondSpecified { get { return _baseHpPerSecond != null; } set { if (value == (_baseHpPerSecond == null)) _baseHpPerSecond = value ? this.baseHpPerSecond : (float?)null; } }
    private bool ShouldSerializebaseHpPerSecond() { return baseHpPerSecondSpecified; }
    private void ResetbaseHpPerSecond() { baseHpPerSecondSpecified = false; }
    private float? _baseShoot;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"baseShoot", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float baseShoot { get { return _baseShoot ?? default(float); } set { _baseShoot = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool baseShootSpecified { get { return _baseShoot != null; } set { if (value == (_baseShoot == null)) _baseShoot = value ? this.baseShoot : (float?)null; } }
    private bool ShouldSerializebaseShoot() { return baseShootSpecified; }
    private void ResetbaseShoot() { baseShootSpecified = false; }
    /// <summary>
    /// Resetting baseTenacity through its Reset hook sets the Specified flag false, which nulls the
    /// backing field.
    /// </summary>
    private float? _baseTenacity;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"baseTenacity", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float baseTenacity { get { return _baseTenacity ?? default(float); } set { _baseTenacity = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool baseTenacitySpecified { get { return _baseTenacity != null; } set { if (value == (_baseTenacity == null)) _baseTenacity = value ? this.baseTenacity : (float?)null; } }
    private bool ShouldSerializebaseTenacity() { return baseTenacitySpecified; }
    private void ResetbaseTenacity() { baseTenacitySpecified = false; }
    /// <summary>
    /// Same pattern for field 8; changing its DataFormat would alter the wire type and break
    /// readers of existing data.
    /// </summary>
    private float? _baseViolence;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"baseViolence", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float baseViolence { get { return _baseViolence ?? default(float); } set { _baseViolence = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool baseViolenceSpecified { get { return _baseViolence != null; } set { if (value == (_baseViolence == null)) _baseViolence = value ? this.baseViolence : (float?)null; } }
    private bool ShouldSerializebaseViolence() { return baseViolenceSpecified; }
    private void ResetbaseViolence() { baseViolenceSpecified = false; }
    /// <summary>
    /// Enum field carried as its numeric value; an absent value reads as the enum's 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"category")]
    public com.zenmera.highlordserver.proto.config.PBWarriorCategory category { get; set; }
    /// <summary>
    /// Chest, feet and head positions are stored as three separate float fields each, so a partial
    /// update can leave one axis at 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"chestPositionX")]
    public float chestPositionX { get; set; }
    [global::ProtoBuf.ProtoMember(11, Name=@"chestPositionY")]
    public float chestPositionY { get; set; }
    [global::ProtoBuf.ProtoMember(12, Name=@"chestPositionZ")]
    public float chestPositionZ { get; set; }
    /// <summary>
    /// deadEffect and deadEffectDelay are separate repeated fields; nothing here keeps their
    /// lengths equal, so code pairing them by index must check both counts.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, Name=@"deadEffect")]
    public global::System.Collections.Generic.List<string> deadEffect { get; } = new global::System.Collections.Generic.List<string>();
    /// <summary>
    /// Repeated floats are written one tagged value per element, since no IsPacked option is set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, Name=@"deadEffectDelay")]
    public global::System.Collections.Generic.List<float> deadEffectDelay { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(15, Name=@"descId")]
    public string descId { get; set; }
    /// <summary>
    /// The dialog placement is seven independent floats: position, rotation and a scale; an absent
    /// scale reads as 0, not 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, Name=@"dialogPosX")]
    public float dialogPosX { get; set; }
    [global::ProtoBuf.ProtoMember(17, Name=@"dialogPosY")]
    public float dialogPosY { get; set; }
    [global::ProtoBuf.ProtoMember(18, Name=@"dialogPosZ")]
    public float dialogPosZ { get; set; }
    [global::ProtoBuf.ProtoMember(19, Name=@"dialogRotX")]
    public float dialogRotX { get; set; }
    [global::ProtoBuf.ProtoMember(20, Name=@"dialogRotY")]
    public float dialogRotY { get; set; }
    [global::ProtoBuf.ProtoMember(21, Name=@"dialogRotZ")]
    public float dialogRotZ { get; set; }
    [global::ProtoBuf.ProtoMember(22, Name=@"dialogScale")]
    public float dialogScale { get; set; }
    [global::ProtoBuf.ProtoMember(23, Name=@"feetPositionX")]
    public float feetPositionX { get; set; }
    [global::ProtoBuf.ProtoMember(24, Name=@"feetPositionY")]
    public float feetPositionY { get; set; }
    [global::ProtoBuf.ProtoMember(25, Name=@"feetPositionZ")]
    public float feetPositionZ { get; set; }
    /// <summary>
    /// The id is field 26; only the number matters on the wire, so moving the property within the
    /// class changes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(26, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(27, Name=@"headPoint")]
    public string headPoint { get; set; }
    [global::ProtoBuf.ProtoMember(28, Name=@"headPositionX")]
    public float headPositionX { get; set; }
    [global::ProtoBuf.ProtoMember(29, Name=@"headPositionY")]
    public float headPositionY { get; set; }
    [global::ProtoBuf.ProtoMember(30, Name=@"headPositionZ")]
    public float headPositionZ { get; set; }
    [global::ProtoBuf.ProtoMember(31, Name=@"height")]
    public int height { get; set; }
    /// <summary>
    /// A whole PBHeroConf message is embedded in each warrior record and stays null when field 32
    /// is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(32, Name=@"hero")]
    public com.zenmera.highlordserver.proto.config.PBHeroConf hero { get; set; }
    [global::ProtoBuf.ProtoMember(33, Name=@"icon")]
    public string icon { get; set; }
    [global::ProtoBuf.ProtoMember(34, Name=@"leftPoint")]
    public string leftPoint { get; set; }
    /// <summary>
    /// mirror is an int, not a bool, so any non-zero value can be stored.
    /// </summary>
    [global::ProtoBuf.ProtoMember(35, Name=@"mirror")]
    public int mirror { get; set; }
    [global::ProtoBuf.ProtoMember(36, Name=@"model")]
    public string model { get; set; }
    [global::ProtoBuf.ProtoMember(37, Name=@"moveActRate")]
    public float moveActRate { get; set; }
    [global::ProtoBuf.ProtoMember(38, Name=@"moveSpeed")]
    public float moveSpeed { get; set; }
    [global::ProtoBuf.ProtoMember(39, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(40, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(41, Name=@"playEffect")]
    public string playEffect { get; set; }
    [global::ProtoBuf.ProtoMember(42, Name=@"population")]
    public int population { get; set; }
    [global::ProtoBuf.ProtoMember(43, Name=@"rightPoint")]
    public string rightPoint { get; set; }
    [global::ProtoBuf.ProtoMember(44, Name=@"shadowX")]
    public float shadowX { get; set; }
    [global::ProtoBuf.ProtoMember(45, Name=@"shadowY")]
    public float shadowY { get; set; }
    [global::ProtoBuf.ProtoMember(46, Name=@"texture")]
    public string texture { get; set; }
    [global::ProtoBuf.ProtoMember(47, Name=@"uiDirection")]
    public float uiDirection { get; set; }
    [global::ProtoBuf.ProtoMember(48, Name=@"uiSize")]
    public float uiSize { get; set; }
    /// <summary>
    /// Never null; PBWarriorLevelConf entries are appended in wire order, and any lookup by level
    /// index depends on that order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(49, Name=@"warriorLevel")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBWarriorLevelConf> warriorLevel { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBWarriorLevelConf>();
    [global::ProtoBuf.ProtoMember(50, Name=@"width")]
    public int width { get; set; }
    /// <summary>
    /// sceneSize holds field 51, the highest number in use, so a new field needs a number not taken
    /// by 1 to 51.
    /// </summary>
    [global::ProtoBuf.ProtoMember(51, Name=@"sceneSize")]
    public float sceneSize { get; set; }
    /// <summary>
    /// Holds fields that this class does not declare, so data written by a newer schema survives a
    /// read and rewrite.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
