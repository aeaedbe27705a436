/*
 * Flat protobuf-net config record of scalar fields numbered 1 to 11. Every property is a plain
 * auto-property, so after a round trip a zero or null value cannot be told apart from an absent
 * one, unlike the nullable Specified pattern in PBGoldenMineConf.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBEnlargeInstanceConf")]
  public class PBEnlargeInstanceConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"cityLevel")]
    public int cityLevel { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"descriptionId")]
    public string descriptionId { get; set; }
    /// <summary>
    /// A float, so it is sent as a fixed 32-bit value rather than a varint like its int neighbours.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"heroExp")]
    public float heroExp { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"levelIndex")]
    public int levelIndex { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"minUserLevel")]
    public int minUserLevel { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"uiMasterId")]
    public int uiMasterId { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"wallHp")]
    public int wallHp { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"mapMasterId")]
    public int mapMasterId { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"sceneColor")]
    public int sceneColor { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"scene")]
    public string scene { get; set; }
    /// <summary>
    /// The wire relies on number 11 and on the Name string as written here. The C# property name
    /// alone can change without affecting stored data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, Name=@"sucessHintID")]
    public string sucessHintID { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
