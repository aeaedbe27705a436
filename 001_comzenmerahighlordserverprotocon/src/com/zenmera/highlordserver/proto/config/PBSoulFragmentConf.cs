/*
 * Holds one soul-fragment entry as a protobuf message. It carries a gid, icon, display name and
 * name key, a quality, a recruit cost and a recruitHeroId.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBSoulFragmentConf")]
  public class PBSoulFragmentConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"icon")]
    public string icon { get; set; }
    /// <summary>
    /// name and nameId are separate string fields on tags 3 and 4, and both stay null when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"nameId")]
    public string nameId { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"quality")]
    public int quality { get; set; }
    /// <summary>
    /// recruitCost and recruitHeroId are plain ints, so an absent value reads as 0, which this
    /// class does not distinguish from a real 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"recruitCost")]
    public int recruitCost { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"recruitHeroId")]
    public int recruitHeroId { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
