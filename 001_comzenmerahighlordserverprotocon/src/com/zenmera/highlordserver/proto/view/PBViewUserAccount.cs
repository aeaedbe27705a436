/*
 * Carries an account record as a protobuf-net message of seven fields. Every field is a plain
 * property with no presence tracking, so after a round trip a zero, false or null value reads the
 * same as an absent one.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserAccount")]
  public class PBViewUserAccount : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"accountName")]
    public string accountName { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"email")]
    public string email { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"id")]
    public long id { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"lastServerId")]
    public int lastServerId { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"lastUserName")]
    public string lastUserName { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"password")]
    public string password { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"reg_finished")]
    public bool reg_finished { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Hands protobuf-net the extension store, created on demand when createIfMissing is true,
    /// which keeps fields with unknown tags so they survive re-serialization.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
