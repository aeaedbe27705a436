/*
 * Defines a protobuf-net view contract for arena data in which rank and score are optional with
 * tracked presence, while the remaining three ints are plain fields. For the optional pair, a
 * nullable backing field records whether a value was set or read, and the Specified flag exposes
 * that state. protobuf-net finds the ShouldSerialize and Reset helpers by their names.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewArenaPVP")]
  public class PBViewArenaPVP : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null marks rank as absent; the getter returns 0 in that case.
    /// </summary>
    private int? _rank;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank { get { return _rank ?? default(int); } set { _rank = value; } }
    /// <summary>
    /// Setting true while absent pins the current 0 as a real value; setting false drops it; a
    /// repeated setting is ignored.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool rankSpecified { get { return _rank != null; } set { if (value == (_rank == null)) _rank = value ? this.rank : (int?)null; } }
    private bool ShouldSerializerank() { return rankSpecified; }
    private void Resetrank() { rankSpecified = false; }
    /// <summary>
    /// Same presence pattern as rank, so a score of 0 that was really set stays distinguishable
    /// from no score.
    /// </summary>
    private int? _score;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score { get { return _score ?? default(int); } set { _score = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool scoreSpecified { get { return _score != null; } set { if (value == (_score == null)) _score = value ? this.score : (int?)null; } }
    private bool ShouldSerializescore() { return scoreSpecified; }
    private void Resetscore() { scoreSpecified = false; }
    /// <summary>
    /// These three ints have no presence tracking, so 0 and absent are the same to a reader.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"rewardLeftTime")]
    public int rewardLeftTime { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"attackNum")]
    public int attackNum { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"defenceNum")]
    public int defenceNum { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
