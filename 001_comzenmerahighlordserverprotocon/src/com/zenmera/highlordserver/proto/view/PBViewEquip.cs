/*
 * Describes one piece of equipment as a protobuf-net message: gid, owning hero id, own id, level
 * and four sockets. Each socket has an optional gid and a plain level. The socket gids use a
 * nullable backing field plus a Specified flag and ShouldSerialize/Reset pair. This lets the
 * message tell "socket gid not sent" apart from "socket gid sent as 0". The socket levels have no
 * such flag and always read as a plain int. All four sockets repeat one pattern with only the slot
 * number and wire tags changing.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewEquip")]
  public class PBViewEquip : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"heroId")]
    public long heroId { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"id")]
    public long id { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"level")]
    public int level { get; set; }
    /// <summary>
    /// Null means the socket gid was never set or was cleared; this field, not the public property,
    /// is the real presence state.
    /// </summary>
    private int? _slot0Gid;
    /// <summary>
    /// Reads of an unset gid return 0, so callers that need to know whether the sender included it
    /// must consult slot0GidSpecified.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"slot0Gid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot0Gid { get { return _slot0Gid ?? default(int); } set { _slot0Gid = value; } }
    /// <summary>
    /// The setter only acts when the flag would change. For example, with _slot0Gid null, setting
    /// it true stores 0 from the getter, so 0 is then written. After slot0Gid = 7, setting it false
    /// clears it to null. Setting it true while it is 7 leaves 7. XmlIgnore and Browsable(false)
    /// keep this helper out of XML serialization and property grids.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool slot0GidSpecified { get { return _slot0Gid != null; } set { if (value == (_slot0Gid == null)) _slot0Gid = value ? this.slot0Gid : (int?)null; } }
    /// <summary>
    /// protobuf-net calls this by naming convention to decide whether to write tag 5; assigning
    /// slot0Gid, even 0, makes it true.
    /// </summary>
    private bool ShouldSerializeslot0Gid() { return slot0GidSpecified; }
    /// <summary>
    /// Found by the serializer through the same naming convention; clearing the flag sets the
    /// backing field to null.
    /// </summary>
    private void Resetslot0Gid() { slot0GidSpecified = false; }
    /// <summary>
    /// A plain int with no presence flag: with protobuf-net's default model settings a level of 0
    /// is not written and reads back as 0, indistinguishable from absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"slot0Level")]
    public int slot0Level { get; set; }
    private int? _slot1Gid;
    /// <summary>
    /// Same optional pattern as slot 0 under tag 7, with slot1Level at tag 8; the gid tags are the
    /// odd numbers 5, 7, 9 and 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"slot1Gid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot1Gid { get { return _slot1Gid ?? default(int); } set { _slot1Gid = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool slot1GidSpecified { get { return _slot1Gid != null; } set { if (value == (_slot1Gid == null)) _slot1Gid = value ? this.slot1Gid : (int?)null; } }
    private bool ShouldSerializeslot1Gid() { return slot1GidSpecified; }
    private void Resetslot1Gid() { slot1GidSpecified = false; }
    [global::ProtoBuf.ProtoMember(8, Name=@"slot1Level")]
    public int slot1Level { get; set; }
    private int? _slot2Gid;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"slot2Gid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot2Gid { get { return _slot2Gid ?? default(int); } set { _slot2Gid = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool slot2GidSpecified { get { return _slot2Gid != null; } set { if (value == (_slot2Gid == null)) _slot2Gid = value ? this.slot2Gid : (int?)null; } }
    private bool ShouldSerializeslot2Gid() { return slot2GidSpecified; }
    private void Resetslot2Gid() { slot2GidSpecified = false; }
    [global::ProtoBuf.ProtoMember(10, Name=@"slot2Level")]
    public int slot2Level { get; set; }
    private int? _slot3Gid;
    /// <summary>
    /// Last socket; its presence flag, ShouldSerialize and Reset methods behave exactly as slot 0's
    /// but on _slot3Gid.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"slot3Gid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot3Gid { get { return _slot3Gid ?? default(int); } set { _slot3Gid = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool slot3GidSpecified { get { return _slot3Gid != null; } set { if (value == (_slot3Gid == null)) _slot3Gid = value ? this.slot3Gid : (int?)null; } }
    private bool ShouldSerializeslot3Gid() { return slot3GidSpecified; }
    private void Resetslot3Gid() { slot3GidSpecified = false; }
    [global::ProtoBuf.ProtoMember(12, Name=@"slot3Level")]
    public int slot3Level { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
