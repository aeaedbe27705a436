/*
 * Carries one reward entry as a protobuf-net message, with count, id, level, type and fromHero as
 * tags 1 to 5. None of them tracks presence, so any field left unset reads as zero or false. The
 * type field is a bare int whose codes are not defined here.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserReward")]
  public class PBViewUserReward : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"count")]
    public int count { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"id")]
    public long id { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"level")]
    public int level { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"type")]
    public int type { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"fromHero")]
    public bool fromHero { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
