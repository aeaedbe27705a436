/*
 * A single global settings message: a repeated int list plus twenty-one scalar fields for level
 * gates, item and shop gids, counts and timing values. All scalars are plain auto-properties, so
 * an unset value reads as 0 or null and cannot be told apart from an explicit 0. Field numbers 1
 * to 22 are the wire contract: properties may be reordered, but numbers must not be reused or
 * changed.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBGlobalConf")]
  public class PBGlobalConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"starChestOpenCounts")]
    public global::System.Collections.Generic.List<int> starChestOpenCounts { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"customerServiceUrl")]
    public string customerServiceUrl { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"sweepItemId")]
    public int sweepItemId { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"sweepItemShopGid")]
    public int sweepItemShopGid { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"sweepOpenLevel")]
    public int sweepOpenLevel { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"sweepDefaultCount")]
    public int sweepDefaultCount { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"staminaItemId")]
    public int staminaItemId { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"staminaItemShopGid")]
    public int staminaItemShopGid { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"instanceResetItemId")]
    public int instanceResetItemId { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"rookieProtectEndLevel")]
    public int rookieProtectEndLevel { get; set; }
    [global::ProtoBuf.ProtoMember(11, Name=@"arenaPVPHeroXp")]
    public int arenaPVPHeroXp { get; set; }
    [global::ProtoBuf.ProtoMember(12, Name=@"grabOpenLevel")]
    public int grabOpenLevel { get; set; }
    [global::ProtoBuf.ProtoMember(13, Name=@"grabCostPower")]
    public int grabCostPower { get; set; }
    /// <summary>
    /// Start and end are stored as raw ints, and nothing in this class relates them to each other
    /// or converts them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, Name=@"grabProtectStartTime")]
    public int grabProtectStartTime { get; set; }
    [global::ProtoBuf.ProtoMember(15, Name=@"grabProtectEndTime")]
    public int grabProtectEndTime { get; set; }
    /// <summary>
    /// An int in whatever unit the data uses, like staminaRecoverTime at field 17. This class does
    /// no conversion.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, Name=@"powerRecoverTime")]
    public int powerRecoverTime { get; set; }
    [global::ProtoBuf.ProtoMember(17, Name=@"staminaRecoverTime")]
    public int staminaRecoverTime { get; set; }
    [global::ProtoBuf.ProtoMember(18, Name=@"dailyTaskOpenLevel")]
    public int dailyTaskOpenLevel { get; set; }
    [global::ProtoBuf.ProtoMember(19, Name=@"pvpLevel")]
    public int pvpLevel { get; set; }
    [global::ProtoBuf.ProtoMember(20, Name=@"mysteryMojoCount")]
    public int mysteryMojoCount { get; set; }
    [global::ProtoBuf.ProtoMember(21, Name=@"mysteryItemGid")]
    public int mysteryItemGid { get; set; }
    [global::ProtoBuf.ProtoMember(22, Name=@"shopMaxBuyCount")]
    public int shopMaxBuyCount { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
