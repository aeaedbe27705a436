/*
 * Defines a two-member protobuf-net enum where 0 is attackeffect_attack, the C# default, and 1 is
 * attackeffect_health.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBAttackEffectType")]
  public enum PBAttackEffectType
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"attackeffect_attack", Value=0)]
    attackeffect_attack = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"attackeffect_health", Value=1)]
    attackeffect_health = 1
  }
    
}
