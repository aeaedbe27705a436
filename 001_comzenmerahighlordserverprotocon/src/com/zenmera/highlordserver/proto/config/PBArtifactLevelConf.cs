/*
 * Protobuf message for one artifact level: a list of attribute bonuses, the XP needed to level up,
 * a passive skill gid with its skill level, and the level number itself.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBArtifactLevelConf")]
  public class PBArtifactLevelConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"attrConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBArtifactAttrConf> attrConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBArtifactAttrConf>();
    [global::ProtoBuf.ProtoMember(2, Name=@"levelUpXp")]
    public int levelUpXp { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"passiveSkillGid")]
    public int passiveSkillGid { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"skillLevel")]
    public int skillLevel { get; set; }
    /// <summary>
    /// The level number holds tag 5, after the other fields, so tag order does not follow meaning;
    /// keep tag 5 if the property is moved or renamed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"level")]
    public int level { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
