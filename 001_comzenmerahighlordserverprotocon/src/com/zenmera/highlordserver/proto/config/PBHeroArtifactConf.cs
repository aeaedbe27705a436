/*
 * Holds one hero artifact configuration record as a protobuf message that protobuf-net reads and
 * writes by the tag number on each member. Every field is optional. Each value sits in a nullable
 * backing field, and the public property hides that null behind a default. A companion Specified
 * flag reports whether the value was ever set. The private ShouldSerialize and Reset methods let
 * the serializer skip or clear each member by that same flag, and fields with tags the class does
 * not declare are kept in the extension object.
 */
namespace com.zenmera.highlordserver.proto.config
{
  /// <summary>
  /// ProtoContract makes protobuf-net map this class by its members' tag numbers, not by
  /// declaration order. Serializable also admits it to .NET runtime serialization.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBHeroArtifactConf")]
  public class PBHeroArtifactConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null means the field was absent or cleared. The getter turns null into an empty string, so
    /// callers read the same value either way and need discriptionIdSpecified to tell the two cases
    /// apart.
    /// </summary>
    private string _discriptionId;
    /// <summary>
    /// Tag 7 identifies this value in the encoded data whatever its position in the class. Members
    /// are declared in name order while tags run 1 to 8, and renumbering a tag would make existing
    /// encoded records land in a different member.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"discriptionId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string discriptionId { get { return _discriptionId ?? ""; } set { _discriptionId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool discriptionIdSpecified { get { return _discriptionId != null; } set { if (value == (_discriptionId == null)) _discriptionId = value ? this.discriptionId : null; } }
    /// <summary>
    /// protobuf-net finds ShouldSerialize and Reset methods by their name pattern even when they
    /// are private. The member is therefore written only while its backing field is non-null, and a
    /// reset returns it to null.
    /// </summary>
    private bool ShouldSerializediscriptionId() { return discriptionIdSpecified; }
    private void ResetdiscriptionId() { discriptionIdSpecified = false; }
    private int? _gid;
    /// <summary>
    /// TwosComplement writes the int as a plain varint. A negative gid therefore takes ten bytes on
    /// the wire, while non-negative values stay short.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gid { get { return _gid ?? default(int); } set { _gid = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool gidSpecified { get { return _gid != null; } set { if (value == (_gid == null)) _gid = value ? this.gid : (int?)null; } }
    private bool ShouldSerializegid() { return gidSpecified; }
    private void Resetgid() { gidSpecified = false; }
    private int? _heroId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int heroId { get { return _heroId ?? default(int); } set { _heroId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool heroIdSpecified { get { return _heroId != null; } set { if (value == (_heroId == null)) _heroId = value ? this.heroId : (int?)null; } }
    private bool ShouldSerializeheroId() { return heroIdSpecified; }
    private void ResetheroId() { heroIdSpecified = false; }
    private int? _heroSkillId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"heroSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int heroSkillId { get { return _heroSkillId ?? default(int); } set { _heroSkillId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool heroSkillIdSpecified { get { return _heroSkillId != null; } set { if (value == (_heroSkillId == null)) _heroSkillId = value ? this.heroSkillId : (int?)null; } }
    private bool ShouldSerializeheroSkillId() { return heroSkillIdSpecified; }
    private void ResetheroSkillId() { heroSkillIdSpecified = false; }
    private int? _itemExtraPassiveSkillId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"itemExtraPassiveSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemExtraPassiveSkillId { get { return _itemExtraPassiveSkillId ?? default(int); } set { _itemExtraPassiveSkillId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool itemExtraPassiveSkillIdSpecified { get { return _itemExtraPassiveSkillId != null; } set { if (value == (_itemExtraPassiveSkillId == null)) _itemExtraPassiveSkillId = value ? this.itemExtraPassiveSkillId : (int?)null; } }
    private bool ShouldSerializeitemExtraPassiveSkillId() { return itemExtraPassiveSkillIdSpecified; }
    private void ResetitemExtraPassiveSkillId() { itemExtraPassiveSkillIdSpecified = false; }
    private int? _itemId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId { get { return _itemId ?? default(int); } set { _itemId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool itemIdSpecified { get { return _itemId != null; } set { if (value == (_itemId == null)) _itemId = value ? this.itemId : (int?)null; } }
    private bool ShouldSerializeitemId() { return itemIdSpecified; }
    private void ResetitemId() { itemIdSpecified = false; }
    private int? _itemSkillId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"itemSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemSkillId { get { return _itemSkillId ?? default(int); } set { _itemSkillId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool itemSkillIdSpecified { get { return _itemSkillId != null; } set { if (value == (_itemSkillId == null)) _itemSkillId = value ? this.itemSkillId : (int?)null; } }
    private bool ShouldSerializeitemSkillId() { return itemSkillIdSpecified; }
    private void ResetitemSkillId() { itemSkillIdSpecified = false; }
    private string _nameId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"nameId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string nameId { get { return _nameId ?? ""; } set { _nameId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool nameIdSpecified { get { return _nameId != null; } set { if (value == (_nameId == null)) _nameId = value ? this.nameId : null; } }
    private bool ShouldSerializenameId() { return nameIdSpecified; }
    private void ResetnameId() { nameIdSpecified = false; }
    /// <summary>
    /// Keeps fields read from the wire whose tags this class does not declare, so that writing the
    /// object again carries them along. It stays null until something asks for it with
    /// createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, reachable only through IExtensible. The shared helper
    /// creates the store lazily through the ref parameter.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
