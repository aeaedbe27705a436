/*
 * protobuf-net contract for a user's technology levels. Two repeated lists of the nested
 * PBViewTechLevel sit at fields 1 and 3. An optional key sits between them at field 2, and its
 * presence is tracked apart from its value.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserTech")]
  public class PBViewUserTech : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"allianceTechLevel")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTech.PBViewTechLevel> allianceTechLevel { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTech.PBViewTechLevel>();
    /// <summary>
    /// Null means key was not on the wire; the key getter then returns 0, so 0 and absent look
    /// alike through key alone.
    /// </summary>
    private long? _key;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long key { get { return _key ?? default(long); } set { _key = value; } }
    /// <summary>
    /// keySpecified reports presence. Setting it true while unset stores 0 from the getter, and
    /// setting it false clears the value. Setting it to its current state changes nothing, so an
    /// existing key is kept.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool keySpecified { get { return _key != null; } set { if (value == (_key == null)) _key = value ? this.key : (long?)null; } }
    /// <summary>
    /// protobuf-net finds ShouldSerializekey and Resetkey by name, so key is written only when set,
    /// and a reset makes it absent again.
    /// </summary>
    private bool ShouldSerializekey() { return keySpecified; }
    private void Resetkey() { keySpecified = false; }
    [global::ProtoBuf.ProtoMember(3, Name=@"techLevel")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTech.PBViewTechLevel> techLevel { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserTech.PBViewTechLevel>();
    /// <summary>
    /// Each entry pairs a technology type with its level; both are plain ints, read as 0 when
    /// missing.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewTechLevel")]
    public class PBViewTechLevel : global::ProtoBuf.IExtensible
    {
      [global::ProtoBuf.ProtoMember(1, Name=@"level")]
      public int level { get; set; }
      [global::ProtoBuf.ProtoMember(2, Name=@"type")]
      public int type { get; set; }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
