/*
 * Protobuf container message whose only content is the nested PBTechTarget enum; the message
 * itself carries no fields.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBBattleEnum")]
  public class PBBattleEnum : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// PBTechTarget declares no members, so any value it holds is an unnamed number.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBTechTarget")]
    public enum PBTechTarget
    {
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
