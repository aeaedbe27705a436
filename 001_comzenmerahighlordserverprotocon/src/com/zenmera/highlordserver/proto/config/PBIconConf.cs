/*
 * Maps an int gid to a string iconId as a protobuf message. An absent gid reads as 0 and an absent
 * iconId reads as null, and unknown tags go to the extension object.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBIconConf")]
  public class PBIconConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"iconId")]
    public string iconId { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
