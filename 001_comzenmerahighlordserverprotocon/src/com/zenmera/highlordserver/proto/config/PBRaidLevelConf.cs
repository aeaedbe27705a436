/*
 * Describes one level of a raid as a protobuf message, reached through PBRaidConf.levelConfs. It
 * holds difficulty, user-level bounds, hero and player experience, monster and scene presentation
 * strings, attack and HP revision floats, wall HP and a list of PBViewReward rewards.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRaidLevelConf")]
  public class PBRaidLevelConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"difficulty")]
    public int difficulty { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"heroExp")]
    public int heroExp { get; set; }
    /// <summary>
    /// maxUserLevel is on tag 4 and minUserLevel on tag 5. Nothing here checks that the minimum
    /// does not exceed the maximum, and both read 0 when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"maxUserLevel")]
    public int maxUserLevel { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"minUserLevel")]
    public int minUserLevel { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"monsterIcon")]
    public string monsterIcon { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"monsterName")]
    public string monsterName { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"playerExp")]
    public int playerExp { get; set; }
    /// <summary>
    /// revisionAtk and revisionHp default to 0 when absent, so a level that omits them reads back
    /// as 0, not 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"revisionAtk")]
    public float revisionAtk { get; set; }
    [global::ProtoBuf.ProtoMember(10, Name=@"revisionHp")]
    public float revisionHp { get; set; }
    /// <summary>
    /// Uses the same PBViewReward element type as the three reward lists in PBStarChestConf. The
    /// list is never null; a level with no rewards shows as an empty list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, Name=@"reward")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> reward { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMember(12, Name=@"scene")]
    public string scene { get; set; }
    [global::ProtoBuf.ProtoMember(13, Name=@"sceneColor")]
    public int sceneColor { get; set; }
    [global::ProtoBuf.ProtoMember(14, Name=@"wallHp")]
    public int wallHp { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
