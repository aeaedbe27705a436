/*
 * protobuf-net contract for one user task as the server reports it. The field numbers, not the
 * property names, fix the wire layout. Unknown fields are kept in the extension object, so they
 * survive a round trip.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserTask")]
  public class PBViewUserTask : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"taskGid")]
    public long taskGid { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"status")]
    public int status { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"completeTime")]
    public long completeTime { get; set; }
    /// <summary>
    /// Get-only and created with the object, so the list is never null; a reader fills this list
    /// instead of replacing it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"finishDatas")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTaskFinishData> finishDatas { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTaskFinishData>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
