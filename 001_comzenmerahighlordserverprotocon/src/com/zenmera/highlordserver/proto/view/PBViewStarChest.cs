/*
 * Holds a single repeated int field, history, as a protobuf message.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewStarChest")]
  public class PBViewStarChest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Never null. With no IsPacked setting, each int is written as its own tagged entry, and
    /// decoding appends in wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"history")]
    public global::System.Collections.Generic.List<int> history { get; } = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
