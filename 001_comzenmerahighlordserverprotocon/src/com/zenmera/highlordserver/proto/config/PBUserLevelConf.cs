/*
 * Describes one user-level record as a protobuf-net message: sixteen ints, one string and a
 * repeated list of PBViewReward rewards, numbered 1 to 18. Every scalar is a plain property, so
 * unlike the optional fields in PBStoreConf, an absent value simply reads as 0 or null.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBUserLevelConf")]
  public class PBUserLevelConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The int fields use protobuf-net's default varint encoding, so a negative value costs ten
    /// bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"battleCount")]
    public int battleCount { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"equipLevelLimit")]
    public int equipLevelLimit { get; set; }
    /// <summary>
    /// Null when absent, not an empty string.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"functionId")]
    public string functionId { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"gemLevelLimit")]
    public int gemLevelLimit { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"heroUpgradeLimit")]
    public int heroUpgradeLimit { get; set; }
    /// <summary>
    /// Never null; incoming rewards are appended in wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"levelUpRewards")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> levelUpRewards { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMember(7, Name=@"rewardPower")]
    public int rewardPower { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"rewardStamina")]
    public int rewardStamina { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"userLevel")]
    public int userLevel { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"wallHp")]
    public int wallHp { get; set; }
    [global::ProtoBuf.ProtoMember(11, Name=@"activeCount")]
    public int activeCount { get; set; }
    [global::ProtoBuf.ProtoMember(12, Name=@"energy")]
    public int energy { get; set; }
    [global::ProtoBuf.ProtoMember(13, Name=@"stamina")]
    public int stamina { get; set; }
    /// <summary>
    /// Fields 14 to 17 are four separate ints; the type never checks that the right-top corner lies
    /// above and to the right of the left-down one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, Name=@"battleRightTopY")]
    public int battleRightTopY { get; set; }
    [global::ProtoBuf.ProtoMember(15, Name=@"battleRightTopX")]
    public int battleRightTopX { get; set; }
    [global::ProtoBuf.ProtoMember(16, Name=@"battleLeftDownY")]
    public int battleLeftDownY { get; set; }
    [global::ProtoBuf.ProtoMember(17, Name=@"battleLeftDownX")]
    public int battleLeftDownX { get; set; }
    [global::ProtoBuf.ProtoMember(18, Name=@"xp")]
    public int xp { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
