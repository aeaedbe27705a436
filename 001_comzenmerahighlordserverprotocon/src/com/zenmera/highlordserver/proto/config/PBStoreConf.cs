/*
 * Describes one store entry as a protobuf-net message: two int prices, a repeated list of
 * PBViewReward costs, id, level, item and display-order ints, and an optional daily quantity. The
 * attributes alone drive encoding, and each value is matched on the wire by its field number, not
 * by its property name.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBStoreConf")]
  public class PBStoreConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"addPrice")]
    public int addPrice { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"basicPrice")]
    public int basicPrice { get; set; }
    /// <summary>
    /// Get-only and created empty, so it is never null; deserializing appends each incoming entry
    /// in wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"buyCosts")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> buyCosts { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    /// <summary>
    /// Null here means field 4 was absent, so an explicit 0 and no value stay distinct.
    /// </summary>
    private int? _dailyQuantity;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dailyQuantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dailyQuantity { get { return _dailyQuantity ?? default(int); } set { _dailyQuantity = value; } }
    /// <summary>
    /// Setting true while absent stores 0, so field 4 will be written; setting false clears it;
    /// other assignments change nothing.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool dailyQuantitySpecified { get { return _dailyQuantity != null; } set { if (value == (_dailyQuantity == null)) _dailyQuantity = value ? this.dailyQuantity : (int?)null; } }
    private bool ShouldSerializedailyQuantity() { return dailyQuantitySpecified; }
    private void ResetdailyQuantity() { dailyQuantitySpecified = false; }
    [global::ProtoBuf.ProtoMember(5, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"goodsLevel")]
    public int goodsLevel { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"itemGid")]
    public int itemGid { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"showOrder")]
    public int showOrder { get; set; }
    [global::ProtoBuf.ProtoContract(Name=@"PBConfStorePageType")]
    public enum PBConfStorePageType
    {
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
