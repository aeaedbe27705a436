/*
 * Describes one artifact as a protobuf-net message: int gid, owning hero id, own id, level, owner
 * user id and xp. The same record type appears standalone and inside heroes.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewHeroArtifact")]
  public class PBViewHeroArtifact : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"heroId")]
    public long heroId { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"id")]
    public long id { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"level")]
    public int level { get; set; }
    /// <summary>
    /// Declared as int while heroId and id are long, so it is written as a 32-bit varint value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"userId")]
    public int userId { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"xp")]
    public int xp { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
