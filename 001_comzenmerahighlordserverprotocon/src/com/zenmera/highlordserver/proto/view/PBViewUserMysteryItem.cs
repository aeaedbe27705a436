/*
 * Carries mystery-item refresh state as a protobuf-net message. leftMysteryRefreshTime tracks
 * whether it was set, while refreshCount is a plain int that reads as zero when absent.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserMysteryItem")]
  public class PBViewUserMysteryItem : global::ProtoBuf.IExtensible
  {
    private int? _leftMysteryRefreshTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"leftMysteryRefreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftMysteryRefreshTime { get { return _leftMysteryRefreshTime ?? default(int); } set { _leftMysteryRefreshTime = value; } }
    /// <summary>
    /// Turning this flag on for an unset value stores 0, and the field then goes on the wire.
    /// Turning it off nulls the backing field, after which ShouldSerializeleftMysteryRefreshTime
    /// returns false and the field is skipped.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool leftMysteryRefreshTimeSpecified { get { return _leftMysteryRefreshTime != null; } set { if (value == (_leftMysteryRefreshTime == null)) _leftMysteryRefreshTime = value ? this.leftMysteryRefreshTime : (int?)null; } }
    private bool ShouldSerializeleftMysteryRefreshTime() { return leftMysteryRefreshTimeSpecified; }
    private void ResetleftMysteryRefreshTime() { leftMysteryRefreshTimeSpecified = false; }
    [global::ProtoBuf.ProtoMember(2, Name=@"refreshCount")]
    public int refreshCount { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
