/*
 * Protobuf enum of hero states whose only named value is eHeroCarried.
 */
namespace com.zenmera.highlordserver.proto.@base
{
  [global::ProtoBuf.ProtoContract(Name=@"PBHeroState")]
  public enum PBHeroState
  {
    [global::ProtoBuf.ProtoEnum(Name=@"eHeroCarried", Value=1)]
    eHeroCarried = 1
  }
}
