/*
 * Holds one item configuration record as a protobuf message with prices, flags, display strings
 * and a list of nested sell-price reward messages. Every scalar is a plain member, so an absent
 * field reads as 0, false or null with no way to tell it from a written default. The item type is
 * stored as a plain int. Fields with undeclared tags are kept in the extension object.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBItemConf")]
  public class PBItemConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"boxGid")]
    public int boxGid { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"boxKey")]
    public int boxKey { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"buyPrice")]
    public int buyPrice { get; set; }
    /// <summary>
    /// An absent canUse reads as false, the same as an explicit false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"canUse")]
    public bool canUse { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"desc")]
    public string desc { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"descId")]
    public string descId { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"exp")]
    public int exp { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"gold")]
    public int gold { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"icon")]
    public string icon { get; set; }
    [global::ProtoBuf.ProtoMember(11, Name=@"mojo")]
    public string mojo { get; set; }
    [global::ProtoBuf.ProtoMember(12, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(13, Name=@"nameId")]
    public string nameId { get; set; }
    /// <summary>
    /// power is carried as a string, so any numeric meaning must be parsed by the reader.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, Name=@"power")]
    public string power { get; set; }
    [global::ProtoBuf.ProtoMember(15, Name=@"quality")]
    public int quality { get; set; }
    /// <summary>
    /// Each element is a nested PBViewReward message. The getter-only list is never null, is empty
    /// when tag 16 is absent, and has decoded elements appended to it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, Name=@"sellPrice")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> sellPrice { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMember(17, Name=@"sp")]
    public string sp { get; set; }
    [global::ProtoBuf.ProtoMember(18, Name=@"type")]
    public int type { get; set; }
    [global::ProtoBuf.ProtoMember(19, Name=@"useLevel")]
    public int useLevel { get; set; }
    [global::ProtoBuf.ProtoMember(20, Name=@"showId")]
    public int showId { get; set; }
    [global::ProtoBuf.ProtoContract(Name=@"PBConfItemType")]
    public enum PBConfItemType
    {
    }
    /// <summary>
    /// Keeps fields whose tags this class does not declare so that they are written back unchanged.
    /// It stays null until requested with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
