/*
 * Defines the protobuf-net envelope for an RPC that asks about one user by a 64-bit id and returns
 * a layout made of several view contracts. The response bundles three repeated lists, of artifact,
 * equip and hero views, together with a single user view, all typed from the sibling view
 * namespace. The outer contract keeps the common four slots, with shared request and response data
 * at tags 1 and 3 and the specific bodies at 2 and 4. Each class, outer and nested, stores unknown
 * fields in its own lazily created extension object.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBVisitArmyLayoutMessage")]
  public class PBVisitArmyLayoutMessage : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"commonRequest")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonRequest commonRequest { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"request")]
    public com.zenmera.highlordserver.proto.rpc.PBVisitArmyLayoutMessage.PBRequest request { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"commonResponse")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonResponse commonResponse { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"response")]
    public com.zenmera.highlordserver.proto.rpc.PBVisitArmyLayoutMessage.PBResponse response { get; set; }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRequest")]
    public class PBRequest : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The only request field, a long at tag 1.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"userId")]
      public long userId { get; set; }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBResponse")]
    public class PBResponse : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Each of the three lists is get-only and created at construction, so none is ever null;
      /// protobuf-net appends decoded entries to them, and an empty list writes nothing.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"artifacts")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHeroArtifact> artifacts { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHeroArtifact>();
      [global::ProtoBuf.ProtoMember(2, Name=@"equips")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquip> equips { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquip>();
      [global::ProtoBuf.ProtoMember(3, Name=@"heros")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHero> heros { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHero>();
      /// <summary>
      /// Single nested view at tag 4; unlike the lists it has a setter and starts out null, so code
      /// that reads it must handle a response without a user entry.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, Name=@"user")]
      public com.zenmera.highlordserver.proto.view.PBViewUser user { get; set; }
      /// <summary>
      /// Extension storage for the response body, separate from the envelope's.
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
