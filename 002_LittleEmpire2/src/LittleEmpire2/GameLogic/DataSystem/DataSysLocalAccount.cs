/*
 * Keeps login state on the device: cached account records, the server list and the current
 * account's info per server, plus static login fields. Account records are written to local.data
 * in a record folder under the bundle path as a run of length-prefixed protobuf messages, and
 * LoadLocalRecordData reads them back. A server config message goes to conf.data in the same
 * folder. The record path is built from BundleMgr.m_strLocalBundlePath, so the constructor calls
 * InitBundlePath before InitRecordPath. The last account id, last server id and config version are
 * kept in Unity PlayerPrefs rather than in these files.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlord;
using ProtoBuf;
using ProtoBuf.Meta;
using LittleEmpire2.Base.ResMgr;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Pairs a simple user view with a password and copies its reg_finished flag when constructed;
    /// later changes to the account do not update finishedRegister.
    /// </summary>
    [Serializable]
    public class UserLocalAccountInfo
    {
        public PBViewUserSimple account;
        public string passWord;
        public bool finishedRegister;
        public UserLocalAccountInfo(PBViewUserSimple linkedAccount, string pass = "123456")
        {
            account = linkedAccount;
            passWord = pass;
            finishedRegister = account.reg_finished;
        }
    }

    public class DataSysLocalAccount : DataSys
    {
        /// <summary>
        /// 静态变量
        /// </summary>
        public static string loginedEmail;
        /// <summary>
        /// Static, so shared by every DataSysLocalAccount instance.
        /// </summary>
        public static UserLoginState loginState;

        /// <summary>
        /// 本地缓存的帐号数据
        /// </summary>
        public Dictionary<long, PBViewUserAccount> localUserAccounts = new Dictionary<long, PBViewUserAccount>();

        /// <summary>
        /// 本地缓存的服务器列表
        /// </summary>
        public Dictionary<int, PBViewServer> localSeverlist = new Dictionary<int, PBViewServer>();

        /// <summary>
        /// 本地缓存的当前帐号在不同服务器下的数据
        /// </summary>
        public Dictionary<int, PBViewUserServerInfo> localUserOnServerInfo = new Dictionary<int, PBViewUserServerInfo>();

        /// <summary>
        /// Values held during login and registration; ClearCachedAccountData resets the first three
        /// but leaves tempUserName.
        /// </summary>
        public string tempPassword = string.Empty;
        public string tempEmail = string.Empty;
        public string regName = string.Empty;
        public string tempUserName = string.Empty;

        public int box = 0;

        public int loginCount = 0;

        /// <summary>
        /// currentLoginedServerId is set to -1 by ClearCachedAccountData; these ids start at 0 and
        /// are only changed by callers.
        /// </summary>
        public long currentAccountIid;
        public int currentLoginedServerId;
        public int suggestedServerId;

        /// <summary>
        /// One serializer shared by the readers and writers of both local.data and conf.data.
        /// </summary>
        private ProtobufSerializer serializer = new ProtobufSerializer();
        /// <summary>
        /// Folder path ending in '/', so file names are appended directly.
        /// </summary>
        private string recordFilePath;

        public PBViewUserAccount tempLocalAccountInfo;

        public DataSysLocalAccount(int beLongToUserID)
            : base(beLongToUserID)
        {
            BundleMgr.InitBundlePath();
            InitRecordPath();
        }
        public void ClearCachedAccountData()
        {
            tempPassword = string.Empty;
            tempEmail = string.Empty;
            regName = string.Empty;

            currentLoginedServerId = -1;
        }

        /// <summary>
        /// Looks the server up in the cached list and points the HTTP manager at its url. An
        /// unknown id only logs an error and leaves the current URL in place, so InitServerList
        /// must have run first.
        /// </summary>
        public void ChangeURLbyServerID(int _serverid)
        {
            if (!localSeverlist.ContainsKey(_serverid))
            {
                Logger.LogError("ChangeURLbyServerID error: no target ip store in local data, serverID:" + _serverid);
                return;
            }

            string _url = localSeverlist[_serverid].url;
            App.Instance.HttpMgr.ChangeServerURL(_url);

            Logger.Log("ChangeServerURL to:" + _url);

        }
        #region localaccounts
        /// <summary>
        /// Sets the password on every cached account with this email, not just the first, then
        /// saves all records; a null email throws at Equals.
        /// </summary>
        public void ChangeAccountPassword(string email, string password)
        {
            foreach (PBViewUserAccount _pbViewUserAccount in localUserAccounts.Values)
            {
                if (email.Equals(_pbViewUserAccount.email))
                {
                    _pbViewUserAccount.password = password;
                }
            }
            SaveLocalRecordData();
        }

        /// <summary>
        /// Updates the matching account's last server and name and saves at once, whereas
        /// RefreshCurrentAccountLastLoginedInfo and ChangeAccountLastLoginServerId only change
        /// memory.
        /// </summary>
        public void UpdateAccount(long accountID, int lastlogServerID, string lastUserName)
        {
            foreach (PBViewUserAccount account in localUserAccounts.Values)
            {
                if (accountID == account.id)
                {
                    account.lastServerId = lastlogServerID;
                    account.lastUserName = lastUserName;
                }
            }
            SaveLocalRecordData();
        }

        /// <summary>
        /// 存储本地serverlist数据
        /// </summary>
        public void InitServerList(List<PBViewServer> PBViewServerList)
        {
            // Replaces the cache; when the input repeats a server id, the later entry wins.
            localSeverlist.Clear();
            foreach (PBViewServer _tmpPBViewServer in PBViewServerList)
            {
                if (localSeverlist.ContainsKey(_tmpPBViewServer.serverId))
                {
                    localSeverlist[_tmpPBViewServer.serverId] = _tmpPBViewServer;
                }
                else
                {
                    localSeverlist.Add(_tmpPBViewServer.serverId, _tmpPBViewServer);
                }
            }

        }
        /// <summary>
        /// 更新当前玩家在server列表下的具体信息
        /// </summary>
        public void UpdateCurrentAccountServerUserInfo(List<PBViewUserServerInfo> EditUserServerList)
        {
            // Same clear-then-fill pattern keyed by serverIdInt; a later duplicate wins.
            localUserOnServerInfo.Clear();
            foreach (PBViewUserServerInfo editInfo in EditUserServerList)
            {
                if (localUserOnServerInfo.ContainsKey(editInfo.serverIdInt))
                {
                    localUserOnServerInfo[editInfo.serverIdInt] = editInfo;
                }
                else
                {
                    localUserOnServerInfo.Add(editInfo.serverIdInt, editInfo);
                }
            }
        }
        public PBViewUserServerInfo GetServerUserInfoByServerID(int _serverID)
        {
            if (localUserOnServerInfo.ContainsKey(_serverID))
            {
                return localUserOnServerInfo[_serverID];
            }
            return null;
        }

        /// <summary>
        /// An unknown id returns the literal "new server" rather than null.
        /// </summary>
        public string GetServerNameByID(int _serverid)
        {
            Logger.Log("GetServerNameByID:" + _serverid);
            if (localSeverlist.ContainsKey(_serverid))
                return localSeverlist[_serverid].name;

            return "new server";
        }
        /// <summary>
        /// 更新本地帐号数据
        /// </summary>
        public void UpdataLocalAccountsByUserServerList(List<PBViewUserServerInfo> updateServerUserInfoList, PBViewUserAccount _pbViewUserAccount, string _email, string _pass)
        {
            // Refreshes the per-server cache first, then makes sure a local record exists for the
            // account id. The loop uses its entry only for the email, so only the first pass can
            // create the record; later passes find it and, given a password, rewrite it. An empty
            // list creates nothing but still saves.
            UpdateCurrentAccountServerUserInfo(updateServerUserInfoList);

            foreach (PBViewUserServerInfo _tmpUSIfo in updateServerUserInfoList)
            {
                PBViewUserAccount _tmpAccouont = GetLocalAccountByID(_pbViewUserAccount.id);
                if (_tmpAccouont == null)
                {
                    PBViewUserAccount _NewAccount = new PBViewUserAccount();
                    _NewAccount.id = _pbViewUserAccount.id;

                    // Email order of choice: the server entry's email if present, else the passed
                    // email; with both empty the new record gets no email.
                    if (string.IsNullOrEmpty(_tmpUSIfo.email) && !string.IsNullOrEmpty(_email))
                    {
                        _NewAccount.email = _email;
                    }
                    else if (!string.IsNullOrEmpty(_tmpUSIfo.email))
                    {
                        _NewAccount.email = _tmpUSIfo.email;
                    }

                    if (!string.IsNullOrEmpty(_pass))
                    {
                        _NewAccount.password = _pass;
                    }

                    localUserAccounts.Add(_pbViewUserAccount.id, _NewAccount);
                }
                else if (!string.IsNullOrEmpty(_pass))
                {
                    // For an existing record only the password is refreshed, matched by the
                    // record's email, and ChangeAccountPassword writes the file on each call.
                    ChangeAccountPassword(_tmpAccouont.email, _pass);
                    Logger.Log("change account password");
                }
            }
            SaveLocalRecordData();
        }

        /// <summary>
        /// Changes memory only; SaveLocalRecordData must be called to keep it on disk.
        /// </summary>
        public void ChangeAccountLastLoginServerId(long aid, int serverid)
        {
            if (localUserAccounts.ContainsKey(aid))
            {
                localUserAccounts[aid].lastServerId = serverid;
            }
        }

        /// <summary>
        /// Replaces a cached record with the incoming object, keeping the old stored password when
        /// pass is empty and using pass otherwise. For example, cached id 7 with password p1 and
        /// incoming id 7 with pass null gives the new object p1. Nothing is saved to disk here.
        /// </summary>
        public void AddOrRefreshLocalAccount(PBViewUserAccount _account, string pass = null)
        {
            if (localUserAccounts.ContainsKey(_account.id))
            {
                if (string.IsNullOrEmpty(pass))
                {
                    _account.password = localUserAccounts[_account.id].password;
                }
                else
                {

                    _account.password = pass;
                }
                localUserAccounts[_account.id] = _account;
            }
            else
            {
                localUserAccounts.Add(_account.id, _account);
                if (!string.IsNullOrEmpty(pass))
                {
                    localUserAccounts[_account.id].password = pass;
                }
            }
        }
        /// <summary>
        /// 只更新本地最后登录的用户帐号信息
        /// </summary>
        public void RefreshCurrentAccountLastLoginedInfo(int _serverID, string _userName)
        {
            // Uses the account id stored in PlayerPrefs, so SetLastLoginedAccountID must have run;
            // changes stay in memory.
            long aid = GetLastLoginedAccountID();
            if (localUserAccounts.ContainsKey(aid))
            {
                localUserAccounts[aid].lastServerId = _serverID;
                localUserAccounts[aid].lastUserName = _userName;
            }
        }

        /// <summary>
        /// Linear search returning the first match; a cached account with a null email throws at
        /// Equals.
        /// </summary>
        public PBViewUserAccount GetLocalAccountByEmail(string email)
        {
            foreach (PBViewUserAccount account in localUserAccounts.Values)
            {
                if (account.email.Equals(email))
                {
                    return account;
                }
            }
            return null;
        }

        public PBViewUserAccount GetLocalAccountByID(long aid)
        {
            if (localUserAccounts.ContainsKey(aid))
            {
                return localUserAccounts[aid];
            }
            return null;
        }

        /// <summary>
        /// Logs both PlayerPrefs values, then returns the cached record for the stored account id,
        /// or null if that id is not cached.
        /// </summary>
        public PBViewUserAccount GetLastLoginUserAccount()
        {
            Logger.Log("Last Logined email: " + GetLastLoginedAccountID() + "   last logined server id:" + GetLastLoginServerID());
            return GetLocalAccountByID(GetLastLoginedAccountID());
        }

        /// <summary>
        /// Memory only; local.data keeps the account until the next save.
        /// </summary>
        public void RemoveLocalAccount(long aid)
        {
            if (localUserAccounts.ContainsKey(aid))
            {
                localUserAccounts.Remove(aid);
            }
        }

        /// <summary>
        /// Builds the record folder path from the bundle path and creates the folder when it is
        /// absent.
        /// </summary>
        public void InitRecordPath()
        {
            recordFilePath = BundleMgr.m_strLocalBundlePath + "record/";
            if (!Directory.Exists(recordFilePath))
            {
                Directory.CreateDirectory(recordFilePath);
            }
        }

        /// <summary>
        /// True only when the record folder has files and local.data is among them.
        /// </summary>
        public bool HaveAccountInfoOnThisDevice()
        {
            string[] dir = Directory.GetFiles(recordFilePath);
            if (dir.Length == 0)
            {
                return false;
            }
            else
            {
                string recordFile = recordFilePath + "local.data";
                if (!File.Exists(recordFile))
                {
                    return false;
                }
            }
            return true;
        }

        #region local data install
        /// <summary>
        /// Reads the whole file and deserializes a run of Base128 length-prefixed accounts with tag
        /// 0, the format SaveLocalRecordData writes. Accounts from the file overwrite cached ones
        /// with the same id. Returns false without touching the cache when the file is absent.
        /// </summary>
        public bool LoadLocalRecordData()
        {
            string recordFile = recordFilePath + "local.data";
            if (!File.Exists(recordFile))
            {
                return false;
            }
            string loginfo = "LoadLocalRecordData: \n";
            FileStream fs = new FileStream(recordFile, FileMode.OpenOrCreate);

            // Reads the file in one call into a buffer of its full length.
            byte[] pBuf = new byte[fs.Length];
            fs.Read(pBuf, 0, (int)fs.Length);

            MemoryStream mStream = new MemoryStream(pBuf);
            foreach (PBViewUserAccount _tmpprotoBufAccount in serializer.DeserializeItems<PBViewUserAccount>(mStream, PrefixStyle.Base128, 0))
            {
                if (localUserAccounts.ContainsKey(_tmpprotoBufAccount.id))
                {
                    localUserAccounts[_tmpprotoBufAccount.id] = _tmpprotoBufAccount;
                }
                else
                {
                    localUserAccounts.Add(_tmpprotoBufAccount.id, _tmpprotoBufAccount);
                }

                loginfo += "accountid:" + _tmpprotoBufAccount.id + "  email:" + _tmpprotoBufAccount.email + "  lastServerId:" + _tmpprotoBufAccount.lastServerId + "   lastUserName:" + _tmpprotoBufAccount.lastUserName + "\n";
            }

            fs.Flush();
            fs.Close();
            Logger.Log(loginfo);
            return true;
        }

        /// <summary>
        /// Writes every cached account as a length-prefixed message. With no cached accounts it
        /// returns without writing, so the existing file stays unchanged.
        /// </summary>
        public void SaveLocalRecordData()
        {
            if (localUserAccounts.Count == 0)
            {
                return;
            }
            string recordFile = recordFilePath + "local.data";
            string loginfo = "SaveLocalRecordData: \n";
            //写入 buffer 
            MemoryStream m_Stream = new MemoryStream(2048);
            foreach (long _tmpKey in localUserAccounts.Keys)
            {
                serializer.SerializeWithLengthPrefix(m_Stream, localUserAccounts[_tmpKey], typeof(PBViewUserAccount), PrefixStyle.Base128, 0);
                loginfo += "accountId:" + localUserAccounts[_tmpKey].id + "   lastLoginedServer:" + localUserAccounts[_tmpKey].lastServerId + "   lastLoginedName:" + localUserAccounts[_tmpKey].lastUserName + "   account -- email:" + localUserAccounts[_tmpKey].email + "\n";
            }
            //写入 buffer 
            Byte[] pBuf = m_Stream.ToArray();

            FileStream fStream;

            // Truncate empties an existing file before writing so no old bytes remain past the new
            // data; otherwise the file is created.
            if (File.Exists(recordFile))
            {

                fStream = new FileStream(recordFile, FileMode.Truncate);
            }
            else
            {


                fStream = new FileStream(recordFile, FileMode.OpenOrCreate);

            }

            fStream.Write(pBuf, 0, pBuf.Length);

            fStream.Flush();
            fStream.Close();
            Logger.Log(loginfo);
        }

        /// <summary>
        /// Removes local.data; File.Delete does nothing when the file is absent.
        /// </summary>
        public void DeleteLocalRecordData()
        {
            string recordFile = recordFilePath + "local.data";
            File.Delete(recordFile);
        }

        /// <summary>
        /// PlayerPrefs returns 0 for a key that was never set, so 0 means no stored account.
        /// </summary>
        public long GetLastLoginedAccountID()
        {
            return PlayerPrefs.GetInt("LastLoginedAccountID");
        }

        /// <summary>
        /// PlayerPrefs stores ints, so the id is cast to int.
        /// </summary>
        public void SetLastLoginedAccountID(long lastid)
        {
            PlayerPrefs.SetInt("LastLoginedAccountID", (int)lastid);
        }

        /// <summary>
        /// Returns 0 when no server id was ever stored.
        /// </summary>
        public int GetLastLoginServerID()
        {
            return PlayerPrefs.GetInt("LastLoginedServerID");
        }

        public void SetLastLoginServerID(int serverid)
        {
            PlayerPrefs.SetInt("LastLoginedServerID", serverid);
        }
        #endregion
        #endregion

        #region localConfigure
        /// <summary>
        /// Serializes the config as one message without a length prefix and overwrites conf.data
        /// the same way SaveLocalRecordData writes local.data. The path is rebuilt from the bundle
        /// path instead of recordFilePath but names the same folder.
        /// </summary>
        public void SaveConfigureToDisk(PBConf serverConf)
        {
            string recordFile = "conf.data";

            string filePath = BundleMgr.m_strLocalBundlePath + "record/" + recordFile;
            MemoryStream m_Stream = new MemoryStream(2048);

            serializer.Serialize(m_Stream, serverConf);

            //写入 buffer 
            Byte[] pBuf = m_Stream.ToArray();

            FileStream fStream;

            if (File.Exists(filePath))
            {

                fStream = new FileStream(filePath, FileMode.Truncate);
            }
            else
            {


                fStream = new FileStream(filePath, FileMode.OpenOrCreate);

            }

            fStream.Write(pBuf, 0, pBuf.Length);

            fStream.Flush();
            fStream.Close();
        }

        /// <summary>
        /// Returns null when conf.data is absent; otherwise reads it whole and deserializes one
        /// PBConf, the reverse of SaveConfigureToDisk.
        /// </summary>
        public PBConf LoadConfigure()
        {
            string recordFile = "conf.data";

            string filePath = BundleMgr.m_strLocalBundlePath + "record/" + recordFile;
            if (!File.Exists(filePath))
            {
                return null;
            }

            FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate);

            byte[] pBuf = new byte[fs.Length];
            fs.Read(pBuf, 0, (int)fs.Length);

            MemoryStream mStream = new MemoryStream(pBuf);
            PBConf _protoBufConf = serializer.Deserialize(mStream, null, typeof(PBConf)) as PBConf;

            fs.Flush();
            fs.Close();
            return _protoBufConf;
        }

        /// <summary>
        /// Config version kept in PlayerPrefs apart from conf.data; 0 when never set.
        /// </summary>
        public int GetConfVersionID()
        {
            return PlayerPrefs.GetInt("ConfVersionID");
        }

        public void SetConfVersionID(int confid)
        {
            PlayerPrefs.SetInt("ConfVersionID", confid);
        }
        #endregion
    }
}
