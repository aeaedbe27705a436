/*
 * Defines the protobuf envelope for the server list exchange. The request carries a create flag,
 * device details, an email, an invite code and a password. The response returns an account view, a
 * list of servers, a suggested server id, a user id and per-user server entries. The last server
 * id is the one field whose presence is tracked apart from its value, through a nullable backing
 * field and a matching Specified flag. Like the other messages, the parts sit under tags 1 to 4
 * and unknown fields are kept in extension objects.
 */
namespace com.zenmera.highlordserver.proto.rpc
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBGetServerListMessage")]
  public class PBGetServerListMessage : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name=@"commonRequest")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonRequest commonRequest { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"request")]
    public com.zenmera.highlordserver.proto.rpc.PBGetServerListMessage.PBRequest request { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"commonResponse")]
    public com.zenmera.highlordserver.proto.rpc.PBCommonResponse commonResponse { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"response")]
    public com.zenmera.highlordserver.proto.rpc.PBGetServerListMessage.PBResponse response { get; set; }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRequest")]
    public class PBRequest : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// A plain bool, so false and an absent field read back the same; a reader cannot tell
      /// whether the sender left it out.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"createNew")]
      public bool createNew { get; set; }
      /// <summary>
      /// The string fields are null until set, and a null string is left out when writing, so an
      /// absent field reads back as null rather than as an empty string.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"deviceId")]
      public string deviceId { get; set; }
      [global::ProtoBuf.ProtoMember(3, Name=@"deviceModel")]
      public string deviceModel { get; set; }
      [global::ProtoBuf.ProtoMember(4, Name=@"email")]
      public string email { get; set; }
      [global::ProtoBuf.ProtoMember(5, Name=@"inviteCode")]
      public string inviteCode { get; set; }
      [global::ProtoBuf.ProtoMember(6, Name=@"password")]
      public string password { get; set; }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBResponse")]
    public class PBResponse : global::ProtoBuf.IExtensible
    {
      [global::ProtoBuf.ProtoMember(1, Name=@"account")]
      public com.zenmera.highlordserver.proto.view.PBViewUserAccount account { get; set; }
      /// <summary>
      /// Holds the value and whether it is set in one place: null means absent, and any number,
      /// zero included, means present.
      /// </summary>
      private int? _lastServerIdInt;
      /// <summary>
      /// TwosComplement writes a plain varint, so a negative id takes ten bytes on the wire;
      /// reading when nothing is stored gives 0, and setting any value, 0 included, marks the field
      /// as present.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"lastServerIdInt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int lastServerIdInt { get { return _lastServerIdInt ?? default(int); } set { _lastServerIdInt = value; } }
      /// <summary>
      /// The setter changes state only when asked to flip it: with the field null, setting true
      /// stores 0 (the current getter result); with the field 7, setting false clears it to null;
      /// setting true while 7 is stored leaves 7 in place.
      /// </summary>
      [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
      public bool lastServerIdIntSpecified { get { return _lastServerIdInt != null; } set { if (value == (_lastServerIdInt == null)) _lastServerIdInt = value ? this.lastServerIdInt : (int?)null; } }
      /// <summary>
      /// Together with the Specified flag these let the serializer skip the field when it is
      /// absent, and let resetting put it back to null.
      /// </summary>
      private bool ShouldSerializelastServerIdInt() { return lastServerIdIntSpecified; }
      private void ResetlastServerIdInt() { lastServerIdIntSpecified = false; }
      [global::ProtoBuf.ProtoMember(3, Name=@"servers")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewServer> servers { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewServer>();
      /// <summary>
      /// Unlike lastServerIdInt, this has no presence tracking, so a suggested id of 0 cannot be
      /// told apart from no suggestion.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, Name=@"suggestServerIdInt")]
      public int suggestServerIdInt { get; set; }
      [global::ProtoBuf.ProtoMember(5, Name=@"userId")]
      public long userId { get; set; }
      /// <summary>
      /// Like servers, this is a getter-only list that is never null; reading fills it in wire
      /// order.
      /// </summary>
      [global::ProtoBuf.ProtoMember(6, Name=@"userServers")]
      public global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserServerInfo> userServers { get; } = new global::System.Collections.Generic.List<com.zenmera.highlordserver.proto.view.PBViewUserServerInfo>();
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
