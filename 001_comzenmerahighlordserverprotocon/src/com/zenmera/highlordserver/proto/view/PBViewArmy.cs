/*
 * Defines a protobuf-net view contract for an army: two optional flags and an optional 64-bit key
 * with tracked presence, plus two lists of small nested records. Each optional scalar stores a
 * nullable value, the getter maps null to the type's default, and a Specified flag reports or
 * changes presence. The soldier-level list at tag 4 and the soldier-count list at tag 5 hold the
 * nested classes below, each of which pairs an int type with a second int. protobuf-net finds the
 * ShouldSerialize and Reset helpers through their name pattern, so they must keep the names of
 * their fields.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewArmy")]
  public class PBViewArmy : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null means the flag was never set or read; the getter then yields false.
    /// </summary>
    private bool? _hasSoldierLevel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hasSoldierLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasSoldierLevel { get { return _hasSoldierLevel ?? default(bool); } set { _hasSoldierLevel = value; } }
    /// <summary>
    /// Setting this true while the field is absent stores false as an explicit value; setting it
    /// false while a value is held clears it back to absent.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasSoldierLevelSpecified { get { return _hasSoldierLevel != null; } set { if (value == (_hasSoldierLevel == null)) _hasSoldierLevel = value ? this.hasSoldierLevel : (bool?)null; } }
    private bool ShouldSerializehasSoldierLevel() { return hasSoldierLevelSpecified; }
    private void ResethasSoldierLevel() { hasSoldierLevelSpecified = false; }
    /// <summary>
    /// Same presence pattern as hasSoldierLevel, at tag 2.
    /// </summary>
    private bool? _hasSoldiers;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hasSoldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasSoldiers { get { return _hasSoldiers ?? default(bool); } set { _hasSoldiers = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool hasSoldiersSpecified { get { return _hasSoldiers != null; } set { if (value == (_hasSoldiers == null)) _hasSoldiers = value ? this.hasSoldiers : (bool?)null; } }
    private bool ShouldSerializehasSoldiers() { return hasSoldiersSpecified; }
    private void ResethasSoldiers() { hasSoldiersSpecified = false; }
    /// <summary>
    /// Optional 64-bit key; a value read back as 0 may be absent, so keySpecified is the way to
    /// tell the two cases apart.
    /// </summary>
    private long? _key;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long key { get { return _key ?? default(long); } set { _key = value; } }
    /// <summary>
    /// Example: with _key null, keySpecified = true makes _key 0 and the field present;
    /// keySpecified = false afterwards makes it null again.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool keySpecified { get { return _key != null; } set { if (value == (_key == null)) _key = value ? this.key : (long?)null; } }
    private bool ShouldSerializekey() { return keySpecified; }
    private void Resetkey() { keySpecified = false; }
    /// <summary>
    /// Both lists are get-only and created with the object, so neither is ever null; decoded
    /// entries are appended.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"soldierLevel")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewArmy.PBViewArmySoldierLevel> soldierLevel { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewArmy.PBViewArmySoldierLevel>();
    [global::ProtoBuf.ProtoMember(5, Name=@"soldiers")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewArmy.PBViewArmySoldierCount> soldiers { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewArmy.PBViewArmySoldierCount>();
    /// <summary>
    /// Nested record pairing a type with a count, in tags 2 and 1 respectively.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewArmySoldierCount")]
    public class PBViewArmySoldierCount : global::ProtoBuf.IExtensible
    {
      [global::ProtoBuf.ProtoMember(1, Name=@"count")]
      public int count { get; set; }
      [global::ProtoBuf.ProtoMember(2, Name=@"type")]
      public int type { get; set; }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Nested record pairing a type with a level.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewArmySoldierLevel")]
    public class PBViewArmySoldierLevel : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Declared before type but tagged 2; tag numbers, not declaration order, decide which wire
      /// field each property maps to, so type stays tag 1.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"level")]
      public int level { get; set; }

      [global::ProtoBuf.ProtoMember(1, Name=@"type")]
      public int type { get; set; }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Extension storage for the outer army contract; each nested record has its own.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
