/*
 * Describes a reward with two optional int fields, count and level, that track presence, plus a
 * plain int type. Presence lives in the nullable backing fields. The Specified properties and
 * ShouldSerialize methods read those fields, so protobuf-net writes count or level only when set.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewReward")]
  public class PBViewReward : global::ProtoBuf.IExtensible
  {
    private int? _count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count { get { return _count ?? default(int); } set { _count = value; } }
    /// <summary>
    /// The setter acts only when presence would change. Setting true on an unset count stores 0
    /// explicitly, so 0 is then serialized. Setting false clears count to null. Any other call does
    /// nothing, so true on count = 5 keeps 5.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool countSpecified { get { return _count != null; } set { if (value == (_count == null)) _count = value ? this.count : (int?)null; } }
    private bool ShouldSerializecount() { return countSpecified; }
    private void Resetcount() { countSpecified = false; }
    private int? _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level { get { return _level ?? default(int); } set { _level = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool levelSpecified { get { return _level != null; } set { if (value == (_level == null)) _level = value ? this.level : (int?)null; } }
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }
    /// <summary>
    /// There is no nullable backing here, so type cannot report whether it was sent, and an absent
    /// value reads as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"type")]
    public int type { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
