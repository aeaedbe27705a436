/*
 * protobuf-net contract for a user's tavern counters: daily and lottery counts, plus the times of
 * the next custom and elite rewards, at fields 1 to 5. Plain int properties always hold a value,
 * so a field missing on the wire reads as 0.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewUserTavern")]
  public class PBViewUserTavern : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"dailyCustomCount")]
    public int dailyCustomCount { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"dailyElitCount")]
    public int dailyElitCount { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"lotteryElitCount")]
    public int lotteryElitCount { get; set; }
    /// <summary>
    /// Both next-reward times are 32-bit fields, unlike the long times of PBViewUserTask, so they
    /// hold values only up to int.MaxValue.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"nextGetRewardCustomTime")]
    public int nextGetRewardCustomTime { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"nextGetRewardElitTime")]
    public int nextGetRewardElitTime { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
