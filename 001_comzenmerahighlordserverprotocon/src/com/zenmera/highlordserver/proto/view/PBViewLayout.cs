/*
 * Stores a named formation as a protobuf-net message: a list of long hero values and a list of int
 * warrior values. Nothing here ties the two lists to each other's length.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewLayout")]
  public class PBViewLayout : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"heroLayoutData")]
    public global::System.Collections.Generic.List<long> heroLayoutData { get; } = new global::System.Collections.Generic.List<long>();
    /// <summary>
    /// A null name is not written and reads back as null, not as an empty string.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"warriorLayoutData")]
    public global::System.Collections.Generic.List<int> warriorLayoutData { get; } = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
