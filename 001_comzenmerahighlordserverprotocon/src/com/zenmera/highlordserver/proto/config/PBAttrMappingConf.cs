/*
 * Protobuf message holding five independent float lists named critical, dodge, shoot, tenacity and
 * value; nothing here requires them to have equal lengths or shared indexing.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAttrMappingConf")]
  public class PBAttrMappingConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each list is get-only and pre-created, so readers never see null, and a repeated field
    /// absent from the wire just leaves its list empty; every value is a 32-bit float.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"critical")]
    public global::System.Collections.Generic.List<float> critical { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(2, Name=@"dodge")]
    public global::System.Collections.Generic.List<float> dodge { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(3, Name=@"shoot")]
    public global::System.Collections.Generic.List<float> shoot { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(4, Name=@"tenacity")]
    public global::System.Collections.Generic.List<float> tenacity { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(5, Name=@"value")]
    public global::System.Collections.Generic.List<float> value { get; } = new global::System.Collections.Generic.List<float>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
