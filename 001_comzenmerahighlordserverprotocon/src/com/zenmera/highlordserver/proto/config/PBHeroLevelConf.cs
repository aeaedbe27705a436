/*
 * Pairs an int level with a float xp value as a protobuf message. Both are plain members, so an
 * absent field reads as 0, and unknown tags go to the extension object.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBHeroLevelConf")]
  public class PBHeroLevelConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"level")]
    public int level { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"xp")]
    public float xp { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
