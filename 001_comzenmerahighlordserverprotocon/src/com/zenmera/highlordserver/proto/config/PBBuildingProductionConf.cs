/*
 * Protobuf message for one production option at a building level: the building level, a production
 * id and production level, a cost list of reward view entries and a float time.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBBuildingProductionConf")]
  public class PBBuildingProductionConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"buildingLevel")]
    public int buildingLevel { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"cost")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> cost { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMember(3, Name=@"productionId")]
    public int productionId { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"productionLevel")]
    public int productionLevel { get; set; }
    /// <summary>
    /// useTime is a float here but a long in the upgrade message, so code moving a value between
    /// them has to handle fractions and range on its own.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"useTime")]
    public float useTime { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
