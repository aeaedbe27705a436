/*
 * Holds five int fields for equipment enhancement: two gold amounts, plus the level, quality and
 * type values they pair with. All are plain auto-properties, so a 0 read back may mean the field
 * was simply absent.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBEquipEnhanceConf")]
  public class PBEquipEnhanceConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"enhanceGold")]
    public int enhanceGold { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"equipLevel")]
    public int equipLevel { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"equipQuality")]
    public int equipQuality { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"equipType")]
    public int equipType { get; set; }
    /// <summary>
    /// Written as a plain varint like the other fields, so a negative value would take ten bytes on
    /// the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"returnGold")]
    public int returnGold { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
