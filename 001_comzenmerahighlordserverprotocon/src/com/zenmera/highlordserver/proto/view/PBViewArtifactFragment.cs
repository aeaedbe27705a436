/*
 * Carries one artifact fragment entry as a protobuf-net message: a stack count plus int gid and
 * long id under wire tags 1 to 3.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewArtifactFragment")]
  public class PBViewArtifactFragment : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"count")]
    public int count { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"id")]
    public long id { get; set; }
    /// <summary>
    /// Keeps wire fields this class has no member for, so reserializing writes them back; it stays
    /// null until one arrives or createIfMissing asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
