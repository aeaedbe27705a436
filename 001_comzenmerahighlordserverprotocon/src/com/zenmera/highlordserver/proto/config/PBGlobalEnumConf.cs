/*
 * Acts only as a holder for two nested enum contracts, PBHeroStatus and PBTaskStatus, both
 * declared with no values. The class itself has no fields and keeps any data it reads in its
 * extension object.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBGlobalEnumConf")]
  public class PBGlobalEnumConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"PBHeroStatus")]
    public enum PBHeroStatus
    {
    }
    [global::ProtoBuf.ProtoContract(Name=@"PBTaskStatus")]
    public enum PBTaskStatus
    {
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
