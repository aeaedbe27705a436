/*
 * Holds a user's progress state as a protobuf-net message. Alongside the lists of history and star
 * values, four scalars use the nullable-backing-field pattern with a Specified flag and
 * ShouldSerialize/Reset pair. Those scalars are the star-data flag, last-finished flag, last level
 * id and sweep cool-down. For these, an unsent value reads as false or 0 yet can still be told
 * apart through its flag. The two int lists have no presence state: absent reads the same as
 * empty.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewInstance")]
  public class PBViewInstance : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null means not sent; a sent false is stored as false and written, unlike a plain bool
    /// member.
    /// </summary>
    private bool? _hasStarData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hasStarData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasStarData { get { return _hasStarData ?? default(bool); } set { _hasStarData = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasStarDataSpecified { get { return _hasStarData != null; } set { if (value == (_hasStarData == null)) _hasStarData = value ? this.hasStarData : (bool?)null; } }
    private bool ShouldSerializehasStarData() { return hasStarDataSpecified; }
    private void ResethasStarData() { hasStarDataSpecified = false; }
    /// <summary>
    /// Repeated ints, not marked packed, so each value is written with its own tag 2; the list is
    /// never null and merging appends.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"historyNew")]
    public global::System.Collections.Generic.List<int> historyNew { get; } = new global::System.Collections.Generic.List<int>();
    private bool? _lastFinished;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lastFinished", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool lastFinished { get { return _lastFinished ?? default(bool); } set { _lastFinished = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool lastFinishedSpecified { get { return _lastFinished != null; } set { if (value == (_lastFinished == null)) _lastFinished = value ? this.lastFinished : (bool?)null; } }
    private bool ShouldSerializelastFinished() { return lastFinishedSpecified; }
    private void ResetlastFinished() { lastFinishedSpecified = false; }
    private long? _lastLevelId;
    /// <summary>
    /// TwosComplement writes a plain varint; a negative id would take ten bytes. Reads of an unset
    /// id return 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"lastLevelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastLevelId { get { return _lastLevelId ?? default(long); } set { _lastLevelId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool lastLevelIdSpecified { get { return _lastLevelId != null; } set { if (value == (_lastLevelId == null)) _lastLevelId = value ? this.lastLevelId : (long?)null; } }
    private bool ShouldSerializelastLevelId() { return lastLevelIdSpecified; }
    private void ResetlastLevelId() { lastLevelIdSpecified = false; }
    /// <summary>
    /// Independent of hasStarData in this code: nothing here keeps the flag and the list in step,
    /// so both must be set by the caller.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"starData")]
    public global::System.Collections.Generic.List<int> starData { get; } = new global::System.Collections.Generic.List<int>();
    private int? _sweepCoolDown;
    /// <summary>
    /// Optional like the others; setting sweepCoolDown to 0 still marks it present and writes 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"sweepCoolDown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sweepCoolDown { get { return _sweepCoolDown ?? default(int); } set { _sweepCoolDown = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool sweepCoolDownSpecified { get { return _sweepCoolDown != null; } set { if (value == (_sweepCoolDown == null)) _sweepCoolDown = value ? this.sweepCoolDown : (int?)null; } }
    private bool ShouldSerializesweepCoolDown() { return sweepCoolDownSpecified; }
    private void ResetsweepCoolDown() { sweepCoolDownSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
