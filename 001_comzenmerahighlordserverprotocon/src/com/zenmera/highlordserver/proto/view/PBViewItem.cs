/*
 * Describes one inventory item as a protobuf-net message. It holds an active marker, count, int
 * gid, long id, remaining time and an order value at tags 1 to 6.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewItem")]
  public class PBViewItem : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"active")]
    public int active { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"count")]
    public int count { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"id")]
    public long id { get; set; }
    /// <summary>
    /// A plain int with no presence flag, so a remaining time of 0 is omitted with default settings
    /// and reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"leftTime")]
    public int leftTime { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"order")]
    public int order { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
