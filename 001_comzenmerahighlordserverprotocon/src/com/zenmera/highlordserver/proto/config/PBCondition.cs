/*
 * Protobuf message describing a comparison between a left and a right operand using a comparator
 * enum. Each side has four slots, an ability type, a double, an int and a PBConditionVar, and this
 * type does not say which slot applies, leaving that to the code that evaluates it.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBCondition")]
  public class PBCondition : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"comparator")]
    public com.zenmera.highlordserver.proto.config.ComparatorEnum comparator { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"leftAbility")]
    public com.zenmera.highlordserver.proto.config.PBAbilityType leftAbility { get; set; }
    /// <summary>
    /// leftDouble and leftInt are both stored, and nothing here keeps them consistent with each
    /// other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"leftDouble")]
    public double leftDouble { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"leftInt")]
    public int leftInt { get; set; }
    /// <summary>
    /// Since FixValue is 0 and a C# enum defaults to 0, an operand whose var enum was never set
    /// reads as FixValue.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"leftVarEnum")]
    public com.zenmera.highlordserver.proto.config.PBCondition.PBConditionVar leftVarEnum { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"rightAbility")]
    public com.zenmera.highlordserver.proto.config.PBAbilityType rightAbility { get; set; }
    /// <summary>
    /// The right operand mirrors the left field for field, using tags 6 to 9 where the left uses 2
    /// to 5.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"rightDouble")]
    public double rightDouble { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"rightInt")]
    public int rightInt { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"rightVarEnum")]
    public com.zenmera.highlordserver.proto.config.PBCondition.PBConditionVar rightVarEnum { get; set; }
    /// <summary>
    /// Values 0 to 13 are fixed by the ProtoEnum attributes and form the wire encoding, so existing
    /// numbers must not be reused or renumbered.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBConditionVar")]
    public enum PBConditionVar
    {
      [global::ProtoBuf.ProtoEnum(Name=@"FixValue", Value=0)]
      FixValue = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"TargetAttrPercent", Value=1)]
      TargetAttrPercent = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"TargetAttr", Value=2)]
      TargetAttr = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"TargetSpeFlag", Value=3)]
      TargetSpeFlag = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"Random", Value=4)]
      Random = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"AttackResult", Value=5)]
      AttackResult = 5,
      [global::ProtoBuf.ProtoEnum(Name=@"AttackType", Value=6)]
      AttackType = 6,
      [global::ProtoBuf.ProtoEnum(Name=@"CanRush", Value=7)]
      CanRush = 7,
      [global::ProtoBuf.ProtoEnum(Name=@"SourceAttrPercent", Value=8)]
      SourceAttrPercent = 8,
      [global::ProtoBuf.ProtoEnum(Name=@"TargetRank", Value=9)]
      TargetRank = 9,
      [global::ProtoBuf.ProtoEnum(Name=@"SourceRank", Value=10)]
      SourceRank = 10,
      [global::ProtoBuf.ProtoEnum(Name=@"SourceSpeFlag", Value=11)]
      SourceSpeFlag = 11,
      [global::ProtoBuf.ProtoEnum(Name=@"Distance", Value=12)]
      Distance = 12,
      [global::ProtoBuf.ProtoEnum(Name=@"IsEnemy", Value=13)]
      IsEnemy = 13
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
