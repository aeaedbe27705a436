/*
 * Holds one scenario entry as a protobuf message. It carries gid, step and sequence integers, an
 * interlocutor kind typed by the nested PBInterlocutorType, an action type, a speaker id and name,
 * and model, texture and text strings.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBScenarioConf")]
  public class PBScenarioConf : global::ProtoBuf.IExtensible
  {
      [global::ProtoBuf.ProtoMember(1, Name=@"gid")]
      public int gid { get; set; }
      [global::ProtoBuf.ProtoMember(2, Name=@"step")]
      public int step { get; set; }
      [global::ProtoBuf.ProtoMember(3, Name=@"sequence")]
      public int sequence { get; set; }
      /// <summary>
      /// When the field is absent, the property keeps its default of TYPE_NPC, because that member
      /// has the value 0.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, Name=@"interlocutor")]
      public com.zenmera.highlordserver.proto.config.PBScenarioConf.PBInterlocutorType interlocutor { get; set; }
      [global::ProtoBuf.ProtoMember(5, Name=@"actionType")]
      public int actionType { get; set; }
      [global::ProtoBuf.ProtoMember(6, Name=@"speaker")]
      public int speaker { get; set; }
      [global::ProtoBuf.ProtoMember(7, Name=@"speakerName")]
      public string speakerName { get; set; }
      [global::ProtoBuf.ProtoMember(8, Name=@"model")]
      public string model { get; set; }
      [global::ProtoBuf.ProtoMember(9, Name=@"texture")]
      public string texture { get; set; }
      [global::ProtoBuf.ProtoMember(10, Name=@"text")]
      public string text { get; set; }

    [global::ProtoBuf.ProtoContract(Name=@"PBGamePointType")]
    public enum PBGamePointType
    {
    }
    /// <summary>
    /// Wire values come from each ProtoEnum Value, so renumbering a member would change how stored
    /// entries decode. Renaming the C# member alone does not.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBInterlocutorType")]
    public enum PBInterlocutorType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_NPC", Value=0)]
      TYPE_NPC = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_PLAYER", Value=1)]
      TYPE_PLAYER = 1
    }
    /// <summary>
    /// Holds unknown tags met while decoding, so that a later encode writes them back unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
