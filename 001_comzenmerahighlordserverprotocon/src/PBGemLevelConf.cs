/*
 * Holds one level's configuration record as a protobuf-net contract: scalar fields for level,
 * fusion count, icon, user level, name and description ids, ability value and buy price, plus
 * three lists of PBViewReward entries. Each scalar lives in a nullable backing field, so "never
 * set" can be told apart from a value equal to the type's default. Its Specified property,
 * ShouldSerialize method and Reset method all read or write that same field, which decides whether
 * the field is written. Fields the contract does not know are kept in an extension object so they
 * can survive a round trip.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBGemLevelConf")]
  public class PBGemLevelConf : global::ProtoBuf.IExtensible
  { 
    
    /// <summary>
    /// A null here means the field is absent, and it will be left out when serialized; any assigned
    /// value, even 0, marks it present.
    /// </summary>
    private int? _level;    
    /// <summary>
    /// TwosComplement writes the value as a plain varint, so a negative level takes the full ten
    /// bytes rather than a zigzag encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      // If the field is absent, the getter returns 0, so callers cannot tell "absent" from "zero"
      // without checking levelSpecified.
      get { return _level ?? default(int); }
      set { _level = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool levelSpecified
    {
      get { return _level != null; }
      // The setter only acts when the requested state differs from the current one. For example,
      // with _level null, setting true stores this.level, which is 0 at that point. Setting false
      // clears the field to null, and repeating either call changes nothing.
      set { if (value == (_level == null)) _level = value ? this.level : (int?)null; }
    }
    /// <summary>
    /// By naming convention, protobuf-net calls ShouldSerializelevel to decide whether to write
    /// field 1, and calls Resetlevel to clear it. Both go through levelSpecified, so all three
    /// share the same null check.
    /// </summary>
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }
    
    private int? _fusionCount;    
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"fusionCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fusionCount
    {
      get { return _fusionCount ?? default(int); }
      set { _fusionCount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool fusionCountSpecified
    {
      get { return _fusionCount != null; }
      set { if (value == (_fusionCount == null)) _fusionCount = value ? this.fusionCount : (int?)null; }
    }
    private bool ShouldSerializefusionCount() { return fusionCountSpecified; }
    private void ResetfusionCount() { fusionCountSpecified = false; }
    
    private string _icon;    
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string icon
    {
      // Strings follow the same presence rule, but an absent value reads as an empty string;
      // assigning null through the setter makes the field absent again.
      get { return _icon ?? ""; }
      set { _icon = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool iconSpecified
    {
      get { return _icon != null; }
      set { if (value == (_icon == null)) _icon = value ? this.icon : null; }
    }
    private bool ShouldSerializeicon() { return iconSpecified; }
    private void Reseticon() { iconSpecified = false; }
    
    /// <summary>
    /// The list is readonly and has no setter, so callers and deserialization can only change it in
    /// place. Incoming entries for field 4 are appended, and an empty list writes nothing for that
    /// field.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> _fusionCost = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMemberAttribute(4, Name=@"fusionCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> fusionCost
    {
      get { return _fusionCost; }
    }
  
    /// <summary>
    /// Works the same way as fusionCost: a repeated field number 5 with no presence flag, where
    /// emptiness stands for absence.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> _sellReward = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMemberAttribute(5, Name=@"sellReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> sellReward
    {
      get { return _sellReward; }
    }
  
    /// <summary>
    /// Repeated field 6 follows the same in-place, append-only rule as the other two lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> _buyCost = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward>();
    [global::ProtoBuf.ProtoMemberAttribute(6, Name=@"buyCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewReward> buyCost
    {
      get { return _buyCost; }
    }
  
    private float? _abilityValue;    
    /// <summary>
    /// FixedSize writes the float as four bytes. An absent value reads as 0f, and
    /// abilityValueSpecified can tell it apart from an explicit 0f.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"abilityValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float abilityValue
    {
      get { return _abilityValue ?? default(float); }
      set { _abilityValue = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool abilityValueSpecified
    {
      get { return _abilityValue != null; }
      set { if (value == (_abilityValue == null)) _abilityValue = value ? this.abilityValue : (float?)null; }
    }
    private bool ShouldSerializeabilityValue() { return abilityValueSpecified; }
    private void ResetabilityValue() { abilityValueSpecified = false; }
    
    private int? _userLevel;    
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"userLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int userLevel
    {
      get { return _userLevel ?? default(int); }
      set { _userLevel = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool userLevelSpecified
    {
      get { return _userLevel != null; }
      // Works like levelSpecified: turning presence on keeps the current value, which is 0 if the
      // field was absent.
      set { if (value == (_userLevel == null)) _userLevel = value ? this.userLevel : (int?)null; }
    }
    private bool ShouldSerializeuserLevel() { return userLevelSpecified; }
    private void ResetuserLevel() { userLevelSpecified = false; }
    
    private string _nameId;    
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"nameId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string nameId
    {
      get { return _nameId ?? ""; }
      set { _nameId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nameIdSpecified
    {
      get { return _nameId != null; }
      set { if (value == (_nameId == null)) _nameId = value ? this.nameId : null; }
    }
    private bool ShouldSerializenameId() { return nameIdSpecified; }
    private void ResetnameId() { nameIdSpecified = false; }
    
    private string _descId;    
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"descId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string descId
    {
      get { return _descId ?? ""; }
      set { _descId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool descIdSpecified
    {
      get { return _descId != null; }
      set { if (value == (_descId == null)) _descId = value ? this.descId : null; }
    }
    private bool ShouldSerializedescId() { return descIdSpecified; }
    private void ResetdescId() { descIdSpecified = false; }
    
    /// <summary>
    /// Like the other int fields, buyPrice is a varint, and 0 means "unset" only when
    /// buyPriceSpecified is false.
    /// </summary>
    private int? _buyPrice;    
    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"buyPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buyPrice
    {
      get { return _buyPrice ?? default(int); }
      set { _buyPrice = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool buyPriceSpecified
    {
      get { return _buyPrice != null; }
      set { if (value == (_buyPrice == null)) _buyPrice = value ? this.buyPrice : (int?)null; }
    }
    private bool ShouldSerializebuyPrice() { return buyPriceSpecified; }
    private void ResetbuyPrice() { buyPriceSpecified = false; }
    
    /// <summary>
    /// Starts as null and is created only when protobuf-net asks for it with createIfMissing true.
    /// It holds the raw data of unknown field numbers so they can be written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Passes the field by ref so that Extensible.GetExtensionObject can create it lazily and store
    /// it here; with createIfMissing false, an unset field stays null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
