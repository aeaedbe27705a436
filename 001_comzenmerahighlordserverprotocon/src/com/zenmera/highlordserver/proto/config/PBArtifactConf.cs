/*
 * Protobuf message for one artifact: gid, buy price, icon, info and name text, quality, a show
 * level, its per-level settings and a list of fragment ids tied to synthesis.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBArtifactConf")]
  public class PBArtifactConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"buyPrice")]
    public int buyPrice { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"icon")]
    public string icon { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"info")]
    public string info { get; set; }
    /// <summary>
    /// Despite the name this is a plain list of level messages, not a map, so a lookup by level has
    /// to scan it or build its own index, and duplicate levels are not rejected here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"levelConfMap")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBArtifactLevelConf> levelConfMap { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBArtifactLevelConf>();
    [global::ProtoBuf.ProtoMember(6, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"quality")]
    public int quality { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"showLevel")]
    public int showLevel { get; set; }
    /// <summary>
    /// Repeated int field of fragment ids that keeps the order and any duplicates exactly as
    /// received.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"synthesisFragments")]
    public global::System.Collections.Generic.List<int> synthesisFragments { get; } = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
