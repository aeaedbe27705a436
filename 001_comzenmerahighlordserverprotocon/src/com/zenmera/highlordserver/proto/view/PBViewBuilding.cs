/*
 * Describes one building as a protobuf-net message: position, level, status, timer and type, plus
 * two repeated parts. Those parts are the ids of helping users and a list of nested production
 * entries. The nested production type is its own message with its own extension store. Each
 * nesting level keeps unknown wire fields separately, so an unrecognised field inside a production
 * entry stays with that entry.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewBuilding")]
  public class PBViewBuilding : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Float members use protobuf's fixed 32-bit encoding by default, so each coordinate costs four
    /// bytes on the wire whatever its value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"centerX")]
    public float centerX { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"centerY")]
    public float centerY { get; set; }
    /// <summary>
    /// Get-only and never null; deserializing calls Add on this list, so reading into an instance
    /// that already has ids appends rather than replaces.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"helpUers")]
    public global::System.Collections.Generic.List<long> helpUers { get; } = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(4, Name=@"key")]
    public long key { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"level")]
    public int level { get; set; }
    /// <summary>
    /// Each production is written as a length-delimited sub-message under tag 6; an empty list
    /// writes nothing, and the receiver then sees an empty list, not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"productions")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewBuilding.PBViewBuildingProduction> productions { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewBuilding.PBViewBuildingProduction>();
    [global::ProtoBuf.ProtoMember(7, Name=@"status")]
    public int status { get; set; }
    [global::ProtoBuf.ProtoMember(8, Name=@"timeLeft")]
    public int timeLeft { get; set; }
    [global::ProtoBuf.ProtoMember(9, Name=@"type")]
    public int type { get; set; }
    [global::ProtoBuf.ProtoContract(Name=@"PBProduceType")]
    public enum PBProduceType
    {
    }
    /// <summary>
    /// Nested message for one production slot: three ints read under tags 1 to 3 of the
    /// sub-message, independent of the outer building's tags.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBViewBuildingProduction")]
    public class PBViewBuildingProduction : global::ProtoBuf.IExtensible
    {
      [global::ProtoBuf.ProtoMember(1, Name=@"production")]
      public int production { get; set; }
      [global::ProtoBuf.ProtoMember(2, Name=@"productionCount")]
      public int productionCount { get; set; }
      [global::ProtoBuf.ProtoMember(3, Name=@"productionType")]
      public int productionType { get; set; }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
