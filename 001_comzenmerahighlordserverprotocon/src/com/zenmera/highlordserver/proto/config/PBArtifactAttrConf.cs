/*
 * Protobuf message pairing an attribute type, held as a string, with a float extra value; artifact
 * level messages keep lists of these.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBArtifactAttrConf")]
  public class PBArtifactAttrConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"attrType")]
    public string attrType { get; set; }
    /// <summary>
    /// Stored as a 32-bit float, so values keep only about seven significant digits.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"extra")]
    public float extra { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
