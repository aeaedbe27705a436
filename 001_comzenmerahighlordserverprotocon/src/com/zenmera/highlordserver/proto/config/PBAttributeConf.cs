/*
 * Protobuf message for one attribute definition: an int gid, the attribute as a string, an icon
 * and a name id.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAttributeConf")]
  public class PBAttributeConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// attr is a plain string, not an enum, so nothing here checks its value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"attr")]
    public string attr { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"icon")]
    public string icon { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"nameId")]
    public string nameId { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
