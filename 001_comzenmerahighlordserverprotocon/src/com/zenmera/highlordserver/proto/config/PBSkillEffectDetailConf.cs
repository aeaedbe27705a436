/*
 * Holds one visual effect entry for a skill as a protobuf message, listed in
 * PBSkillConf.effectDetailList. It carries a bone name, a follow flag, a start delay, an effect
 * name, an integer start position on X, Y and Z, and a survival time.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBSkillEffectDetailConf")]
  public class PBSkillEffectDetailConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"boneName")]
    public string boneName { get; set; }
    /// <summary>
    /// Plain bool, so false and absent read the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"followPoint")]
    public bool followPoint { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"startDelay")]
    public float startDelay { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"startEffectName")]
    public string startEffectName { get; set; }
    /// <summary>
    /// Start position components are ints here, while PBSkillConf keeps its weapon start positions
    /// as float lists.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"startPositionX")]
    public int startPositionX { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"startPositionY")]
    public int startPositionY { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"startPositionZ")]
    public int startPositionZ { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"survivalTime")]
    public float survivalTime { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
