/*
 * Defines a two-member protobuf-net enum in which self is 0, the default, and enemy is 1.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBTargetGroup")]
  public enum PBTargetGroup
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"self", Value=0)]
    self = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"enemy", Value=1)]
    enemy = 1
  }
    
}
