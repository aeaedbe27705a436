/*
 * Defines six attack configuration kinds as a protobuf-net enum numbered 0 to 5. Each wire name
 * carries an attackconfig_ prefix that the other enums here do not use.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBAttackConfigType")]
  public enum PBAttackConfigType
  {    
    /// <summary>
    /// Being 0, this member is the C# default of the enum.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"attackconfig_trace", Value=0)]
    attackconfig_trace = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"attackconfig_call", Value=1)]
    attackconfig_call = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"attackconfig_untraceRandom", Value=2)]
    attackconfig_untraceRandom = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"attackconfig_untraceThrough", Value=3)]
    attackconfig_untraceThrough = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"attackconfig_around", Value=4)]
    attackconfig_around = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"attackconfig_halo", Value=5)]
    attackconfig_halo = 5
  }
    
}
