/*
 * Defines three races as a protobuf-net enum in which race_Human is 0, and so the C# default,
 * race_Orcs is 1 and race_Elf is 2.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBRace")]
  public enum PBRace
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"race_Human", Value=0)]
    race_Human = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"race_Orcs", Value=1)]
    race_Orcs = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"race_Elf", Value=2)]
    race_Elf = 2
  }
    
}
