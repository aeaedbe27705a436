/*
 * Wraps a repeated list of hero summaries as a single protobuf-net message.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserHerosSimple")]
  public class PBViewUserHerosSimple : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is created with the object and has no setter, so it is never null and
    /// deserialization adds items to it. An empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"heros")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHeroSimple> heros { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHeroSimple>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
