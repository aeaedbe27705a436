/*
 * Guide detail record with ten optional fields: two bools, a text string, and int ids and
 * coordinates, each stored nullable so presence survives a round trip. Public getters return
 * false, 0 or an empty string in place of null. The Specified properties report and toggle
 * presence, and protobuf-net matches the private ShouldSerialize and Reset methods by name to skip
 * unset fields and clear them. Wire numbers 1 to 10 do not follow the alphabetical declaration
 * order.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBGuideDetailConf")]
  public class PBGuideDetailConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null until field 8 is read or disModel is assigned. Assigning false still counts as present,
    /// and the field is written.
    /// </summary>
    private bool? _disModel;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"disModel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool disModel { get { return _disModel ?? default(bool); } set { _disModel = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool disModelSpecified { get { return _disModel != null; } set { if (value == (_disModel == null)) _disModel = value ? this.disModel : (bool?)null; } }
    private bool ShouldSerializedisModel() { return disModelSpecified; }
    /// <summary>
    /// Works through the Specified setter, so its only effect is to null the backing field; a
    /// present value is not changed in any other way.
    /// </summary>
    private void ResetdisModel() { disModelSpecified = false; }
    private bool? _disText;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"disText", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool disText { get { return _disText ?? default(bool); } set { _disText = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool disTextSpecified { get { return _disText != null; } set { if (value == (_disText == null)) _disText = value ? this.disText : (bool?)null; } }
    private bool ShouldSerializedisText() { return disTextSpecified; }
    private void ResetdisText() { disTextSpecified = false; }
    private int? _guideGid;
    /// <summary>
    /// Holds a gid of the kind PBGuideConf declares at its field 1. The link is by value only, and
    /// nothing here resolves it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guideGid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int guideGid { get { return _guideGid ?? default(int); } set { _guideGid = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool guideGidSpecified { get { return _guideGid != null; } set { if (value == (_guideGid == null)) _guideGid = value ? this.guideGid : (int?)null; } }
    private bool ShouldSerializeguideGid() { return guideGidSpecified; }
    private void ResetguideGid() { guideGidSpecified = false; }
    private int? _modelX;
    /// <summary>
    /// modelX and modelY are separate optional fields, so one can be present while the other reads
    /// as an unset 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"modelX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelX { get { return _modelX ?? default(int); } set { _modelX = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool modelXSpecified { get { return _modelX != null; } set { if (value == (_modelX == null)) _modelX = value ? this.modelX : (int?)null; } }
    private bool ShouldSerializemodelX() { return modelXSpecified; }
    private void ResetmodelX() { modelXSpecified = false; }
    private int? _modelY;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"modelY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelY { get { return _modelY ?? default(int); } set { _modelY = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool modelYSpecified { get { return _modelY != null; } set { if (value == (_modelY == null)) _modelY = value ? this.modelY : (int?)null; } }
    private bool ShouldSerializemodelY() { return modelYSpecified; }
    private void ResetmodelY() { modelYSpecified = false; }
    private int? _scenarioId;
    /// <summary>
    /// The highest field number here is 10, though it is declared in the middle. Any new field
    /// needs a number outside 1 to 10 to avoid a clash on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"scenarioId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int scenarioId { get { return _scenarioId ?? default(int); } set { _scenarioId = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool scenarioIdSpecified { get { return _scenarioId != null; } set { if (value == (_scenarioId == null)) _scenarioId = value ? this.scenarioId : (int?)null; } }
    private bool ShouldSerializescenarioId() { return scenarioIdSpecified; }
    private void ResetscenarioId() { scenarioIdSpecified = false; }
    private int? _step;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int step { get { return _step ?? default(int); } set { _step = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool stepSpecified { get { return _step != null; } set { if (value == (_step == null)) _step = value ? this.step : (int?)null; } }
    private bool ShouldSerializestep() { return stepSpecified; }
    private void Resetstep() { stepSpecified = false; }
    private string _text;
    /// <summary>
    /// The getter turns null into an empty string. Assigning null through text makes the field
    /// absent again, the same as setting textSpecified to false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string text { get { return _text ?? ""; } set { _text = value; } }
    /// <summary>
    /// Setting true on an unset text stores the empty string from the getter, so the field is then
    /// written as an empty string.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool textSpecified { get { return _text != null; } set { if (value == (_text == null)) _text = value ? this.text : null; } }
    private bool ShouldSerializetext() { return textSpecified; }
    private void Resettext() { textSpecified = false; }
    private int? _textXPos;
    /// <summary>
    /// textXPos and textYPos are written as plain varints, so a negative position takes ten bytes,
    /// and an unset one reads as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"textXPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int textXPos { get { return _textXPos ?? default(int); } set { _textXPos = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool textXPosSpecified { get { return _textXPos != null; } set { if (value == (_textXPos == null)) _textXPos = value ? this.textXPos : (int?)null; } }
    /// <summary>
    /// Protobuf-net calls this by name during serialization. When it returns false, field 3 is left
    /// out entirely.
    /// </summary>
    private bool ShouldSerializetextXPos() { return textXPosSpecified; }
    private void ResettextXPos() { textXPosSpecified = false; }
    private int? _textYPos;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"textYPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int textYPos { get { return _textYPos ?? default(int); } set { _textYPos = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool textYPosSpecified { get { return _textYPos != null; } set { if (value == (_textYPos == null)) _textYPos = value ? this.textYPos : (int?)null; } }
    private bool ShouldSerializetextYPos() { return textYPosSpecified; }
    private void ResettextYPos() { textYPosSpecified = false; }
    /// <summary>
    /// Starts null. The library creates it only when a field numbered outside 1 to 10 is read, or
    /// when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
