/*
 * Flat protobuf message for one arena shop entry: the item given (item gid, count, level), a score
 * count, daily and total quantities, a user level and its own gid, all plain ints.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBArenaShopConf")]
  public class PBArenaShopConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tags 1 to 8 follow the field names alphabetically; a new field must take tag 9 or higher,
    /// because the existing tags identify the data on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"dailyQuantity")]
    public int dailyQuantity { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"itemCount")]
    public int itemCount { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"itemGid")]
    public int itemGid { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"itemLevel")]
    public int itemLevel { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"scoreCount")]
    public int scoreCount { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"totalQuantity")]
    public int totalQuantity { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"userLevel")]
    public int userLevel { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
