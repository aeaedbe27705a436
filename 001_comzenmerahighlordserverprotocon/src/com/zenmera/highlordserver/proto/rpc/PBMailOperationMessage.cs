/*
 * Defines the wire contract for the mail-operation call inside the shared envelope. The request
 * applies one Operation value to a list of 64-bit mail ids, and the response returns a list of
 * mail contents. The enum's numbers are what cross the wire, so its members must keep their values
 * for peers to agree.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBMailOperationMessage")]
  public class PBMailOperationMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The four numbered slots follow the layout shared by every call message in this namespace.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"commonRequest")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonRequest commonRequest { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"request")]
    public com.zenmera.highlordserver.proto.rpc.PBMailOperationMessage.PBRequest request { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"commonResponse")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonResponse commonResponse { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"response")]
    public com.zenmera.highlordserver.proto.rpc.PBMailOperationMessage.PBResponse response { get; set; }
    /// <summary>
    /// Each member's value is written as its wire number. Reordering the members is harmless, but
    /// changing a Value breaks agreement with peers.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Operation")]
    public enum Operation
    {
      /// <summary>
      /// Value 0 is also the default of the type field. A request whose type is never set, or is
      /// absent on the wire, therefore reads back as _downloadMail.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"_downloadMail", Value=0)]
      _downloadMail = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"_markAsRead", Value=1)]
      _markAsRead = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"_removeMail", Value=2)]
      _removeMail = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"_getProperty", Value=3)]
      _getProperty = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"_addAttention", Value=4)]
      _addAttention = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"_removeAttention", Value=5)]
      _removeAttention = 5
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRequest")]
    public class PBRequest : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Get-only list of longs, never null. With no ids nothing is written for field 1, and the
      /// reader gets an empty list. protobuf-net appends into this instance when reading.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"ids")]
      public global::System.Collections.Generic.List<long> ids { get; } = new global::System.Collections.Generic.List<long>();
      /// <summary>
      /// A non-nullable enum. When field 2 is absent it keeps the default value 0, which maps to
      /// _downloadMail.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"type")]
      public com.zenmera.highlordserver.proto.rpc.PBMailOperationMessage.Operation type { get; set; }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBResponse")]
    public class PBResponse : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Get-only list, never null. It is empty when the response carries no field 1, and
      /// protobuf-net adds entries into the existing instance.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"mail")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewMailTransferContent> mail { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewMailTransferContent>();
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Envelope-level extension slot, separate from those of the nested request and response.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
