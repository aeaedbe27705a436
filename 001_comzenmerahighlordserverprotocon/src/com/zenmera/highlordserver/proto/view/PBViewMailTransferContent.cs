/*
 * Carries one mail or transfer entry as a protobuf-net message. It holds a type, status, send time
 * and id, plus optional sender, attacker and defender user records. It also has reward lists and a
 * list of generic key/value pairs. The optional strings use nullable backing fields with Specified
 * flags, so a string sent as empty differs from one never sent. Pair can hold scalar values,
 * arrays, rewards, a nested battle summary, playback data and further pairs. That lets arbitrary
 * trees of data ride inside one mail. StorageContent wraps a bare list of pairs as its own
 * message.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewMailTransferContent")]
  public class PBViewMailTransferContent : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tags are listed out of numeric order; only the numbers matter on the wire. A null attackUser
    /// is simply not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"attackUser")]
    public com.zenmera.highlordserver.proto.view.PBViewUserSimple attackUser { get; set; }
    /// <summary>
    /// Null means absent; the public getter hides this by returning an empty string.
    /// </summary>
    private string _content;
    /// <summary>
    /// Because the getter never returns null, test contentSpecified rather than comparing content
    /// against null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content { get { return _content ?? ""; } set { _content = value; } }
    /// <summary>
    /// For example, with _content null, setting it true stores the getter's result, an empty
    /// string, which is then written as a zero-length field. Setting it false stores null again.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool contentSpecified { get { return _content != null; } set { if (value == (_content == null)) _content = value ? this.content : null; } }
    private bool ShouldSerializecontent() { return contentSpecified; }
    private void Resetcontent() { contentSpecified = false; }
    private string _contentId;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"contentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string contentId { get { return _contentId ?? ""; } set { _contentId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool contentIdSpecified { get { return _contentId != null; } set { if (value == (_contentId == null)) _contentId = value ? this.contentId : null; } }
    private bool ShouldSerializecontentId() { return contentIdSpecified; }
    private void ResetcontentId() { contentIdSpecified = false; }
    /// <summary>
    /// Generic key/value payload; deserializing appends pairs, and the list is never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"data")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair> data { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair>();
    /// <summary>
    /// Both combatant records are optional sub-messages; each is null unless the sender included
    /// it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, Name=@"defenceUser")]
    public com.zenmera.highlordserver.proto.view.PBViewUserSimple defenceUser { get; set; }
    [global::ProtoBuf.ProtoMember(1, Name=@"id")]
    public long id { get; set; }
    /// <summary>
    /// Reward entries at tag 5, separate from the reward lists carried inside each pair.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"property")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> property { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    /// <summary>
    /// Sender as a full record at tag 4; senderName at tag 14 is independent and may be set when
    /// this is null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"sender")]
    public com.zenmera.highlordserver.proto.view.PBViewUserSimple sender { get; set; }
    /// <summary>
    /// Same string presence pattern as content: null is unsent, and an empty string is
    /// sent-but-empty.
    /// </summary>
    private string _senderName;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"senderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string senderName { get { return _senderName ?? ""; } set { _senderName = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool senderNameSpecified { get { return _senderName != null; } set { if (value == (_senderName == null)) _senderName = value ? this.senderName : null; } }
    private bool ShouldSerializesenderName() { return senderNameSpecified; }
    private void ResetsenderName() { senderNameSpecified = false; }
    /// <summary>
    /// Plain long: a send time of 0 is omitted with default settings.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"sendtime")]
    public long sendtime { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"status")]
    public int status { get; set; }
    private string _title;
    /// <summary>
    /// Optional like content; title and titleId can both be present, and nothing here prefers one
    /// over the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string title { get { return _title ?? ""; } set { _title = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool titleSpecified { get { return _title != null; } set { if (value == (_title == null)) _title = value ? this.title : null; } }
    private bool ShouldSerializetitle() { return titleSpecified; }
    private void Resettitle() { titleSpecified = false; }
    private string _titleId;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string titleId { get { return _titleId ?? ""; } set { _titleId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool titleIdSpecified { get { return _titleId != null; } set { if (value == (_titleId == null)) _titleId = value ? this.titleId : null; } }
    private bool ShouldSerializetitleId() { return titleIdSpecified; }
    private void ResettitleId() { titleIdSpecified = false; }
    /// <summary>
    /// Tag 2, plain int with no presence flag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"transferType")]
    public int transferType { get; set; }
    /// <summary>
    /// One key plus any mix of value members. Nothing here stops several values from being set at
    /// once, and each scalar has its own presence flag telling the reader which ones arrived. Tags
    /// skip from 11 to 15.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Pair")]
    public class Pair : global::ProtoBuf.IExtensible
    {
      [global::ProtoBuf.ProtoMember(1, Name=@"key")]
      public int key { get; set; }
      /// <summary>
      /// Optional sub-message at tag 9; null unless sent.
      /// </summary>
      [global::ProtoBuf.ProtoMember(9, Name=@"playback")]
      public VALRORIO.Data.PlaybackData playback { get; set; }
      [global::ProtoBuf.ProtoMember(10, Name=@"reward")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> reward { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
      /// <summary>
      /// Optional sub-message at tag 8; null unless sent.
      /// </summary>
      [global::ProtoBuf.ProtoMember(8, Name=@"summary")]
      public com.zenmera.highlordserver.proto.view.PBBattleSummaryMessage summary { get; set; }
      [global::ProtoBuf.ProtoMember(11, Name=@"userSimpleView")]
      public com.zenmera.highlordserver.proto.view.PBViewUserSimple userSimpleView { get; set; }
      private double? _valueDouble;
      /// <summary>
      /// FixedSize writes the double as eight raw bytes under a 64-bit wire type; unset reads as
      /// 0.0 with valueDoubleSpecified false.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"valueDouble", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      public double valueDouble { get { return _valueDouble ?? default(double); } set { _valueDouble = value; } }
      [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
      public bool valueDoubleSpecified { get { return _valueDouble != null; } set { if (value == (_valueDouble == null)) _valueDouble = value ? this.valueDouble : (double?)null; } }
      private bool ShouldSerializevalueDouble() { return valueDoubleSpecified; }
      private void ResetvalueDouble() { valueDoubleSpecified = false; }
      private float? _valueFloat;
      /// <summary>
      /// Four raw bytes on the wire; like the double, the presence flag is the only way to tell a
      /// sent 0 from none.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"valueFloat", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      public float valueFloat { get { return _valueFloat ?? default(float); } set { _valueFloat = value; } }
      [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
      public bool valueFloatSpecified { get { return _valueFloat != null; } set { if (value == (_valueFloat == null)) _valueFloat = value ? this.valueFloat : (float?)null; } }
      private bool ShouldSerializevalueFloat() { return valueFloatSpecified; }
      private void ResetvalueFloat() { valueFloatSpecified = false; }
      private int? _valueInt;
      /// <summary>
      /// Plain varint encoding: a negative value such as -1 is sign-extended and costs ten bytes
      /// rather than using zigzag.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"valueInt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int valueInt { get { return _valueInt ?? default(int); } set { _valueInt = value; } }
      [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
      public bool valueIntSpecified { get { return _valueInt != null; } set { if (value == (_valueInt == null)) _valueInt = value ? this.valueInt : (int?)null; } }
      private bool ShouldSerializevalueInt() { return valueIntSpecified; }
      private void ResetvalueInt() { valueIntSpecified = false; }
      /// <summary>
      /// Repeated ints at tag 7, never null, appended to on deserialize; an empty array is
      /// indistinguishable from not sent.
      /// </summary>
      [global::ProtoBuf.ProtoMember(7, Name=@"valueIntArray")]
      public global::System.Collections.Generic.List<int> valueIntArray { get; } = new global::System.Collections.Generic.List<int>();
      /// <summary>
      /// Long value at tag 3, twos-complement varint like valueInt.
      /// </summary>
      private long? _valueLong;
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"valueLong", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public long valueLong { get { return _valueLong ?? default(long); } set { _valueLong = value; } }
      [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
      public bool valueLongSpecified { get { return _valueLong != null; } set { if (value == (_valueLong == null)) _valueLong = value ? this.valueLong : (long?)null; } }
      private bool ShouldSerializevalueLong() { return valueLongSpecified; }
      private void ResetvalueLong() { valueLongSpecified = false; }
      /// <summary>
      /// Pairs can contain pairs, so one entry can carry a nested tree; each level is a
      /// length-delimited sub-message, and depth grows with the data.
      /// </summary>
      [global::ProtoBuf.ProtoMember(15, Name=@"valuePair")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair> valuePair { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair>();
      private string _valueString;
      /// <summary>
      /// Getter returns an empty string when unset; valueStringSpecified tells absent from empty.
      /// </summary>
      [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"valueString", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string valueString { get { return _valueString ?? ""; } set { _valueString = value; } }
      [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
      public bool valueStringSpecified { get { return _valueString != null; } set { if (value == (_valueString == null)) _valueString = value ? this.valueString : null; } }
      private bool ShouldSerializevalueString() { return valueStringSpecified; }
      private void ResetvalueString() { valueStringSpecified = false; }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Wraps a list of pairs as a top-level message with the list at tag 1, not tag 8 as in the
    /// outer mail. Bytes of one cannot be read as the other.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StorageContent")]
    public class StorageContent : global::ProtoBuf.IExtensible
    {
      [global::ProtoBuf.ProtoMember(1, Name=@"data")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair> data { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair>();
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Kept per instance: extension data of nested pairs and storage content stays with those
    /// objects, not here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
