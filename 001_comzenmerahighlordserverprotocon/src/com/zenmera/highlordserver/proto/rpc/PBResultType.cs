/*
 * Defines a three-value result enum in the rpc namespace, where win is 0 and so the default, lose
 * is 1 and unfinished is 2.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::ProtoBuf.ProtoContract(Name=@"PBResultType")]
  public enum PBResultType
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"win", Value=0)]
    win = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"lose", Value=1)]
    lose = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"unfinished", Value=2)]
    unfinished = 2
  }
    
}
