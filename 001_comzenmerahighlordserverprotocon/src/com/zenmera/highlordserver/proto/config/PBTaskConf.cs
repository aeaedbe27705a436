/*
 * Describes one task as a protobuf-net message: a repeated list of PBTaskConditionConf entries, an
 * int id and link, three string fields and a repeated list of PBViewReward rewards. Each condition
 * travels as its own embedded message.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBTaskConf")]
  public class PBTaskConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Never null; each condition read is appended in wire order, so merging into an existing
    /// object adds to the old entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"conditionList")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTaskConditionConf> conditionList { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBTaskConditionConf>();
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    /// <summary>
    /// Strings stay null when absent from the input, not empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"icon")]
    public string icon { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"targetDescId")]
    public string targetDescId { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"taskLink")]
    public int taskLink { get; set; }
    /// <summary>
    /// Independent of conditionList; nothing pairs rewards with conditions by index.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"rewards")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> rewards { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
