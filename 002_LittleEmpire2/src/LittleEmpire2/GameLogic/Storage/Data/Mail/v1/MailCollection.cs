/*
 * Version 1 mail collection that keeps only text: upgrading from a v0 collection stores its
 * ToString output, any other input leaves the text empty, and ToString prefixes the v1 tag.
 */
namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v1 {
  public class MailCollection : IUpgradable {
    private string _loadedText = string.Empty;

    public MailCollection () { }

    public void InitFromPreviousVersion (object previousVersionedObject) {
      LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailCollection mailCol =
        previousVersionedObject as LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailCollection;
      if (mailCol != null) {
        _loadedText = mailCol.ToString ();
      }
    }

    override public string ToString () {
      return string.Format ("[v1.MailCollection] {0}", _loadedText);
    }
  }
}
