/*
 * Protobuf enum with two values. CHEST, as 0, is also what an unset field of this type reads as.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBEWarriorAtkHitBone")]
  public enum PBEWarriorAtkHitBone
  {
    [global::ProtoBuf.ProtoEnum(Name=@"CHEST", Value=0)]
    CHEST = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"HEAD", Value=1)]
    HEAD = 1
  }
}
