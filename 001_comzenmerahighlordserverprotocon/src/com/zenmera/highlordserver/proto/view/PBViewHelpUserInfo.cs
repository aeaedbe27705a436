/*
 * Carries two counters as a protobuf-net message: how often a user helped others and how often
 * they were helped.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewHelpUserInfo")]
  public class PBViewHelpUserInfo : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"helpCount")]
    public int helpCount { get; set; }
    /// <summary>
    /// Tag 2 is independent of helpCount; either can be 0 and then reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"beHelpedCount")]
    public int beHelpedCount { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
