/*
 * Exercises the storage layer when its GameObject starts. It makes sure the current user's folder
 * exists and writes a plain text file. If Test.bin is missing, it writes a sample v0 mail
 * collection through VersionedLoader; if the file is present, it loads it back as v1 and shows the
 * result on the label. Two runs therefore cover both the store path and the v0-to-v1 upgrade path.
 */
namespace LittleEmpire2.GameLogic.Storage {
  public class StorageTest : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Must be assigned in the Inspector, because Start writes its result text here.
    /// </summary>
    public UILabel label;

    private void Start () {
      // Create folder if none
      string currentUserPath = StorageConfig.me.currentUserPath;
      Logger.Log ("Current User Path: " + currentUserPath);
      // CreateDirectory also creates the Users parent folder on a first run, so the file writes
      // below have a folder to go into.
      StorageConfig.me.CreateCurrentUserPathIfNone ();

      // Create a simple txt file
      string textFilePath = System.IO.Path.Combine (currentUserPath, "Test.txt");
      System.IO.File.WriteAllText (textFilePath, "Hello, world!");
      // Create a more complex bin file
      GameLogic.Storage.Data.Mail.v0.MailCollection mailCol = null;
      string binFilePath = System.IO.Path.Combine (currentUserPath, "Test.bin");
      // The branch depends only on whether Test.bin exists, so deleting that file makes the next
      // run write fresh v0 data.
      if (!System.IO.File.Exists (binFilePath)) {
        mailCol = CreateSampleMailData ();
        LittleEmpire2.GameLogic.Storage.VersionedLoader.StoreVersionedObjectToPath (mailCol, binFilePath);
        label.text = "Test model written:\n" + mailCol;
      }
      else {
        GameLogic.Storage.Data.Mail.v1.MailCollection mailColV1 =
          LittleEmpire2.GameLogic.Storage.VersionedLoader.LoadVersionedObjectFromPath
          <LittleEmpire2.GameLogic.Storage.Data.Mail.v1.MailCollection> (binFilePath);
        label.text = "Test model loaded as v1:\n" + mailColV1;
      }
    }

    /// <summary>
    /// Fills the collection with two player mails, one system mail, one attack report and one
    /// defence report, so each of the four lists used here holds data for the printed output.
    /// </summary>
    private static LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailCollection CreateSampleMailData () {
      // Adding mail item
      var mailCol = new LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailCollection ();
      var mailItem = new LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailItem ();
      mailItem.Id = 3;
      mailItem.SenderName = "Alice";
      mailItem.Content = "How Are You?";
      mailCol.PlayerMailList.Add (mailItem);

      mailItem = new LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailItem ();
      mailItem.Id = 10;
      mailItem.SenderName = "Bob";
      mailItem.Content = "Fine, thank you. And you?";
      mailCol.PlayerMailList.Add (mailItem);

      mailItem = new LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailItem ();
      mailItem.Id = 7;
      mailItem.SenderName = "System";
      mailItem.Content = "Welcome to High Lord!";
      mailCol.SystemMailList.Add (mailItem);

      // Adding report item
      var reportItem = new LittleEmpire2.GameLogic.Storage.Data.Mail.v0.ReportItem ();
      reportItem.Id = 2;
      reportItem.playerName = "Carol";
      reportItem.isAttackingWin = true;

      mailCol.AttackReportList.Add (reportItem);

      reportItem = new LittleEmpire2.GameLogic.Storage.Data.Mail.v0.ReportItem ();
      reportItem.Id = 5;
      reportItem.playerName = "Dave";
      reportItem.isAttackingWin = false;

      mailCol.DefenseReportList.Add (reportItem);

      return mailCol;
    }
  }

  public class TestModel {
    private int _testField1;

    public int testField1 {
      get { return _testField1; }
      set { _testField1 = value; }
    }
  }
}
