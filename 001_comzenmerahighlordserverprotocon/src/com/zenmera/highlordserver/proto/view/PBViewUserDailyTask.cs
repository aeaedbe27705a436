/*
 * Carries one task's progress as a protobuf-net message with taskGid, status and finishCount.
 * Status is a bare int, so the valid codes are not fixed here, and tags this class does not
 * declare go to the extension store.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserDailyTask")]
  public class PBViewUserDailyTask : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"taskGid")]
    public long taskGid { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"status")]
    public int status { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"finishCount")]
    public int finishCount { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
