/*
 * Describes one tech entry as a protobuf-net message: two strings, an int id and an ordered list
 * of PBTechLevelConf entries, one embedded message per element.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBTechConf")]
  public class PBTechConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"desc")]
    public string desc { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    /// <summary>
    /// Never null; element order matches wire order, so any per-level lookup by index relies on the
    /// writer's order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"levelConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTechLevelConf> levelConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTechLevelConf>();
    [global::ProtoBuf.ProtoMember(4, Name=@"name")]
    public string name { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
