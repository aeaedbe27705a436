/*
 * Envelope for a call whose request carries a playback record and a result type, and whose reply
 * returns hero ids, a list of rewards and a battle summary. It follows the shared tag 1 to 4
 * layout of commonRequest, request, commonResponse and response. PBResultType is nested here and
 * used only by PBRequest.resultType.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBEnlargeCityFightMessage")]
  public class PBEnlargeCityFightMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Shared header. A null value is skipped when writing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"commonRequest")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonRequest commonRequest { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"request")]
    public com.zenmera.highlordserver.proto.rpc.PBEnlargeCityFightMessage.PBRequest request { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"commonResponse")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonResponse commonResponse { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"response")]
    public com.zenmera.highlordserver.proto.rpc.PBEnlargeCityFightMessage.PBResponse response { get; set; }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRequest")]
    public class PBRequest : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Nested message from the VALRORIO.Data namespace. It is written only when non-null, and it
      /// needs its own contract for protobuf-net to encode it.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"playback")]
      public VALRORIO.Data.PlaybackData playback { get; set; }
      /// <summary>
      /// Enum at tag 2. Because VICTORY is 0, an unset resultType reads as VICTORY. Example: a
      /// request built without setting this field is read as a VICTORY, not a DEFEAT.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"resultType")]
      public com.zenmera.highlordserver.proto.rpc.PBEnlargeCityFightMessage.PBResultType resultType { get; set; }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBResponse")]
    public class PBResponse : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Getter-only list of 64-bit ids at tag 1. It starts empty and is never null, and decoded
      /// values are appended to this same instance.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"heroLevelUp")]
      public global::System.Collections.Generic.List<long> heroLevelUp { get; } = new global::System.Collections.Generic.List<long>();
      /// <summary>
      /// Repeated nested messages at tag 2. Like heroLevelUp, this list is created empty and filled
      /// in place on decode.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"reward")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> reward { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
      /// <summary>
      /// Single nested message at tag 3. It is null when absent from the wire.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, Name=@"summary")]
      public com.zenmera.highlordserver.proto.view.PBBattleSummaryMessage summary { get; set; }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// The wire values are fixed at 0 and 1. Renumbering them would change how existing encoded
    /// messages decode.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBResultType")]
    public enum PBResultType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"VICTORY", Value=0)]
      VICTORY = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"DEFEAT", Value=1)]
      DEFEAT = 1,
    }
    /// <summary>
    /// Keeps unknown tags so that a decoded message can be re-encoded without losing them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
