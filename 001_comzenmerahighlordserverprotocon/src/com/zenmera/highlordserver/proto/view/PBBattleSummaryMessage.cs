/*
 * Defines a protobuf-net view contract for a battle outcome: an int list for each side and a flag
 * for whether the left side won.
 */
namespace com.zenmera.highlordserver.proto.view
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBBattleSummaryMessage")]
  public class PBBattleSummaryMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Get-only list, never null; each int read at tag 1 is appended.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"leftWarriorDead")]
    public global::System.Collections.Generic.List<int> leftWarriorDead { get; } = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Plain bool with no presence flag; false and absent read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"leftWin")]
    public bool leftWin { get; set; }
    /// <summary>
    /// Like the left list, get-only and appended to on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"rightWarriorDead")]
    public global::System.Collections.Generic.List<int> rightWarriorDead { get; } = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
