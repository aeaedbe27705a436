/*
 * Carries purchase counters for one gid as a protobuf-net message, with dailyCount, gid and
 * totalCount as tags 1 to 3. None has a presence flag, so a zero count cannot be told apart from
 * an unsent one.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserBuyRecord")]
  public class PBViewUserBuyRecord : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"dailyCount")]
    public int dailyCount { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"totalCount")]
    public int totalCount { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
