/*
 * Envelope for a PVP fight call. The request sends a layout and an opponent id. The response
 * returns hero data as ints, the opponent's name, an opponent list, a playback, rewards and a
 * summary. As in the other call messages, tags 1 and 3 carry shared data and tags 2 and 4 carry
 * this call's bodies.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBArenaPVPFightMessage")]
  public class PBArenaPVPFightMessage : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"commonRequest")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonRequest commonRequest { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"request")]
    public com.zenmera.highlordserver.proto.rpc.PBArenaPVPFightMessage.PBRequest request { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"commonResponse")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonResponse commonResponse { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"response")]
    public com.zenmera.highlordserver.proto.rpc.PBArenaPVPFightMessage.PBResponse response { get; set; }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRequest")]
    public class PBRequest : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Unlike the grab fight request, no fragment is sent, only the layout and the target
      /// opponent.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"layout")]
      public com.zenmera.highlordserver.proto.view.PBViewLayout layout { get; set; }
      [global::ProtoBuf.ProtoMember(2, Name=@"oppId")]
      public long oppId { get; set; }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBResponse")]
    public class PBResponse : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Repeated int32 values kept in wire order. The class gives no meaning to positions in the
      /// list.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"heroData")]
      public global::System.Collections.Generic.List<int> heroData { get; } = new global::System.Collections.Generic.List<int>();
      /// <summary>
      /// Null when the field is absent, since the property has no default.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"oppName")]
      public string oppName { get; set; }
      /// <summary>
      /// Uses the same entry type as the opponent lookup response. As a getter-only list, it is
      /// never null and starts empty.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, Name=@"opps")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewPVPOpponent> opps { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewPVPOpponent>();
      [global::ProtoBuf.ProtoMember(4, Name=@"playback")]
      public VALRORIO.Data.PlaybackData playback { get; set; }
      /// <summary>
      /// This is tag 5 here but tag 3 in the grab fight response. Each nested body numbers its own
      /// fields, so tags are not shared across messages.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, Name=@"reward")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> reward { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
      [global::ProtoBuf.ProtoMember(6, Name=@"summary")]
      public com.zenmera.highlordserver.proto.view.PBBattleSummaryMessage summary { get; set; }
      /// <summary>
      /// Holds unrecognized response fields across a read-then-write and is allocated on the first
      /// call with createIfMissing true.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
