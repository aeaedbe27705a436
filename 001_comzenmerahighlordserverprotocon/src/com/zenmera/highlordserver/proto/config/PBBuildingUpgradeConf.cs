/*
 * Protobuf message for one building upgrade step: its level, required user level, cost list, time,
 * sell gold, soldier production count and art references (icon, model, texture, effect).
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBBuildingUpgradeConf")]
  public class PBBuildingUpgradeConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"cost")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> cost { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMember(2, Name=@"effect")]
    public string effect { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"icon")]
    public string icon { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"level")]
    public int level { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"model")]
    public string model { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"produceSoldierCount")]
    public int produceSoldierCount { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"sellGold")]
    public int sellGold { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"userLevel")]
    public int userLevel { get; set; }
    /// <summary>
    /// useTime is a 64-bit long, unlike the float time in the production message; changing it to a
    /// float would change its wire type and make existing data unreadable.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"useTime")]
    public long useTime { get; set; }
    /// <summary>
    /// texture holds tag 10, so the next free tag is 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"texture")]
    public string texture { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
