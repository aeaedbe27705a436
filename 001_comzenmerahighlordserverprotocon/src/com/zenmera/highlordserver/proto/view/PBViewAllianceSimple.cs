/*
 * Defines a protobuf-net view contract for a short alliance summary made of name, sign, numeric
 * fields and an int list.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewAllianceSimple")]
  public class PBViewAllianceSimple : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"allianceName")]
    public string allianceName { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"count")]
    public int count { get; set; }
    /// <summary>
    /// Get-only list, never null; each int decoded at tag 3 is appended.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"icons")]
    public global::System.Collections.Generic.List<int> icons { get; } = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Plain 64-bit field; with no presence flag, a missing value reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"key")]
    public long key { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"level")]
    public int level { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"rank")]
    public int rank { get; set; }
    /// <summary>
    /// String at tag 7; it stays null when nothing has been assigned or read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"sign")]
    public string sign { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
