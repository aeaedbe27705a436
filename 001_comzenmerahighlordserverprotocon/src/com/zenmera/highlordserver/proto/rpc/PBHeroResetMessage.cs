/*
 * Defines the protobuf envelope for resetting a hero. The request names the hero by a long id, and
 * the response returns a list of reward views. Parts sit under tags 1 to 4, and each class keeps
 * unrecognised fields in its own extension object.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBHeroResetMessage")]
  public class PBHeroResetMessage : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"commonRequest")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonRequest commonRequest { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"request")]
    public com.zenmera.highlordserver.proto.rpc.PBHeroResetMessage.PBRequest request { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"commonResponse")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonResponse commonResponse { get; set; }
    /// <summary>
    /// Stays null unless a response body was read or assigned, so code that reads rewards needs to
    /// check this first.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"response")]
    public com.zenmera.highlordserver.proto.rpc.PBHeroResetMessage.PBResponse response { get; set; }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRequest")]
    public class PBRequest : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The only request field; because 0 is written as nothing, the id 0 cannot be sent in a way
      /// a reader can tell apart from no id.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"heroId")]
      public long heroId { get; set; }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBResponse")]
    public class PBResponse : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Getter-only and created empty, so after reading a response without tag 1 the list is empty
      /// rather than null; each reward on the wire adds one entry in order, so three encoded
      /// rewards give Count 3.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"rewards")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> rewards { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Unknown fields at the envelope level end up here, not in the nested request or response.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
