/*
 * Holds the player's mail as a MailCollection read from a per-user storage file, reconciles it
 * with the server's mail summary and raises Changed whenever the local set changes. Instance
 * builds the shared controller lazily, and construction loads from storage, falling back to an
 * empty collection. ProcessMailIDData turns the server's summary into BaseItems and splits them
 * with CompareMailList into new, flag-changed and local-only items. It requests downloads for the
 * new ones and applies the other two locally. OnDownloadMailResponse merges downloaded items, and
 * every local change is written back with StoreData before Changed fires.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.Controller
{
    public class MailController
    {
        private static MailController instance = null;

        private MailCollection mailCollectionData;

        public MailController()
        {
            LoadDataFromStorage();
        }

        // Event when mail is changed including read/unread or new mail added, deleted
        public delegate void ChangeEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Backing delegate for Changed; add and remove are marked Synchronized, so concurrent
        /// subscriptions lock on this controller.
        /// </summary>
        private ChangeEventHandler changeHandler;
        public event ChangeEventHandler Changed
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                this.changeHandler += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                this.changeHandler -= value;
            }
        }

        public List<MailItem> MailList
        {
            get
            {
                return mailCollectionData.SystemMailList;
            }
        }

        public List<MailItem> PlayerMailList
        {
            get
            {
                return mailCollectionData.PlayerMailList;
            }
        }

        public List<MailItem> UnreadMailList
        { 
            get
            {
                return mailCollectionData.UnreadMailList;
            }
        }

        public List<ReportItem> DefenseReportList
        {
            get
            {
                return mailCollectionData.DefenseReportList;
            }
        }

        public List<ReportItem> AttackReportList
        {
            get
            {
                return mailCollectionData.AttackReportList;
            }
        }

        /// <summary>
        /// Returns the local collection's BaseItemList, the list ProcessMailIDData compares against
        /// the server summary.
        /// </summary>
        public List<BaseItem> ServerMailList
        {
            get
            {
                return mailCollectionData.BaseItemList;
            }
        }

        public static MailController Instance
        {
            get
            {
                // The first access constructs the controller, which reads the stored collection
                // from disk.
                if (instance == null)
                {
                    instance = new MailController();
                }
                return instance;
            }
        }

        #region Comparison
        /// <summary>
        /// Items are matched by Id. Example: local {(1,0),(2,1)} and server {(2,0),(3,0)} give new
        /// {3}, mismatched {(2,0)} and redundant {1}. Mismatched entries are the server copies with
        /// equal Id but unequal Flags. Each test is a linear Exists over the other list, so cost
        /// grows with the product of both sizes.
        /// </summary>
        private static void CompareMailList(List<BaseItem> localMailList, List<BaseItem> serverMailList, out List<BaseItem> newItemList, out List<BaseItem> mismatchedItemList, out List<BaseItem> redundantItemList)
        {
            // Find mail item on the server that is not contained locally (match ID). 
            newItemList = serverMailList.Where(serverItem => !localMailList.Exists(localItem => localItem.Id == serverItem.Id)).ToList();

            // Find mail item on the server whose timestamp doesn't match the local item (match ID, but not timeStamp)
            mismatchedItemList = serverMailList.Where(serverItem => localMailList.Exists(local => local.Id == serverItem.Id && !local.Flags.Equals(serverItem.Flags))).ToList();

            // Find mail item contained locally, but not on the server. 
            redundantItemList = localMailList.Where(localItem => !serverMailList.Exists(server => server.Id == localItem.Id)).ToList();
        }
        #endregion

        #region Actions
        /// <summary>
        /// Check if there is any unread mail
        /// </summary>
        public bool HasUnreadMail()
        {
            // Only system mail and the two report lists are checked; PlayerMailList is not
            // counted.
            return mailCollectionData.SystemMailList.Exists(item => item.isUnread) ||
                mailCollectionData.AttackReportList.Exists(item => item.isUnread) ||
                mailCollectionData.DefenseReportList.Exists(item => item.isUnread);
        }

        public int GetUnreadSysMailCount()
        {
            return mailCollectionData.SystemMailList.Count(item => item.isUnread);
        }

        public int GetUnreadDefenseReportCount()
        {
            return mailCollectionData.DefenseReportList.Count(item => item.isUnread);
        }

        public int GetUnreadAttackReportCount()
        {
            return mailCollectionData.AttackReportList.Count(item => item.isUnread);
        }

        /// <summary>
        /// Yields the collection's Checksum bytes, first creating an empty MailCollection if none
        /// is loaded so the getter never dereferences null.
        /// </summary>
        public byte[] MailBuffer
        {
            get
            {
                if (mailCollectionData == null)
                {
                    mailCollectionData = new MailCollection();
                }

                return mailCollectionData.Checksum;
            }
        }

        /// <summary>
        /// Replaces any in-memory data; afterwards mailCollectionData is never null, because a
        /// missing file and a null load both yield an empty collection.
        /// </summary>
        public void LoadDataFromStorage()
        {
            // Create a new mail collection when the data doesn't exist already
            if (!File.Exists(StorageConfig.me.mailCollectionFilePath))
            {
                mailCollectionData = new MailCollection();
            }
            else
            {
                mailCollectionData = VersionedLoader.LoadVersionedObjectFromPath<MailCollection>(StorageConfig.me.mailCollectionFilePath);
                // When deserialization fails, create a new mail collection
                if (mailCollectionData == null)
                {
                    mailCollectionData = new MailCollection();
                }
            }
        }

        public void StoreData()
        {
            // The per-user directory must exist before the versioned write to the collection file
            // path.
            StorageConfig.me.CreateCurrentUserPathIfNone();

            VersionedLoader.StoreVersionedObjectToPath(mailCollectionData, StorageConfig.me.mailCollectionFilePath);
        }

        /// <summary>
        /// Subscribers receive this controller as sender and null as the EventArgs; with no
        /// subscribers nothing happens.
        /// </summary>
        public void TriggerChangeEvent()
        {
            if (changeHandler != null)
            {
                changeHandler(this, null);
            }
        }

        #endregion

        #region Responses
        /// <summary>
        /// Expects a flat list with an even count, read two entries at a time; e.g. [10, 3, 11, 0]
        /// becomes two BaseItems built from (10, 3) and (11, 0).
        /// </summary>
        public void ProcessMailIDData(List<long> mailSummaryList)
        {           
            List<BaseItem> serverMailList = new List<BaseItem>();
            for (int i = 0; i < mailSummaryList.Count; i += 2)
            {
                serverMailList.Add(new BaseItem(mailSummaryList[i], mailSummaryList[i+1]));
            }

            List<BaseItem> newItemList, mismatchedItemList, unwantedItemList;
            // Each of the three branches below can raise Changed on its own, so one call may fire
            // it up to three times.
            CompareMailList(mailCollectionData.BaseItemList, serverMailList, out newItemList, out mismatchedItemList, out unwantedItemList);

            DumpBaseItems("New Items: ", newItemList);
            DumpBaseItems("Unsynced Items: ", mismatchedItemList);
            DumpBaseItems("Unwanted Items: ", unwantedItemList);
            // Pull all new mail info from server
            if (newItemList.Count > 0 && App.Instance.DataSysMgr.GetDataSys(DataSysID.User) != null)
            {
                HttpMailSender.SendMailDownloadRequest(newItemList.Select(item => item.Id).ToList(), null);
                TriggerChangeEvent();
            }

            if (mismatchedItemList.Count > 0)
            {
                // The server copies are passed, so they carry the server's flags.
                mailCollectionData.UpdateItemFlags(mismatchedItemList);
                StoreData();
                TriggerChangeEvent();
            }

            if (unwantedItemList.Count > 0)
            {
                // Removes by Id every item the server no longer lists.
                mailCollectionData.RemoveItemSetOfIDs(unwantedItemList.ConvertAll(item => item.Id).ToList());
                StoreData();
                TriggerChangeEvent();
            }
        }

        /// <summary>
        /// Items are merged, written to disk and only then announced, so Changed handlers see the
        /// stored state.
        /// </summary>
        public void OnDownloadMailResponse(List<BaseItem> mailDataList)
        {            
            // Store in local collection
            mailCollectionData.AddOrUpdateItems(mailDataList);

            StoreData();

            TriggerChangeEvent();
        }
        #endregion

        /// <summary>
        /// Logs one line such as "New Items: (3, 0), (4, 1)"; the loop stops before the last item
        /// so no trailing separator is added, and an empty list logs "[empty]" after the prefix.
        /// </summary>
        private static void DumpBaseItems(string prefix, List<BaseItem> itemList)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(prefix);
            for (int i = 0; i < itemList.Count - 1; i++)
            {
                builder.Append("(" + itemList[i].Id + ", " + itemList[i].Flags + "), ");
            }
            if (itemList.Count > 0) builder.Append("(" + itemList[itemList.Count - 1].Id + ", " + itemList[itemList.Count - 1].Flags + ")");
            else builder.Append("[empty]");
            Logger.Log(builder);
        }

    }
}
