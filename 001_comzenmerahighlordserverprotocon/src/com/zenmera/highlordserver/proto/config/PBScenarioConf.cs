namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBScenarioConf")]
  public class PBScenarioConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"PBGamePointType")]
    public enum PBGamePointType
    {
    }
    [global::ProtoBuf.ProtoContract(Name=@"PBInterlocutorType")]
    public enum PBInterlocutorType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_NPC", Value=0)]
      TYPE_NPC = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_PLAYER", Value=1)]
      TYPE_PLAYER = 1
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
