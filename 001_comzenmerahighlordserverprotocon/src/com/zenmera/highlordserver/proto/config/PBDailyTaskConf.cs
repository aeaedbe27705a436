/*
 * Holds one daily task config record as a protobuf-net message: a nested condition message, ids,
 * text keys and a reward list. Any wire field whose number this class does not declare is kept in
 * the extension object and written back on serialization.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBDailyTaskConf")]
  public class PBDailyTaskConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"condition")]
    public com.zenmera.highlordserver.proto.config.PBTaskConditionConf condition { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"targetDesc")]
    public string targetDesc { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"taskIcon")]
    public string taskIcon { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"taskLink")]
    public int taskLink { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"rewards")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> rewards { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
