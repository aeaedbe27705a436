/*
 * Defines five unit categories as a protobuf-net enum numbered 0 to 4 without gaps. Here soldier
 * is 0, which also makes it the default value when no category has been set.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBWarriorCategory")]
  public enum PBWarriorCategory
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"soldier", Value=0)]
    soldier = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"hero", Value=1)]
    hero = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"monster", Value=2)]
    monster = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"wall", Value=3)]
    wall = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"block", Value=4)]
    block = 4
  }
    
}
