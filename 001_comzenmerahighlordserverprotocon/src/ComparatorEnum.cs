/*
 * Defines six comparison operators as a protobuf-net enum, each pinned to a fixed wire number from
 * 0 to 5.
 */
namespace com.zenmera.highlordserver.proto.config
{
  /// <summary>
  /// Only the numbers travel in the binary protobuf encoding, and the Name strings feed the schema
  /// name.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ComparatorEnum")]
  public enum ComparatorEnum
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"equal", Value=0)]
    equal = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"notEqual", Value=1)]
    notEqual = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"bigger", Value=2)]
    bigger = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"smaller", Value=3)]
    smaller = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"biggerEqual", Value=4)]
    biggerEqual = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"smallerEqual", Value=5)]
    smallerEqual = 5
  }
    
}
