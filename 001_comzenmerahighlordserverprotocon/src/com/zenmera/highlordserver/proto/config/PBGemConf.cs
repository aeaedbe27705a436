/*
 * Gem config record that holds scalar fields and a nested list of PBGemLevelConf messages under
 * field 4, one sub-message per list entry.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBGemConf")]
  public class PBGemConf : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"ablility")]
    public string ablility { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"description")]
    public string description { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"gid")]
    public int gid { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"levels")]
    public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBGemLevelConf> levels { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.config.PBGemLevelConf>();
    [global::ProtoBuf.ProtoMember(5, Name=@"name")]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(6, Name=@"type")]
    public int type { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
