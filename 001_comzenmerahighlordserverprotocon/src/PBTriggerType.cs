/*
 * Defines three trigger kinds as a protobuf-net enum in which tapToLaunch is 0 and therefore the
 * C# default. The numbers continue without gaps up to passive at 2.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBTriggerType")]
  public enum PBTriggerType
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"tapToLaunch", Value=0)]
    tapToLaunch = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"attackToLaunch", Value=1)]
    attackToLaunch = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"passive", Value=2)]
    passive = 2
  }
    
}
