/*
 * Guide step config in which every field is optional with tracked presence. It uses nullable
 * backing fields and getters that fall back to 0, false or an empty string. Specified,
 * ShouldSerialize and Reset members let protobuf-net write only the fields that were set.
 * Declarations are alphabetical, while wire numbers run 1 to 7 independently, so the numbers alone
 * define the format.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBGuideConf")]
  public class PBGuideConf : global::ProtoBuf.IExtensible
  {
    private int? _actionType;
    /// <summary>
    /// TwosComplement writes a plain varint, which takes ten bytes for any negative value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int actionType { get { return _actionType ?? default(int); } set { _actionType = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool actionTypeSpecified { get { return _actionType != null; } set { if (value == (_actionType == null)) _actionType = value ? this.actionType : (int?)null; } }
    private bool ShouldSerializeactionType() { return actionTypeSpecified; }
    private void ResetactionType() { actionTypeSpecified = false; }
    private int? _gid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gid { get { return _gid ?? default(int); } set { _gid = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool gidSpecified { get { return _gid != null; } set { if (value == (_gid == null)) _gid = value ? this.gid : (int?)null; } }
    /// <summary>
    /// Protobuf-net finds this method by its name, ShouldSerialize plus the property name, so both
    /// must change together.
    /// </summary>
    private bool ShouldSerializegid() { return gidSpecified; }
    /// <summary>
    /// Sets gidSpecified to false, which turns a present gid back into null. On an already null gid
    /// it does nothing.
    /// </summary>
    private void Resetgid() { gidSpecified = false; }
    private bool? _isForce;
    /// <summary>
    /// DataFormat.Default writes a bool as a varint 0 or 1. Presence depends on _isForce being
    /// non-null, so an explicit false is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"isForce", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isForce { get { return _isForce ?? default(bool); } set { _isForce = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool isForceSpecified { get { return _isForce != null; } set { if (value == (_isForce == null)) _isForce = value ? this.isForce : (bool?)null; } }
    private bool ShouldSerializeisForce() { return isForceSpecified; }
    private void ResetisForce() { isForceSpecified = false; }
    private int? _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level { get { return _level ?? default(int); } set { _level = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool levelSpecified { get { return _level != null; } set { if (value == (_level == null)) _level = value ? this.level : (int?)null; } }
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }
    private string _popText;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"popText", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string popText { get { return _popText ?? ""; } set { _popText = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool popTextSpecified { get { return _popText != null; } set { if (value == (_popText == null)) _popText = value ? this.popText : null; } }
    private bool ShouldSerializepopText() { return popTextSpecified; }
    private void ResetpopText() { popTextSpecified = false; }
    private int? _preGid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"preGid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int preGid { get { return _preGid ?? default(int); } set { _preGid = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool preGidSpecified { get { return _preGid != null; } set { if (value == (_preGid == null)) _preGid = value ? this.preGid : (int?)null; } }
    private bool ShouldSerializepreGid() { return preGidSpecified; }
    private void ResetpreGid() { preGidSpecified = false; }
    private int? _stepNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"stepNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stepNum { get { return _stepNum ?? default(int); } set { _stepNum = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool stepNumSpecified { get { return _stepNum != null; } set { if (value == (_stepNum == null)) _stepNum = value ? this.stepNum : (int?)null; } }
    private bool ShouldSerializestepNum() { return stepNumSpecified; }
    private void ResetstepNum() { stepNumSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
