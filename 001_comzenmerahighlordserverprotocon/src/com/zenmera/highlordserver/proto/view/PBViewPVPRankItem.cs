/*
 * Carries one PvP ranking row as a flat protobuf message of five scalar fields. None has a
 * Specified flag, so an absent field looks the same as an explicit zero or null.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewPVPRankItem")]
  public class PBViewPVPRankItem : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Declared long, unlike the int fields below, so it is written as a 64-bit varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"id")]
    public long id { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"level")]
    public int level { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"score")]
    public int score { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"rank")]
    public int rank { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
