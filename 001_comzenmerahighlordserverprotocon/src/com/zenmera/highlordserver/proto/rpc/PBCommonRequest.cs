/*
 * Holds the header a client sends with each call: client type, config version, checksums, token
 * and version string. Every wrapper in this namespace nests it at tag 1 as commonRequest.
 * protobuf-net maps each property to the tag number in its attribute.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBCommonRequest")]
  public class PBCommonRequest : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"clientType")]
    public string clientType { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"confVersion")]
    public int confVersion { get; set; }
    /// <summary>
    /// Backing field for optional tag 3. Null means absent, so ShouldSerializeinstanceMd5 skips it
    /// on write, and ResetinstanceMd5, which protobuf-net finds by name, clears it.
    /// </summary>
    private byte[] _instanceMd5;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"instanceMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] instanceMd5 { get { return _instanceMd5 ?? null; } set { _instanceMd5 = value; } }
    /// <summary>
    /// Setting this to false drops the bytes. Setting it to true while unset only stores the
    /// getter's null again, so tag 3 becomes present only once an array is assigned.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool instanceMd5Specified { get { return _instanceMd5 != null; } set { if (value == (_instanceMd5 == null)) _instanceMd5 = value ? this.instanceMd5 : null; } }
    private bool ShouldSerializeinstanceMd5() { return instanceMd5Specified; }
    private void ResetinstanceMd5() { instanceMd5Specified = false; }
    [global::ProtoBuf.ProtoMember(4, Name=@"md5")]
    public byte[] md5 { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"token")]
    public string token { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"version")]
    public string version { get; set; }
    /// <summary>
    /// Keeps fields with tags this class does not declare, so a decode and re-encode does not lose
    /// them. It is created only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
