/*
 * Describes a hero skill record as a protobuf message with plain int members and two repeated int
 * lists, passiveSkill and skillinfo. An absent scalar reads as 0.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBHeroSkillConf")]
  public class PBHeroSkillConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"maxStar")]
    public int maxStar { get; set; }
    /// <summary>
    /// The list is getter-only and created with the object, so it is never null and stays empty
    /// when no elements arrive under tag 3. skillinfo at tag 6 works the same way, and decoded
    /// elements are appended to whatever each list already holds.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"passiveSkill")]
    public global::System.Collections.Generic.List<int> passiveSkill { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(4, Name=@"skill0")]
    public int skill0 { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"skill0Lv")]
    public int skill0Lv { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"skillinfo")]
    public global::System.Collections.Generic.List<int> skillinfo { get; } = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
