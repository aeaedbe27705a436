/*
 * Defines the wire contract for the sweep call inside the same four-slot envelope used by the
 * other call messages. The request names a level and a difficulty as two plain integers. The
 * response returns a flat list of extra rewards plus a list of PBSweepReward entries, and each
 * entry wraps its own reward list. This nesting lets a list of lists cross the wire, because a
 * repeated field cannot directly hold another repeated field.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBInstanceSweepMessage")]
  public class PBInstanceSweepMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Slots 1 and 2 are filled on the way in and slots 3 and 4 on the way back. The numbers, not
    /// the property names, decide which bytes land where.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"commonRequest")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonRequest commonRequest { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"request")]
    public com.zenmera.highlordserver.proto.rpc.PBInstanceSweepMessage.PBRequest request { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"commonResponse")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonResponse commonResponse { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"response")]
    public com.zenmera.highlordserver.proto.rpc.PBInstanceSweepMessage.PBResponse response { get; set; }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRequest")]
    public class PBRequest : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Both values are non-nullable ints. If either field is absent on the wire it reads back as
      /// 0, so a receiver cannot tell an explicit 0 from a value that was never sent.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"levelId")]
      public int levelId { get; set; }
      [global::ProtoBuf.ProtoMember(2, Name=@"difficulty")]
      public int difficulty { get; set; }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBResponse")]
    public class PBResponse : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Get-only list with an initializer, so it is never null. protobuf-net fills it by adding to
      /// the existing instance, which means merging into an object that already holds entries
      /// appends to them.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"extraReward")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> extraReward { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
      /// <summary>
      /// Holds one PBSweepReward per entry the response carries, kept apart from extraReward. An
      /// empty list writes no field at all, so empty and absent read back the same, as a list with
      /// Count 0.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"result")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.rpc.PBInstanceSweepMessage.PBSweepReward> result { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.rpc.PBInstanceSweepMessage.PBSweepReward>();
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Exists only to wrap a list. For example, two entries whose reward lists hold 3 and 1 items
    /// become two field-2 records in the response, each containing its own repeated field 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBSweepReward")]
    public class PBSweepReward : global::ProtoBuf.IExtensible
    {
      [global::ProtoBuf.ProtoMember(1, Name=@"reward")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> reward { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Keeps unknown fields at envelope level, separate from the extension slots of the nested
    /// request, response and reward classes.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
