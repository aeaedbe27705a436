/*
 * Defines five target position kinds as a protobuf-net enum numbered 0 to 4, where front is 0 and
 * so the default.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBTargetPosition")]
  public enum PBTargetPosition
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"front", Value=0)]
    front = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"random", Value=1)]
    random = 1,
    /// <summary>
    /// The spelling arround is used in both the member and its wire name, so both have to change
    /// together.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"arround", Value=2)]
    arround = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"mostFront", Value=3)]
    mostFront = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"parabola", Value=4)]
    parabola = 4
  }
    
}
