/*
 * Protobuf message for one building type, combining layout data (width, height, category, display
 * order, build camera) with several per-level lists for upgrades, production, population, build
 * counts, golden mine and wall settings, plus one optional decoration battle message. Most element
 * types shown carry their own level or user-level field, so those lists are meant to be read by
 * content, not by position.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBBuildingConf")]
  public class PBBuildingConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"category")]
    public int category { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"countConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBBuildingCountConf> countConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBBuildingCountConf>();
    /// <summary>
    /// A single nested message, unlike the lists around it: it stays null when the data has none,
    /// so readers must check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"decoBattleConf")]
    public com.zenmera.highlordserver.proto.config.PBBuildingDecoBattleConf decoBattleConf { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"descId")]
    public string descId { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"disOrder")]
    public int disOrder { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"gId")]
    public int gId { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"goldenMineConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBGoldenMineConf> goldenMineConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBGoldenMineConf>();
    [global::ProtoBuf.ProtoMember(8, Name=@"height")]
    public int height { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"nameId")]
    public string nameId { get; set; }
    /// <summary>
    /// Each element pairs a level with a popCount.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, Name=@"poplationConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBBuildingPopulationConf> poplationConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBBuildingPopulationConf>();
    [global::ProtoBuf.ProtoMember(12, Name=@"productionConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBBuildingProductionConf> productionConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBBuildingProductionConf>();
    /// <summary>
    /// Each upgrade entry holds its own level, costs and time; nothing here sorts the list, so the
    /// order is whatever the data supplied.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, Name=@"upgradeConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBBuildingUpgradeConf> upgradeConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBBuildingUpgradeConf>();
    /// <summary>
    /// Wall settings list, where each element carries only a level field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, Name=@"wallConf")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBCastleWallConf> wallConf { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBCastleWallConf>();
    [global::ProtoBuf.ProtoMember(15, Name=@"width")]
    public int width { get; set; }
    /// <summary>
    /// buildCamera holds tag 16 after width at 15, so any new field needs a tag above 16.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, Name=@"buildCamera")]
    public int buildCamera { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
