/*
 * Carries power-ranking coefficients as a protobuf message: nine scalar float factors on tags 1 to
 * 9 and two repeated float lists on tags 10 and 11. No calculation happens here; the class only
 * stores values that are decoded from or encoded to the protobuf wire format.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBPowerRankConf")]
  public class PBPowerRankConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Scalar floats stay 0 when their field is absent from decoded data, so a missing coefficient
    /// cannot be told apart from an explicit zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"userLvF")]
    public float userLvF { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"heroBase")]
    public float heroBase { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"heroLvF")]
    public float heroLvF { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"equipQualityF")]
    public float equipQualityF { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"equipLvF")]
    public float equipLvF { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"starGradeF")]
    public float starGradeF { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"gemF")]
    public float gemF { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"artQualityF")]
    public float artQualityF { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"artLvF")]
    public float artLvF { get; set; }
    /// <summary>
    /// Getter-only list created with the object, so it is never null. Decoding adds elements to it
    /// rather than replacing it, so decoding into an instance that already holds values appends to
    /// them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"skillF")]
    public global::System.Collections.Generic.List<float> skillF { get; } = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(11, Name=@"compositeF")]
    public global::System.Collections.Generic.List<float> compositeF { get; } = new global::System.Collections.Generic.List<float>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
