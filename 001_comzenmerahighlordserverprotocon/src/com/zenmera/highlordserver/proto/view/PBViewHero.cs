/*
 * Describes one hero as a protobuf-net message: level, star, xp, position, state and four skill
 * gid/level pairs. It names equipped items by long id for armet, cloth, weapon, artifact and two
 * decorations. It also embeds full artifact and equipment records as nested repeated messages. The
 * same equipment and artifact element types appear in the create and delete messages. Unknown
 * fields are kept in the extension store.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewHero")]
  public class PBViewHero : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Slot references are plain longs with no presence flag, so with default settings an id of 0
    /// is not written and an empty slot cannot be told apart from an unsent one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"armetId")]
    public long armetId { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"artifactId")]
    public long artifactId { get; set; }
    /// <summary>
    /// Nested artifact records, each its own sub-message; deserializing appends to this list, which
    /// is never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"artifacts")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHeroArtifact> artifacts { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewHeroArtifact>();
    [global::ProtoBuf.ProtoMember(4, Name=@"clothId")]
    public long clothId { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"decorationLeftId")]
    public long decorationLeftId { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"decorationRightId")]
    public long decorationRightId { get; set; }
    /// <summary>
    /// Full equipment records, including their optional socket gids and presence flags.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"equips")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquip> equips { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewEquip>();
    [global::ProtoBuf.ProtoMember(8, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"heroState")]
    public int heroState { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"id")]
    public long id { get; set; }
    [global::ProtoBuf.ProtoMember(11, Name=@"level")]
    public int level { get; set; }
    [global::ProtoBuf.ProtoMember(12, Name=@"pos")]
    public int pos { get; set; }
    /// <summary>
    /// Skills are four fixed gid/level pairs at tags 13 to 20 rather than a list, so a fifth skill
    /// would need new tags.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, Name=@"skill1Gid")]
    public int skill1Gid { get; set; }
    [global::ProtoBuf.ProtoMember(14, Name=@"skill1Level")]
    public int skill1Level { get; set; }
    [global::ProtoBuf.ProtoMember(15, Name=@"skill2Gid")]
    public int skill2Gid { get; set; }
    [global::ProtoBuf.ProtoMember(16, Name=@"skill2Level")]
    public int skill2Level { get; set; }
    [global::ProtoBuf.ProtoMember(17, Name=@"skill3Gid")]
    public int skill3Gid { get; set; }
    [global::ProtoBuf.ProtoMember(18, Name=@"skill3Level")]
    public int skill3Level { get; set; }
    [global::ProtoBuf.ProtoMember(19, Name=@"skill4Gid")]
    public int skill4Gid { get; set; }
    [global::ProtoBuf.ProtoMember(20, Name=@"skill4Level")]
    public int skill4Level { get; set; }
    [global::ProtoBuf.ProtoMember(21, Name=@"star")]
    public int star { get; set; }
    [global::ProtoBuf.ProtoMember(22, Name=@"weaponId")]
    public long weaponId { get; set; }
    [global::ProtoBuf.ProtoMember(23, Name=@"xp")]
    public int xp { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
