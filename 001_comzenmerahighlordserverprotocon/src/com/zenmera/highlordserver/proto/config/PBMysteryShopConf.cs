/*
 * Holds one mystery-shop configuration row as a protobuf message with five integer fields on wire
 * tags 1 to 5. An extension store keeps any unrecognised fields met during decoding, so they are
 * written back when the object is encoded again.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBMysteryShopConf")]
  public class PBMysteryShopConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tag numbers identify fields on the wire, not property names or declaration order, so
    /// changing a number breaks reading data already encoded.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"altarCount")]
    public int altarCount { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"itemCount")]
    public int itemCount { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"itemGid")]
    public int itemGid { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"itemLevel")]
    public int itemLevel { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
