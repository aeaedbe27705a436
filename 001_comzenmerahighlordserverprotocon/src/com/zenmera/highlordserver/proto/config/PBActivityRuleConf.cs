/*
 * Field-less protobuf message for activity rules; any fields received for it are held in the
 * extension object, so they survive a read-and-write round trip.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBActivityRuleConf")]
  public class PBActivityRuleConf : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
