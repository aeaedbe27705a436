/*
 * Pairs a gid with a count as two plain int protobuf fields on tags 1 and 2.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewSoulFragment")]
  public class PBViewSoulFragment : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// There is no presence flag, so a missing count and a zero count both read as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"count")]
    public int count { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
