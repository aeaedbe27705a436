// Battle playback as it travels in fight requests and replies and is stored in mails and
// on disk: the versions and seed the battle was run with and the flattened army and
// manipulation data (see VALRORIO.Highlord.PlaybackUtils).
namespace VALRORIO.Data
{
  /// <summary>
  /// protobuf-net contract. Each ProtoMember number below is the field's tag on the wire. A number
  /// must therefore keep its meaning for as long as any stored or exchanged data uses it.
  /// Serializable also allows .NET serializers to handle the type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlaybackData")]
  public class PlaybackData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// These ints are not marked IsRequired, so protobuf-net leaves out a zero value, and a reader
    /// that finds the field missing keeps 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"versionId")]
    public int versionId { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"configVersionId")]
    public int configVersionId { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"randomSeed")]
    public int randomSeed { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"mode")]
    public int mode { get; set; }
    /// <summary>
    /// The list is created with the object and has no setter. It is never null, and deserializing
    /// adds the repeated values into it rather than replacing it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"leftArmyData")]
    public global::System.Collections.Generic.List<int> leftArmyData { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"rightArmyData")]
    public global::System.Collections.Generic.List<int> rightArmyData { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(7, Name=@"manipulationsData")]
    public global::System.Collections.Generic.List<int> manipulationsData { get; } = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Null means the rank was never set, which lets field 8 be left out when writing. The public
    /// getter still returns 0 in that case.
    /// </summary>
    private float? _leftPowerRank;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"leftPowerRank", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float leftPowerRank { get { return _leftPowerRank ?? default(float); } set { _leftPowerRank = value; } }
    /// <summary>
    /// Setting true on an unset rank stores 0, the getter's default. Setting false clears it.
    /// Setting the state it already has changes nothing. For example: unset, then true, gives 0 and
    /// marks the field to be written.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool leftPowerRankSpecified { get { return _leftPowerRank != null; } set { if (value == (_leftPowerRank == null)) _leftPowerRank = value ? this.leftPowerRank : (float?)null; } }
    /// <summary>
    /// Serializers and designers find the ShouldSerialize and Reset methods by their name pattern
    /// through reflection, so these private methods have no caller here.
    /// </summary>
    private bool ShouldSerializeleftPowerRank() { return leftPowerRankSpecified; }
    private void ResetleftPowerRank() { leftPowerRankSpecified = false; }
    /// <summary>
    /// Field 9 uses the same nullable scheme as the left rank.
    /// </summary>
    private float? _rightPowerRank;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"rightPowerRank", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float rightPowerRank { get { return _rightPowerRank ?? default(float); } set { _rightPowerRank = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool rightPowerRankSpecified { get { return _rightPowerRank != null; } set { if (value == (_rightPowerRank == null)) _rightPowerRank = value ? this.rightPowerRank : (float?)null; } }
    private bool ShouldSerializerightPowerRank() { return rightPowerRankSpecified; }
    private void ResetrightPowerRank() { rightPowerRankSpecified = false; }
    /// <summary>
    /// Holds field numbers this contract does not know. It is created only when protobuf-net asks
    /// with createIfMissing, so unknown fields read in can be written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
