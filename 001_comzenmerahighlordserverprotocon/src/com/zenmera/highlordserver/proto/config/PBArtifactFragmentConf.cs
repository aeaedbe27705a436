/*
 * Protobuf message for one artifact fragment: its gid, a cut id, display text fields (desc, name,
 * nameId), an icon and an int synthesisArtifactGid.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBArtifactFragmentConf")]
  public class PBArtifactFragmentConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Every id here is a plain int that reads as zero when its field is absent, so after
    /// deserialization an id of zero cannot be told apart from a missing one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"cutId")]
    public int cutId { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"desc")]
    public string desc { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"icon")]
    public string icon { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"synthesisArtifactGid")]
    public int synthesisArtifactGid { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
