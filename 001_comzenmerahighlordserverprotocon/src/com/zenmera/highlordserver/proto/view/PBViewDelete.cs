/*
 * Lists everything removed from a user's state as one protobuf-net message, one repeated field per
 * kind of object. Most kinds carry full records, matching what the create message sends for them.
 * Friends and invites are the exception and travel as bare long ids. There is no buy-record field,
 * so tags from 3 onward are shifted by one relative to the create message. Each list is created
 * with the object and is never null. A kind with nothing removed is absent on the wire and reads
 * back as an empty list.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewDelete")]
  public class PBViewDelete : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Whole artifact records are sent even for removal, so the receiver has the id, hero id and
    /// other fields of what was deleted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"artfacts")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHeroArtifact> artfacts { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHeroArtifact>();
    [global::ProtoBuf.ProtoMember(2, Name=@"buildings")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewBuilding> buildings { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewBuilding>();
    /// <summary>
    /// Equipment fragments sit at tag 3 here but at tag 4 in the create message; code that builds
    /// either type must use its own class, not copy tag numbers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"equipFragments")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquipFragment> equipFragments { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquipFragment>();
    [global::ProtoBuf.ProtoMember(4, Name=@"equips")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquip> equips { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquip>();
    [global::ProtoBuf.ProtoMember(5, Name=@"fragments")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewArtifactFragment> fragments { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewArtifactFragment>();
    /// <summary>
    /// Repeated longs, not user records; with no packed option set, each id is written with its own
    /// tag, and protobuf-net reads either packed or unpacked input.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"friends")]
    public global::System.Collections.Generic.List<long> friends { get; } = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(7, Name=@"gems")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewGem> gems { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewGem>();
    [global::ProtoBuf.ProtoMember(8, Name=@"heroes")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHero> heroes { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHero>();
    /// <summary>
    /// Bare ids like friends; an id listed twice is kept twice, since nothing here removes
    /// duplicates.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"invites")]
    public global::System.Collections.Generic.List<long> invites { get; } = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(10, Name=@"items")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewItem> items { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewItem>();
    [global::ProtoBuf.ProtoMember(11, Name=@"soulFragments")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewSoulFragment> soulFragments { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewSoulFragment>();
    [global::ProtoBuf.ProtoMember(12, Name=@"tasks")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTask> tasks { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTask>();
    /// <summary>
    /// Carries fields unknown to this class through a read-then-write round trip unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
