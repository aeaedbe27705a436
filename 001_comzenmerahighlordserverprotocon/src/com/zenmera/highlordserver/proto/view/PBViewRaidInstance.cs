/*
 * Wraps a repeated list of PBViewSingleRaidInstance entries as protobuf field 1.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewRaidInstance")]
  public class PBViewRaidInstance : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Get-only and created with the object, so it is never null. Decoding adds entries to it, and
    /// callers add items rather than assign a new list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"instances")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewSingleRaidInstance> instances { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewSingleRaidInstance>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
