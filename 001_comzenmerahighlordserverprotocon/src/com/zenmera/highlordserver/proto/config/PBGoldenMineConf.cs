/*
 * Mine config record that uses the optional-field pattern. Each int is held in a nullable backing
 * field, so an absent field and an explicit 0 stay distinct. The public property hides this by
 * returning 0 when null, and the Specified property exposes presence. Protobuf-net calls the
 * private ShouldSerialize and Reset methods by naming convention, to skip unset fields when
 * writing and to clear them.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBGoldenMineConf")]
  public class PBGoldenMineConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null means field 1 was neither read nor set. Any assignment through level, even 0, makes it
    /// present.
    /// </summary>
    private int? _level;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level { get { return _level ?? default(int); } set { _level = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool levelSpecified { get { return _level != null; } set { if (value == (_level == null)) _level = value ? this.level : (int?)null; } }
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }
    private int? _minHarvestScale;
    /// <summary>
    /// Declared before fields 2 and 3 but numbered 4. Encoding follows the numbers, so reordering
    /// the declarations changes nothing on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"minHarvestScale", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int minHarvestScale { get { return _minHarvestScale ?? default(int); } set { _minHarvestScale = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool minHarvestScaleSpecified { get { return _minHarvestScale != null; } set { if (value == (_minHarvestScale == null)) _minHarvestScale = value ? this.minHarvestScale : (int?)null; } }
    private bool ShouldSerializeminHarvestScale() { return minHarvestScaleSpecified; }
    private void ResetminHarvestScale() { minHarvestScaleSpecified = false; }
    private int? _productionPerHour;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"productionPerHour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int productionPerHour { get { return _productionPerHour ?? default(int); } set { _productionPerHour = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool productionPerHourSpecified { get { return _productionPerHour != null; } set { if (value == (_productionPerHour == null)) _productionPerHour = value ? this.productionPerHour : (int?)null; } }
    private bool ShouldSerializeproductionPerHour() { return productionPerHourSpecified; }
    private void ResetproductionPerHour() { productionPerHourSpecified = false; }
    private int? _storage;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"storage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int storage { get { return _storage ?? default(int); } set { _storage = value; } }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool storageSpecified { get { return _storage != null; } set { if (value == (_storage == null)) _storage = value ? this.storage : (int?)null; } }
    private bool ShouldSerializestorage() { return storageSpecified; }
    private void Resetstorage() { storageSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
