/*
 * Equipment config record that nests a repeated list of PBEquipAttributeConf messages alongside
 * scalar ids, prices, factors and text keys. Each attribute entry is a full sub-message, decoded
 * by its own contract and appended to attrList in wire order.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBEquipConf")]
  public class PBEquipConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"absorbFactor")]
    public int absorbFactor { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"attrList")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBEquipAttributeConf> attrList { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBEquipAttributeConf>();
    [global::ProtoBuf.ProtoMember(3, Name=@"buyPrice")]
    public int buyPrice { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"distinctionLevel")]
    public string distinctionLevel { get; set; }
    /// <summary>
    /// This factor is a float while absorbFactor at field 1 is an int, so the two use different
    /// wire types. Neither can be retyped without breaking stored data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"enhanceFactor")]
    public float enhanceFactor { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"gemSlot")]
    public int gemSlot { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"icon")]
    public string icon { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"information")]
    public string information { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(11, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(12, Name=@"quality")]
    public int quality { get; set; }
    [global::ProtoBuf.ProtoMember(13, Name=@"type")]
    public int type { get; set; }
    /// <summary>
    /// A nested enum contract with no named values. The int type at field 13 is not declared as
    /// this enum.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBConfEquipType")]
    public enum PBConfEquipType
    {
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
