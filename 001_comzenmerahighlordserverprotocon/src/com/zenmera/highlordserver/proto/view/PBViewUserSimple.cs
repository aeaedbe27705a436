/*
 * Carries a user summary as a protobuf-net message of 21 fields. Most fields follow one presence
 * pattern: a nullable backing field, and a getter that falls back to zero, false or an empty
 * string. Each also has a Specified flag hidden from XML serialization and property grids, plus
 * private ShouldSerialize and Reset methods that protobuf-net finds by name. Only address,
 * allianceTotalContribution, lastLoginTime and vipLevel are plain properties without presence. The
 * ProtoMember tag numbers are the wire identity, so renaming a property is harmless, but
 * renumbering or reusing a tag breaks existing data.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserSimple")]
  public class PBViewUserSimple : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// address has no fallback, so unlike allianceNick or name it reads as null when the message
    /// did not carry it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"address")]
    public string address { get; set; }
    /// <summary>
    /// This nullable backing field is what records presence: null means unset, and any value, 0
    /// included, means set.
    /// </summary>
    private int? _allianceContribution;
    /// <summary>
    /// TwosComplement encodes a plain varint, so small positive values take one byte and any
    /// negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"allianceContribution", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int allianceContribution { get { return _allianceContribution ?? default(int); } set { _allianceContribution = value; } }
    /// <summary>
    /// The setter acts only when asked to change state. Example: on a fresh object,
    /// allianceContributionSpecified = true stores 0 and the field is then sent. A second true does
    /// nothing, and false sets the backing field back to null.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool allianceContributionSpecified { get { return _allianceContribution != null; } set { if (value == (_allianceContribution == null)) _allianceContribution = value ? this.allianceContribution : (int?)null; } }
    /// <summary>
    /// protobuf-net calls this before writing tag 2 and skips the field when it returns false.
    /// Assigning allianceContribution any value, zero included, makes it return true.
    /// </summary>
    private bool ShouldSerializeallianceContribution() { return allianceContributionSpecified; }
    /// <summary>
    /// protobuf-net calls this to clear the field; it goes through the Specified setter, which
    /// nulls the backing field.
    /// </summary>
    private void ResetallianceContribution() { allianceContributionSpecified = false; }
    private long? _allianceId;
    /// <summary>
    /// allianceId is held as a long, unlike the int id at tag 11; the varint encoding carries
    /// either width.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long allianceId { get { return _allianceId ?? default(long); } set { _allianceId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool allianceIdSpecified { get { return _allianceId != null; } set { if (value == (_allianceId == null)) _allianceId = value ? this.allianceId : (long?)null; } }
    private bool ShouldSerializeallianceId() { return allianceIdSpecified; }
    private void ResetallianceId() { allianceIdSpecified = false; }
    private bool? _allianceJoinWar;
    /// <summary>
    /// A bool is written as a varint 0 or 1. With presence tracking, an explicit false is sent and
    /// can be told apart from an unset value through allianceJoinWarSpecified.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"allianceJoinWar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool allianceJoinWar { get { return _allianceJoinWar ?? default(bool); } set { _allianceJoinWar = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool allianceJoinWarSpecified { get { return _allianceJoinWar != null; } set { if (value == (_allianceJoinWar == null)) _allianceJoinWar = value ? this.allianceJoinWar : (bool?)null; } }
    private bool ShouldSerializeallianceJoinWar() { return allianceJoinWarSpecified; }
    private void ResetallianceJoinWar() { allianceJoinWarSpecified = false; }
    private string _allianceNick;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"allianceNick", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceNick { get { return _allianceNick ?? ""; } set { _allianceNick = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool allianceNickSpecified { get { return _allianceNick != null; } set { if (value == (_allianceNick == null)) _allianceNick = value ? this.allianceNick : null; } }
    private bool ShouldSerializeallianceNick() { return allianceNickSpecified; }
    private void ResetallianceNick() { allianceNickSpecified = false; }
    private int? _allianceScore;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"allianceScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int allianceScore { get { return _allianceScore ?? default(int); } set { _allianceScore = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool allianceScoreSpecified { get { return _allianceScore != null; } set { if (value == (_allianceScore == null)) _allianceScore = value ? this.allianceScore : (int?)null; } }
    private bool ShouldSerializeallianceScore() { return allianceScoreSpecified; }
    private void ResetallianceScore() { allianceScoreSpecified = false; }
    private int? _allianceTitle;
    /// <summary>
    /// allianceTitle is a bare int code whose valid values are not fixed in this class, and it
    /// reads as 0 when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"allianceTitle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int allianceTitle { get { return _allianceTitle ?? default(int); } set { _allianceTitle = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool allianceTitleSpecified { get { return _allianceTitle != null; } set { if (value == (_allianceTitle == null)) _allianceTitle = value ? this.allianceTitle : (int?)null; } }
    private bool ShouldSerializeallianceTitle() { return allianceTitleSpecified; }
    private void ResetallianceTitle() { allianceTitleSpecified = false; }
    /// <summary>
    /// This is a plain property without presence tracking, so a zero value cannot be told apart
    /// from a missing field after deserialization.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"allianceTotalContribution")]
    public int allianceTotalContribution { get; set; }
    private string _email;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string email { get { return _email ?? ""; } set { _email = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool emailSpecified { get { return _email != null; } set { if (value == (_email == null)) _email = value ? this.email : null; } }
    private bool ShouldSerializeemail() { return emailSpecified; }
    private void Resetemail() { emailSpecified = false; }
    private int? _icon;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int icon { get { return _icon ?? default(int); } set { _icon = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool iconSpecified { get { return _icon != null; } set { if (value == (_icon == null)) _icon = value ? this.icon : (int?)null; } }
    private bool ShouldSerializeicon() { return iconSpecified; }
    private void Reseticon() { iconSpecified = false; }
    private int? _id;
    /// <summary>
    /// id at tag 11 is a presence-tracked int. Reading it while idSpecified is false returns 0
    /// rather than failing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id { get { return _id ?? default(int); } set { _id = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool idSpecified { get { return _id != null; } set { if (value == (_id == null)) _id = value ? this.id : (int?)null; } }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    private bool? _isSetName;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"isSetName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isSetName { get { return _isSetName ?? default(bool); } set { _isSetName = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool isSetNameSpecified { get { return _isSetName != null; } set { if (value == (_isSetName == null)) _isSetName = value ? this.isSetName : (bool?)null; } }
    private bool ShouldSerializeisSetName() { return isSetNameSpecified; }
    private void ResetisSetName() { isSetNameSpecified = false; }
    /// <summary>
    /// lastLoginTime has no Specified flag, so an unsent value reads as 0; its unit and epoch are
    /// not fixed by this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, Name=@"lastLoginTime")]
    public long lastLoginTime { get; set; }
    private int? _level;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level { get { return _level ?? default(int); } set { _level = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool levelSpecified { get { return _level != null; } set { if (value == (_level == null)) _level = value ? this.level : (int?)null; } }
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }
    private string _name;
    /// <summary>
    /// name and sign share the empty-string fallback of allianceNick, so check nameSpecified before
    /// treating an empty name as unset.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name { get { return _name ?? ""; } set { _name = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool nameSpecified { get { return _name != null; } set { if (value == (_name == null)) _name = value ? this.name : null; } }
    private bool ShouldSerializename() { return nameSpecified; }
    private void Resetname() { nameSpecified = false; }
    private bool? _reg_finished;
    /// <summary>
    /// reg_finished and tutorial_finished read false both when sent as false and when absent; only
    /// their Specified flags tell those cases apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"reg_finished", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool reg_finished { get { return _reg_finished ?? default(bool); } set { _reg_finished = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool reg_finishedSpecified { get { return _reg_finished != null; } set { if (value == (_reg_finished == null)) _reg_finished = value ? this.reg_finished : (bool?)null; } }
    private bool ShouldSerializereg_finished() { return reg_finishedSpecified; }
    private void Resetreg_finished() { reg_finishedSpecified = false; }
    private int? _serverId;
    /// <summary>
    /// serverId is optional here, while the other messages carry a server id as a plain int; a
    /// missing value reads as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int serverId { get { return _serverId ?? default(int); } set { _serverId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool serverIdSpecified { get { return _serverId != null; } set { if (value == (_serverId == null)) _serverId = value ? this.serverId : (int?)null; } }
    private bool ShouldSerializeserverId() { return serverIdSpecified; }
    private void ResetserverId() { serverIdSpecified = false; }
    private string _sign;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sign { get { return _sign ?? ""; } set { _sign = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool signSpecified { get { return _sign != null; } set { if (value == (_sign == null)) _sign = value ? this.sign : null; } }
    private bool ShouldSerializesign() { return signSpecified; }
    private void Resetsign() { signSpecified = false; }
    private bool? _tutorial_finished;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"tutorial_finished", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool tutorial_finished { get { return _tutorial_finished ?? default(bool); } set { _tutorial_finished = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool tutorial_finishedSpecified { get { return _tutorial_finished != null; } set { if (value == (_tutorial_finished == null)) _tutorial_finished = value ? this.tutorial_finished : (bool?)null; } }
    private bool ShouldSerializetutorial_finished() { return tutorial_finishedSpecified; }
    private void Resettutorial_finished() { tutorial_finishedSpecified = false; }
    private bool? _vip;
    /// <summary>
    /// vip is a presence-tracked bool, but vipLevel at tag 21 is a plain int, so a level of 0 and
    /// an absent level look the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"vip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool vip { get { return _vip ?? default(bool); } set { _vip = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool vipSpecified { get { return _vip != null; } set { if (value == (_vip == null)) _vip = value ? this.vip : (bool?)null; } }
    private bool ShouldSerializevip() { return vipSpecified; }
    private void Resetvip() { vipSpecified = false; }
    [global::ProtoBuf.ProtoMember(21, Name=@"vipLevel")]
    public int vipLevel { get; set; }
    /// <summary>
    /// Holds, on demand, the fields whose tags this class does not declare, so they are written
    /// back unchanged if the message is re-serialized.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
