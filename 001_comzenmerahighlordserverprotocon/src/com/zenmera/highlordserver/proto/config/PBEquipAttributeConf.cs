/*
 * Describes one attribute entry as three fields: a string type and two floats. PBEquipConf carries
 * a list of these under its field 2.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBEquipAttributeConf")]
  public class PBEquipAttributeConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Float fields are written as fixed 32-bit values, so fractional growth values survive the
    /// round trip.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"attrGrowth")]
    public float attrGrowth { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"attrType")]
    public string attrType { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"initValue")]
    public float initValue { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
