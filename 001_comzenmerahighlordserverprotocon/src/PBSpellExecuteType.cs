/*
 * Defines four spell execution kinds as a protobuf-net enum numbered 0 to 3. Of these, trace is 0
 * and therefore the C# default.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBSpellExecuteType")]
  public enum PBSpellExecuteType
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"trace", Value=0)]
    trace = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"aoe", Value=1)]
    aoe = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"call", Value=2)]
    call = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"rush", Value=3)]
    rush = 3
  }
    
}
