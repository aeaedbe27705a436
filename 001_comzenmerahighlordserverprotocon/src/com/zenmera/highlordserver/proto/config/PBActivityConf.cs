/*
 * Protobuf message for activity configuration with a nested entry message, where neither declares
 * any fields, so whatever fields arrive on the wire are kept only in the extension storage.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBActivityConf")]
  public class PBActivityConf : global::ProtoBuf.IExtensible
  {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBEntry")]
    public class PBEntry : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension extensionObject;
      /// <summary>
      /// Creates the entry's own extension store when asked, separately from the outer message's
      /// store, so nested and outer unknown fields never mix.
      /// </summary>
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
