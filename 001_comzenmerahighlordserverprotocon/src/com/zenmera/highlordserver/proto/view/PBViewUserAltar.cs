/*
 * Carries altar state as a protobuf-net message with two optional scalars and a repeated list of
 * tech levels. Each scalar records presence in a nullable backing field. The serializer consults
 * the ShouldSerialize methods to skip unset scalars, so a reader can tell a stored false or zero
 * from a missing field.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserAltar")]
  public class PBViewUserAltar : global::ProtoBuf.IExtensible
  {
    private bool? _hasTechs;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hasTechs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasTechs { get { return _hasTechs ?? default(bool); } set { _hasTechs = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasTechsSpecified { get { return _hasTechs != null; } set { if (value == (_hasTechs == null)) _hasTechs = value ? this.hasTechs : (bool?)null; } }
    private bool ShouldSerializehasTechs() { return hasTechsSpecified; }
    private void ResethasTechs() { hasTechsSpecified = false; }
    private int? _sacrificePoint;
    /// <summary>
    /// TwosComplement writes a plain varint, so a negative sacrificePoint takes ten bytes on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sacrificePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sacrificePoint { get { return _sacrificePoint ?? default(int); } set { _sacrificePoint = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool sacrificePointSpecified { get { return _sacrificePoint != null; } set { if (value == (_sacrificePoint == null)) _sacrificePoint = value ? this.sacrificePoint : (int?)null; } }
    private bool ShouldSerializesacrificePoint() { return sacrificePointSpecified; }
    private void ResetsacrificePoint() { sacrificePointSpecified = false; }
    [global::ProtoBuf.ProtoMember(3, Name=@"techs")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTech.PBViewTechLevel> techs { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTech.PBViewTechLevel>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
