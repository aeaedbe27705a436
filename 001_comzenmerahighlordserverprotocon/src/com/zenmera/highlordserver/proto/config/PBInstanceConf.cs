/*
 * Holds one instance configuration record as a protobuf message. It combines plain int and string
 * settings, several repeated lists, a list of nested reward messages, and a nested enum that
 * selects the instance type. All scalars are plain members without Specified flags, so an absent
 * field reads as 0, null or the enum's zero member. Unknown tags are preserved in the extension
 * object.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBInstanceConf")]
  public class PBInstanceConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"diffCount")]
    public int diffCount { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"enterStage")]
    public int enterStage { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"gold")]
    public int gold { get; set; }
    /// <summary>
    /// Repeated ints kept alongside the scalar gold at tag 3. The getter-only list is never null,
    /// is empty when tag 4 is absent, and has decoded values appended to it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"golds")]
    public global::System.Collections.Generic.List<int> golds { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(5, Name=@"heroExp")]
    public int heroExp { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"instanceId")]
    public int instanceId { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"levelId")]
    public int levelId { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"levelIndex")]
    public int levelIndex { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"maxPlayCount")]
    public int maxPlayCount { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"minUserLevel")]
    public int minUserLevel { get; set; }
    [global::ProtoBuf.ProtoMember(11, Name=@"monsterIcon")]
    public string monsterIcon { get; set; }
    [global::ProtoBuf.ProtoMember(12, Name=@"monsterName")]
    public string monsterName { get; set; }
    [global::ProtoBuf.ProtoMember(13, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(14, Name=@"playerExp")]
    public int playerExp { get; set; }
    [global::ProtoBuf.ProtoMember(15, Name=@"refreshCount")]
    public int refreshCount { get; set; }
    /// <summary>
    /// revisionAtk and revisionHp are lists of floats, each element encoded as a 4-byte value.
    /// Nothing here ties their lengths to diffCount or to each other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, Name=@"revisionAtk")]
    public global::System.Collections.Generic.List<float> revisionAtk { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(17, Name=@"revisionHp")]
    public global::System.Collections.Generic.List<float> revisionHp { get; } = new global::System.Collections.Generic.List<float>();
    /// <summary>
    /// Each element is a nested message of type PBViewReward, decoded into a new object and added
    /// to the list in the order the elements arrive.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, Name=@"reward")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> reward { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMember(19, Name=@"scene")]
    public string scene { get; set; }
    [global::ProtoBuf.ProtoMember(20, Name=@"sceneColor")]
    public int sceneColor { get; set; }
    [global::ProtoBuf.ProtoMember(21, Name=@"staminaCost")]
    public int staminaCost { get; set; }
    /// <summary>
    /// When tag 22 is absent, the property stays at its default, the enum member with value 0,
    /// which is Normal.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22, Name=@"type")]
    public com.zenmera.highlordserver.proto.config.PBInstanceConf.PBInstanceType type { get; set; }
    [global::ProtoBuf.ProtoMember(23, Name=@"wallHp")]
    public int wallHp { get; set; }
    [global::ProtoBuf.ProtoContract(Name=@"PBInstanceType")]
    public enum PBInstanceType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"Normal", Value=0)]
      Normal = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"Elite", Value=1)]
      Elite = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"Scenario", Value=2)]
      Scenario = 2
    }
    /// <summary>
    /// Keeps undeclared fields so that they survive a read and write cycle. It is created on demand
    /// through the explicit IExtensible method.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
