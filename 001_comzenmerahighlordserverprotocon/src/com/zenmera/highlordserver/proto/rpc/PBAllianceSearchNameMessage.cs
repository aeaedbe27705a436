/*
 * Looks up an alliance by name in one protobuf-net envelope. PBRequest sends name under tag 2, and
 * PBResponse returns at most one PBViewAllianceSimple under tag 4. Headers ride in tags 1 and 3.
 * Each class keeps its own lazily created extension store so unknown fields survive decoding and
 * re-encoding.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceSearchNameMessage")]
  public class PBAllianceSearchNameMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Wire compatibility rests on these tag numbers. Do not renumber 1 to 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"commonRequest")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonRequest commonRequest { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"request")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceSearchNameMessage.PBRequest request { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"commonResponse")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonResponse commonResponse { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"response")]
    public com.zenmera.highlordserver.proto.rpc.PBAllianceSearchNameMessage.PBResponse response { get; set; }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRequest")]
    public class PBRequest : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Sent as a UTF-8 length-delimited field. A null name is left off the wire and decodes back
      /// as null.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"name")]
      public string name { get; set; }
      /// <summary>
      /// Created only when unknown fields appear or createIfMissing is true.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBResponse")]
    public class PBResponse : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// A single sub-message rather than a list. When the sender leaves it null, tag 1 is absent
      /// and the receiver also sees null, so callers must check before use.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"alliance")]
      public com.zenmera.highlordserver.proto.view.PBViewAllianceSimple alliance { get; set; }
      /// <summary>
      /// Keeps unknown fields of the reply for re-encoding.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Separate from the nested stores, so envelope-level unknown fields stay on the envelope.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
