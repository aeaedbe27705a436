/*
 * Describes one warrior level as a protobuf-net message: six float stats and two ints for a skill
 * and its level, numbered 1 to 8; it is the element type of PBWarriorConf.warriorLevel.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBWarriorLevelConf")]
  public class PBWarriorLevelConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"ap")]
    public float ap { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"attack")]
    public float attack { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"hp")]
    public float hp { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"magicArmor")]
    public float magicArmor { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"physicalArmor")]
    public float physicalArmor { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"powerRank")]
    public float powerRank { get; set; }
    /// <summary>
    /// skill0 and skill0Lv are plain ints, so an absent skill reads as 0 and cannot be told apart
    /// from a skill whose value is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"skill0")]
    public int skill0 { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"skill0Lv")]
    public int skill0Lv { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
