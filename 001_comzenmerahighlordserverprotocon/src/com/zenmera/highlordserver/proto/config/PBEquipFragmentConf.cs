/*
 * Fragment config record that links its own gid to an equipment gid through equipGid, plus a count
 * and two text keys. All are plain auto-properties serialized by protobuf-net.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBEquipFragmentConf")]
  public class PBEquipFragmentConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds a gid value of the kind PBEquipConf declares at its field 7. The link is by value
    /// only, and nothing in this message resolves it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"equipGid")]
    public int equipGid { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"info")]
    public string info { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"synthesisCount")]
    public int synthesisCount { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
