/*
 * Effect display config with one bool, three ints and string names. Protobuf-net serializes them
 * as plain auto-properties, so their defaults are indistinguishable from an absent field.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBFlagEffectConf")]
  public class PBFlagEffectConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"effectName")]
    public string effectName { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"effectSpecialShow")]
    public int effectSpecialShow { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"flagNO")]
    public int flagNO { get; set; }
    /// <summary>
    /// A bool is encoded as a varint 0 or 1, and false is also what an absent field reads as.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"followBone")]
    public bool followBone { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"mountType")]
    public int mountType { get; set; }
    /// <summary>
    /// Kept as an int rather than an enum, so any integer in the data is accepted without checking.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"offsetIgnoreType")]
    public int offsetIgnoreType { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"showStringID")]
    public string showStringID { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
