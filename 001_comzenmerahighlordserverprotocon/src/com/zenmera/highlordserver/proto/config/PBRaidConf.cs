/*
 * Describes one raid as a protobuf message. It holds text-key strings for the name, description,
 * open time and each difficulty label, integer ids, type and stamina cost, and a nested list of
 * PBRaidLevelConf entries under tag 6. Values arrive only through decoding or the setters.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRaidConf")]
  public class PBRaidConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// String fields stay null, not empty, when they are absent from decoded data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"descriptionId")]
    public string descriptionId { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"easyTextId")]
    public string easyTextId { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"hardTextId")]
    public string hardTextId { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"heroId")]
    public int heroId { get; set; }
    /// <summary>
    /// Each element is a full PBRaidLevelConf decoded as an embedded message. Elements keep the
    /// order they have in the encoded data, and decoding appends to any elements already present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"levelConfs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBRaidLevelConf> levelConfs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBRaidLevelConf>();
    [global::ProtoBuf.ProtoMember(7, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"normalTextId")]
    public string normalTextId { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"openTimeTextId")]
    public string openTimeTextId { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"staminaCost")]
    public int staminaCost { get; set; }
    [global::ProtoBuf.ProtoMember(11, Name=@"type")]
    public int type { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
