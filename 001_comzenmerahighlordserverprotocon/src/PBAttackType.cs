/*
 * Defines a two-value protobuf-net enum in which physical is 0, the default, and magic is 1.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBAttackType")]
  public enum PBAttackType
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"physical", Value=0)]
    physical = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"magic", Value=1)]
    magic = 1
  }
    
}
