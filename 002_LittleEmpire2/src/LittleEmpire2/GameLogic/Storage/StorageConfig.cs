/*
 * Lazily created singleton that builds storage paths under Unity's persistentDataPath. These are a
 * Users folder, one subfolder per account and server pair, and fixed file names for the mail
 * collection and the adventure cache. The current user folder is looked up from the LocalAccount
 * data system on every read, so it follows whichever account logged in last.
 */
namespace LittleEmpire2.GameLogic.Storage {
  public class StorageConfig {
    private static StorageConfig _me;

    private string _persistDataPath;
    private string _usersPath;

    private StorageConfig () {
      _persistDataPath = UnityEngine.Application.persistentDataPath;
      _usersPath = System.IO.Path.Combine (_persistDataPath, "Users");
      // Logs
      Logger.Log ("Persist data path: " + _persistDataPath);
      // End of logs
    }

    public static StorageConfig me {
      get { return _me ?? (_me = new StorageConfig ()); }
    }

    public string persistDataPath {
      get { return _persistDataPath; }
    }

    public string GetUserPath (string userFolderName) {
      return System.IO.Path.Combine (_usersPath, userFolderName);
    }

    private string GetUserFolderName (LittleEmpire2.GameLogic.DataSystem.DataSysLocalAccount localAccount) {
      // The folder name is the last account id, an at sign, then the last server id; for example,
      // account 12345 on server 3 gives "12345@3".
      return localAccount.GetLastLoginedAccountID ().ToString () + "@" + 
             localAccount.GetLastLoginServerID ();
    }

    public string currentUserPath {
      get {
        string result = null;
        LittleEmpire2.GameLogic.DataSystem.DataSysLocalAccount localAccount =
          App.Instance.DataSysMgr.GetDataSys (LittleEmpire2.GameLogic.DataSystem.DataSysID.LocalAccount)
            as LittleEmpire2.GameLogic.DataSystem.DataSysLocalAccount;
        // With no local account the result is null; Path.Combine in the two file path properties
        // then throws ArgumentNullException, so those properties need a logged-in account.
        if (localAccount != null) {
          string userFolderName = GetUserFolderName (localAccount);
          result = System.IO.Path.Combine (_usersPath, userFolderName);
        }
        else {
          Logger.Log ("[StorageConfig] Null account detected when trying to get CurrentUserPath.");
        }

        return result;
      }
    }

    public string mailCollectionFilePath {
      get { return System.IO.Path.Combine (currentUserPath, "MailCollection.s11n"); }
    }

    public string adventureCacheFilePath {
      get { return System.IO.Path.Combine (currentUserPath, "AdventureStatusCache.s11n");	}
    }

    public void CreateCurrentUserPathIfNone () {
      if (!System.IO.Directory.Exists (currentUserPath)) {
        System.IO.Directory.CreateDirectory (currentUserPath);
      }
    }
  }
}
