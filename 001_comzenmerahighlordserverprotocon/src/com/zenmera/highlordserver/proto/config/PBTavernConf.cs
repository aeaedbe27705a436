/*
 * Holds a protobuf-net tavern record: a level, a daily count cap and two PBViewReward messages,
 * cost and tenCost, each embedded whole.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBTavernConf")]
  public class PBTavernConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Reference-typed message field: it stays null when absent, so code reading cost or tenCost
    /// must allow for null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"cost")]
    public com.zenmera.highlordserver.proto.view.PBViewReward cost { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"level")]
    public int level { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"maxDailyCount")]
    public int maxDailyCount { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"tenCost")]
    public com.zenmera.highlordserver.proto.view.PBViewReward tenCost { get; set; }
    [global::ProtoBuf.ProtoContract(Name=@"PBConfRecruitType")]
    public enum PBConfRecruitType
    {
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
