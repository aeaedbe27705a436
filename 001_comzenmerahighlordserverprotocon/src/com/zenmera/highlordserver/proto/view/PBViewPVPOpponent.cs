/*
 * Describes one PvP opponent as a protobuf message that nests three other view messages (heros,
 * userSimple, pvpRank) alongside a grabProb enum. The nested members are references that stay null
 * unless the wire carried them, so readers must null-check before going deeper.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewPVPOpponent")]
  public class PBViewPVPOpponent : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An enum member with no Specified companion, so when tag 1 is absent it reads as PBGpA, the
    /// zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"grabProb")]
    public com.zenmera.highlordserver.proto.view.PBViewPVPOpponent.PBGrabProb grabProb { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"heros")]
    public com.zenmera.highlordserver.proto.view.PBViewUserHerosSimple heros { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"userSimple")]
    public com.zenmera.highlordserver.proto.view.PBViewUserSimple userSimple { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"pvpRank")]
    public com.zenmera.highlordserver.proto.view.PBViewPVPRankItem pvpRank { get; set; }
    /// <summary>
    /// The Value in each ProtoEnum attribute is what goes on the wire, so renumbering a member
    /// changes how existing peers read it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBGrabProb")]
    public enum PBGrabProb
    {
      [global::ProtoBuf.ProtoEnum(Name=@"PBGpA", Value=0)]
      PBGpA = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"PBGpB", Value=1)]
      PBGpB = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"PBGpC", Value=2)]
      PBGpC = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"PBGpD", Value=3)]
      PBGpD = 3
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
