/*
 * Reports one raid instance as three independent int fields, each reading 0 when not sent.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewSingleRaidInstance")]
  public class PBViewSingleRaidInstance : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nothing in this class keeps playCount at or below maxCount.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"maxCount")]
    public int maxCount { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"playCount")]
    public int playCount { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"type")]
    public int type { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
