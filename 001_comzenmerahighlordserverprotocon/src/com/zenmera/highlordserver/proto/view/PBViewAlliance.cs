/*
 * Defines a protobuf-net view contract for an alliance that nests a simple alliance view and a
 * tech view, two optional scalars and a member list. The optional gold and hasMembers fields each
 * use a nullable backing field plus a Specified flag, so presence can be told apart from a default
 * value. protobuf-net finds the ShouldSerialize and Reset helpers by their name pattern rather
 * than by any call in this code.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewAlliance")]
  public class PBViewAlliance : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"allianceSimple")]
    public com.zenmera.highlordserver.proto.view.PBViewAllianceSimple allianceSimple { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"tech")]
    public com.zenmera.highlordserver.proto.view.PBViewUserTech tech { get; set; }
    /// <summary>
    /// Null means absent; the getter maps it to 0.
    /// </summary>
    private int? _gold;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gold { get { return _gold ?? default(int); } set { _gold = value; } }
    /// <summary>
    /// Setting this true while _gold is null stores the getter's 0, making the field present;
    /// setting it false while a value is held clears it; any other call changes nothing. So after
    /// gold = 0, goldSpecified is true and the 0 is still written.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool goldSpecified { get { return _gold != null; } set { if (value == (_gold == null)) _gold = value ? this.gold : (int?)null; } }
    /// <summary>
    /// Found by name, so renaming gold without renaming this helper and Resetgold breaks the link
    /// between them.
    /// </summary>
    private bool ShouldSerializegold() { return goldSpecified; }
    private void Resetgold() { goldSpecified = false; }
    /// <summary>
    /// Same presence pattern as gold: null means absent and the getter yields false.
    /// </summary>
    private bool? _hasMembers;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"hasMembers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasMembers { get { return _hasMembers ?? default(bool); } set { _hasMembers = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasMembersSpecified { get { return _hasMembers != null; } set { if (value == (_hasMembers == null)) _hasMembers = value ? this.hasMembers : (bool?)null; } }
    private bool ShouldSerializehasMembers() { return hasMembersSpecified; }
    private void ResethasMembers() { hasMembersSpecified = false; }
    /// <summary>
    /// Get-only member list, never null; decoded entries are appended.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"members")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserSimple> members { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserSimple>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
