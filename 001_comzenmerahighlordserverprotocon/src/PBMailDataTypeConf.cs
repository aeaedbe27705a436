/*
 * Defines the keys of mail data fields as a protobuf-net enum, with wire names equal to the member
 * names. The numbers run 0 through 11 and then 15 through 23, so the C# value and the encoded
 * number always agree for a defined member. A cast from 12, 13 or 14 still produces a
 * PBMailDataTypeConf value, but one that matches no named member, so any switch over this type
 * needs its own default branch for it.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBMailDataTypeConf")]
  public enum PBMailDataTypeConf
  {    
    [global::ProtoBuf.ProtoEnum(Name=@"title", Value=0)]
    title = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"content", Value=1)]
    content = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"user_name", Value=2)]
    user_name = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"new_name", Value=3)]
    new_name = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"reward_type", Value=4)]
    reward_type = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"count", Value=5)]
    count = 5,
    /// <summary>
    /// The spelling countribution appears in both the member and its wire name, and it has to stay
    /// the same in both places for the schema name to match.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"countribution", Value=6)]
    countribution = 6,
    [global::ProtoBuf.ProtoEnum(Name=@"tech", Value=7)]
    tech = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"level", Value=8)]
    level = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"attack_user", Value=9)]
    attack_user = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"defence_user", Value=10)]
    defence_user = 10,
    [global::ProtoBuf.ProtoEnum(Name=@"playback", Value=11)]
    playback = 11,
    /// <summary>
    /// No members use the numbers 12 to 14, and here the numbering jumps from playback at 11 to
    /// reward at 15.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"reward", Value=15)]
    reward = 15,
    [global::ProtoBuf.ProtoEnum(Name=@"grab_fragment", Value=16)]
    grab_fragment = 16,
    [global::ProtoBuf.ProtoEnum(Name=@"rank_change", Value=17)]
    rank_change = 17,
    [global::ProtoBuf.ProtoEnum(Name=@"title_id", Value=18)]
    title_id = 18,
    [global::ProtoBuf.ProtoEnum(Name=@"rank_score", Value=19)]
    rank_score = 19,
    [global::ProtoBuf.ProtoEnum(Name=@"heros_not_in_battle", Value=20)]
    heros_not_in_battle = 20,
    [global::ProtoBuf.ProtoEnum(Name=@"rank", Value=21)]
    rank = 21,
    [global::ProtoBuf.ProtoEnum(Name=@"content_id", Value=22)]
    content_id = 22,
    /// <summary>
    /// Since 23 is the highest number used, new keys can be added from 24 upward.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"sender_name", Value=23)]
    sender_name = 23
  }
    
}
