/*
 * Holds a notification as two protobuf string fields, title on tag 1 and content on tag 2. Either
 * one is null when it was absent from the wire.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewNotification")]
  public class PBViewNotification : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"title")]
    public string title { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"content")]
    public string content { get; set; }
    /// <summary>
    /// Fields read from the wire that this class has no member for are parked here and written back
    /// on the next serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
