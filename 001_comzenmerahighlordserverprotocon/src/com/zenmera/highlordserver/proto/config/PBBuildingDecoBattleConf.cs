/*
 * Protobuf message holding two int lists, abilities and abilityValues, and used as the building
 * message's single decoBattleConf.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBBuildingDecoBattleConf")]
  public class PBBuildingDecoBattleConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The two lists are separate repeated fields; this type does not check that they have equal
    /// lengths.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"abilities")]
    public global::System.Collections.Generic.List<int> abilities { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"abilityValues")]
    public global::System.Collections.Generic.List<int> abilityValues { get; } = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
