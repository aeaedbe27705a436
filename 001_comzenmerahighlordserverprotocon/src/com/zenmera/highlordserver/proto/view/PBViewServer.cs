/*
 * Lists one server entry as a protobuf message of two strings and two ints. The strings are null
 * when absent and the ints read 0, with no presence flags.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewServer")]
  public class PBViewServer : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"serverId")]
    public int serverId { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"url")]
    public string url { get; set; }
    /// <summary>
    /// Carried as a bare int; this class gives no meaning to its values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"status")]
    public int status { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
