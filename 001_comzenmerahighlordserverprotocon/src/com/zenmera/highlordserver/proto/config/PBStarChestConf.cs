/*
 * Holds three tiers of a star chest as a protobuf message. For each of tiers 0, 1 and 2 there is
 * an optional hasLevelN flag and a levelNReward list of PBViewReward, plus an instanceId. Each
 * flag keeps presence in a nullable bool, so a flag sent as false can be told apart from one never
 * sent, and protobuf-net writes it only while present through ShouldSerializehasLevelN. Nothing
 * here links a flag to its reward list: a tier can carry rewards while its flag is false or unset.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBStarChestConf")]
  public class PBStarChestConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Has three states: null for absent, false and true. The getter folds null into false.
    /// </summary>
    private bool? _hasLevel0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hasLevel0", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasLevel0 { get { return _hasLevel0 ?? default(bool); } set { _hasLevel0 = value; } }
    /// <summary>
    /// Example: with the field unset, hasLevel0Specified and hasLevel0 both read false. After
    /// decoding data with tag 1 sent as false, hasLevel0 still reads false but hasLevel0Specified
    /// reads true.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasLevel0Specified { get { return _hasLevel0 != null; } set { if (value == (_hasLevel0 == null)) _hasLevel0 = value ? this.hasLevel0 : (bool?)null; } }
    /// <summary>
    /// Tag 1 is written only while hasLevel0Specified is true.
    /// </summary>
    private bool ShouldSerializehasLevel0() { return hasLevel0Specified; }
    /// <summary>
    /// Clears the flag back to absent by nulling the backing field through the Specified setter.
    /// </summary>
    private void ResethasLevel0() { hasLevel0Specified = false; }
    /// <summary>
    /// Tier 1 uses the same three-state pattern on tag 2.
    /// </summary>
    private bool? _hasLevel1;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hasLevel1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasLevel1 { get { return _hasLevel1 ?? default(bool); } set { _hasLevel1 = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasLevel1Specified { get { return _hasLevel1 != null; } set { if (value == (_hasLevel1 == null)) _hasLevel1 = value ? this.hasLevel1 : (bool?)null; } }
    private bool ShouldSerializehasLevel1() { return hasLevel1Specified; }
    private void ResethasLevel1() { hasLevel1Specified = false; }
    /// <summary>
    /// Tier 2 uses the same three-state pattern on tag 3.
    /// </summary>
    private bool? _hasLevel2;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hasLevel2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasLevel2 { get { return _hasLevel2 ?? default(bool); } set { _hasLevel2 = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasLevel2Specified { get { return _hasLevel2 != null; } set { if (value == (_hasLevel2 == null)) _hasLevel2 = value ? this.hasLevel2 : (bool?)null; } }
    private bool ShouldSerializehasLevel2() { return hasLevel2Specified; }
    private void ResethasLevel2() { hasLevel2Specified = false; }
    /// <summary>
    /// Plain int that reads 0 when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"instanceId")]
    public int instanceId { get; set; }
    /// <summary>
    /// Rewards for tier 0. The lists are never null, so a tier with no rewards shows as an empty
    /// list, and decoding appends to what is already there.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"level0Reward")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> level0Reward { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMember(6, Name=@"level1Reward")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> level1Reward { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMember(7, Name=@"level2Reward")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> level2Reward { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    /// <summary>
    /// Unknown tags from decoded chest data are kept here so that re-encoding preserves them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
