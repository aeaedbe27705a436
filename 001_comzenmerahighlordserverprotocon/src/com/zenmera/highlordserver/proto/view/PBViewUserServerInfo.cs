/*
 * Pairs an email and a user name with a numeric server id as a protobuf-net message. The strings
 * are plain auto properties with no fallback, so they read as null when the message did not carry
 * them.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserServerInfo")]
  public class PBViewUserServerInfo : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"email")]
    public string email { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"serverIdInt")]
    public int serverIdInt { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"userName")]
    public string userName { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
