/*
 * Carries a guide step's gid and its status as a protobuf-net message, with the status typed by
 * the nested enum and sent as tag 2.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserGuide")]
  public class PBViewUserGuide : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"guideGid")]
    public int guideGid { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"status")]
    public com.zenmera.highlordserver.proto.view.PBViewUserGuide.PBGuideStatus status { get; set; }
    [global::ProtoBuf.ProtoContract(Name=@"PBGuideStatus")]
    public enum PBGuideStatus
    {
      /// <summary>
      /// GUIDE_READY is the only member and equals zero, so it is also the status a new message
      /// holds or one whose status was not sent.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"GUIDE_READY", Value=0)]
      GUIDE_READY = 0
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
