/*
 * Holds one hero team record as a protobuf message: a gid, a list of hero ids, name and
 * description ids, and five float scale factors. The scale factors are optional and keep their
 * presence in nullable backing fields exposed through Specified flags. The serializer uses the
 * private ShouldSerialize and Reset methods to write or clear each scale by that flag. gid and the
 * two string ids are plain members, so an absent field leaves 0 or null. Unknown tags are
 * preserved in the extension object.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBHeroTeamConf")]
  public class PBHeroTeamConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null in the backing field means the scale was never set. The getter falls back to 0f, and
    /// apScaleSpecified reports which case applies. Tag order and declaration order differ, and
    /// only the tag numbers matter for the encoding.
    /// </summary>
    private float? _apScale;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"apScale", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float apScale { get { return _apScale ?? default(float); } set { _apScale = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool apScaleSpecified { get { return _apScale != null; } set { if (value == (_apScale == null)) _apScale = value ? this.apScale : (float?)null; } }
    private bool ShouldSerializeapScale() { return apScaleSpecified; }
    private void ResetapScale() { apScaleSpecified = false; }
    private float? _attackScale;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"attackScale", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float attackScale { get { return _attackScale ?? default(float); } set { _attackScale = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool attackScaleSpecified { get { return _attackScale != null; } set { if (value == (_attackScale == null)) _attackScale = value ? this.attackScale : (float?)null; } }
    private bool ShouldSerializeattackScale() { return attackScaleSpecified; }
    private void ResetattackScale() { attackScaleSpecified = false; }
    /// <summary>
    /// This string has no fallback, so it reads null when absent. The optional discriptionId on
    /// PBHeroArtifactConf reads as an empty string instead, so code handling both must not assume
    /// the same absent value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"discriptionId")]
    public string discriptionId { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"gid")]
    public int gid { get; set; }
    /// <summary>
    /// The list is never null because it is created with the object and cannot be replaced. Decoded
    /// ids are appended to it, and it stays empty when tag 5 is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"heroId")]
    public global::System.Collections.Generic.List<int> heroId { get; } = new global::System.Collections.Generic.List<int>();
    private float? _hpScale;
    /// <summary>
    /// FixedSize writes each scale as 4 bytes. ShouldSerializehpScale skips the field entirely
    /// while _hpScale is null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"hpScale", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float hpScale { get { return _hpScale ?? default(float); } set { _hpScale = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hpScaleSpecified { get { return _hpScale != null; } set { if (value == (_hpScale == null)) _hpScale = value ? this.hpScale : (float?)null; } }
    private bool ShouldSerializehpScale() { return hpScaleSpecified; }
    private void ResethpScale() { hpScaleSpecified = false; }
    private float? _magicArmorScale;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"magicArmorScale", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float magicArmorScale { get { return _magicArmorScale ?? default(float); } set { _magicArmorScale = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool magicArmorScaleSpecified { get { return _magicArmorScale != null; } set { if (value == (_magicArmorScale == null)) _magicArmorScale = value ? this.magicArmorScale : (float?)null; } }
    private bool ShouldSerializemagicArmorScale() { return magicArmorScaleSpecified; }
    private void ResetmagicArmorScale() { magicArmorScaleSpecified = false; }
    [global::ProtoBuf.ProtoMember(8, Name=@"nameId")]
    public string nameId { get; set; }
    private float? _physicalArmorScale;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"physicalArmorScale", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float physicalArmorScale { get { return _physicalArmorScale ?? default(float); } set { _physicalArmorScale = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool physicalArmorScaleSpecified { get { return _physicalArmorScale != null; } set { if (value == (_physicalArmorScale == null)) _physicalArmorScale = value ? this.physicalArmorScale : (float?)null; } }
    private bool ShouldSerializephysicalArmorScale() { return physicalArmorScaleSpecified; }
    private void ResetphysicalArmorScale() { physicalArmorScaleSpecified = false; }
    /// <summary>
    /// Keeps fields whose tags are not declared here so that they are carried through when the
    /// object is written again. It is created lazily by the explicit IExtensible method.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
