/*
 * Names the warrior states; WS_ARMY travels as the number 1.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBWarriorState")]
  public enum PBWarriorState
  {
    [global::ProtoBuf.ProtoEnum(Name=@"WS_ARMY", Value=1)]
    WS_ARMY = 1
  }
}
