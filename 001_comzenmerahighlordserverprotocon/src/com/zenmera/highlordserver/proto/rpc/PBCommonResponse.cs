/*
 * Carries the outcome shared by every call: a success flag, an error code, config, view changes,
 * created and deleted objects, notifications and mail ids. Each wrapper nests it at tag 3 as
 * commonResponse, next to its own call-specific response. Optional tags 7 and 10 use a nullable
 * backing field plus a Specified flag, so that absence differs from false or empty text. The two
 * repeated tags are getter-only lists.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBCommonResponse")]
  public class PBCommonResponse : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"alliance")]
    public com.zenmera.highlordserver.proto.view.PBViewAlliance alliance { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"city")]
    public com.zenmera.highlordserver.proto.view.PBViewUser city { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"conf")]
    public com.zenmera.highlordserver.proto.config.PBConf conf { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"create")]
    public com.zenmera.highlordserver.proto.view.PBViewCreate create { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"delete")]
    public com.zenmera.highlordserver.proto.view.PBViewDelete delete { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"error")]
    public int error { get; set; }
    /// <summary>
    /// Null means tag 7 was not received. The getter then reports false, so only hasMailIdSpecified
    /// tells an absent value from an explicit false.
    /// </summary>
    private bool? _hasMailId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"hasMailId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasMailId { get { return _hasMailId ?? default(bool); } set { _hasMailId = value; } }
    /// <summary>
    /// Example: with the field unset, setting this to true stores the getter's false, so tag 7 is
    /// then written with value false. Setting it to false nulls the field and stops it being
    /// written.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasMailIdSpecified { get { return _hasMailId != null; } set { if (value == (_hasMailId == null)) _hasMailId = value ? this.hasMailId : (bool?)null; } }
    private bool ShouldSerializehasMailId() { return hasMailIdSpecified; }
    private void ResethasMailId() { hasMailIdSpecified = false; }
    /// <summary>
    /// Getter-only and created empty, so it is never null. With no setter, decoded ids can only be
    /// appended to this same list instance.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"mailIds")]
    public global::System.Collections.Generic.List<long> mailIds { get; } = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(9, Name=@"notifications")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewNotification> notifications { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewNotification>();
    /// <summary>
    /// Null means tag 10 is absent. The getter turns that into "", so a blank server and a missing
    /// one look alike unless serverSpecified is checked.
    /// </summary>
    private string _server;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"server", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string server { get { return _server ?? ""; } set { _server = value; } }
    /// <summary>
    /// Setting this to true while unset stores "", so tag 10 is then written as an empty string.
    /// Setting it to false removes the field.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool serverSpecified { get { return _server != null; } set { if (value == (_server == null)) _server = value ? this.server : null; } }
    private bool ShouldSerializeserver() { return serverSpecified; }
    private void Resetserver() { serverSpecified = false; }
    [global::ProtoBuf.ProtoMember(11, Name=@"success")]
    public bool success { get; set; }
    [global::ProtoBuf.ProtoMember(12, Name=@"update")]
    public com.zenmera.highlordserver.proto.view.PBViewUpdate update { get; set; }
    /// <summary>
    /// Holds undeclared tags from the wire so that they are written back out on re-encode.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
