/*
 * Protobuf message for one alliance technology level: a description id, an icon, and two separate
 * cost lists of reward view entries named for the alliance and for the user.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceTechLevelConf")]
  public class PBAllianceTechLevelConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Both cost lists reuse the reward view message type from the view namespace, and an empty
    /// list reads the same as a list that was never sent, since both start out pre-created and
    /// empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"allianceResearchCosts")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> allianceResearchCosts { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMember(2, Name=@"descId")]
    public string descId { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"icon")]
    public string icon { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"userResearchCosts")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> userResearchCosts { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
