/*
 * Holds a player's mail and battle reports in four category lists, plus a merged list of all of
 * them sorted by Id, and derives an MD5 checksum from the Id and Flags of each merged item. The
 * merged list is built lazily on first use from the four category lists. After that,
 * AddOrUpdateItems, UpdateItemFlags and the remove methods keep it in step with the category
 * lists. Each change re-sorts the merged list and refreshes the cached checksum. The category
 * lists and the merged list share the same item objects, so a flag change made through one is seen
 * in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;


namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    public class MailCollection : IUpgradable
    {
        private List<MailItem> systemMailList;
        public List<MailItem> SystemMailList
        {
            get { return systemMailList; }
            set { systemMailList = value; }
        }

        private List<MailItem> playerMailList;
        public List<MailItem> PlayerMailList
        {
            get { return playerMailList; }
            set { playerMailList = value; }
        }

        /// <summary>
        /// The system mails not read yet.
        /// </summary>
        public List<MailItem> UnreadMailList
        {
            // Filters into a new list on every call, so adding or removing entries in the result
            // does not change SystemMailList. Only system mail is searched; player mail is never
            // included.
            get { return systemMailList.FindAll(item => item.isUnread); }
        }

        private List<ReportItem> defenseReportList;
        public List<ReportItem> DefenseReportList
        {
            get { return defenseReportList; }
            set { defenseReportList = value; }
        }

        private List<ReportItem> attackReportList;
        public List<ReportItem> AttackReportList
        {
            get { return attackReportList; }
            set { attackReportList = value; }
        }

        /// <summary>
        /// Null until EnsureSortedBaseItem first runs. After that it holds the same objects as the
        /// four category lists, ordered by Id.
        /// </summary>
        private List<BaseItem> baseItemList;
        public List<BaseItem> BaseItemList
        {
            get
            {
                EnsureSortedBaseItem();
                return baseItemList;
            }
        }

        /// <summary>
        /// Last computed checksum. Every mutating method refreshes it, and the Checksum getter
        /// recomputes it anyway.
        /// </summary>
        private byte[] checksum;

        public byte[] Checksum
        {
            get 
            {
                // Recomputes the hash on every read instead of returning the cached field, so the
                // result always matches the current merged list.
                EnsureSortedBaseItem();
                checksum = CalculateListChecksum();
                return checksum;
            }
        }

        /// <summary>
        /// baseItemList is left null here so that it is first built from whatever the category
        /// lists hold when it is needed.
        /// </summary>
        public MailCollection()
        {
            SystemMailList = new List<MailItem>();
            PlayerMailList = new List<MailItem>();
            DefenseReportList = new List<ReportItem>();
            AttackReportList = new List<ReportItem>();
        }

        /// <summary>
        /// Make sure the base item list is initialized.
        /// </summary>
        private void EnsureSortedBaseItem()
        {
            // The merged list is built only once. After that, replacing a category list through
            // its setter, or editing one directly, does not reach baseItemList; changes have to go
            // through this class's methods to keep both views consistent.
            if (baseItemList == null)
            {
                FillBaseItems();
                SortAndUpdateChecksum();
		    }
	    }

        /// <summary>
        /// Fill the base item list with all items of mail item and report item.
        /// </summary>
        private void FillBaseItems()
        {
            baseItemList = new List<BaseItem>();
            // The category lists hold subclasses of BaseItem, so the cast only upcasts and the
            // merged list references the same objects.
            baseItemList.AddRange(from a in SystemMailList select a as BaseItem);
            baseItemList.AddRange(from a in PlayerMailList select a as BaseItem);
            baseItemList.AddRange(from a in DefenseReportList select a as BaseItem);
            baseItemList.AddRange(from a in AttackReportList select a as BaseItem);
        }

        /// <summary>
        /// Get the item list which owns the base item.
        /// </summary>
        /// <param name="baseItem"></param>
        /// <returns></returns>
        private System.Collections.IList GetOwnerList(BaseItem baseItem)
        {
            // Stays null when the category matches none of the four cases.
            System.Collections.IList ownerList = null;
            switch (baseItem.Category)
            {
                case MailCategory.SystemMail:
                    ownerList = SystemMailList;
                    break;
                case MailCategory.PlayerMail:
                    ownerList = PlayerMailList;
                    break;
                case MailCategory.DefenceReport:
                    ownerList = DefenseReportList;
                    break;
                case MailCategory.AttackReport:
                    ownerList = AttackReportList;
                    break;
            }
            return ownerList;
        }

        /// <summary>
        /// Replaces the first entry with the same Id in place, keeping its position; otherwise it
        /// appends. For example, with Ids [4, 9], an item with Id 9 overwrites the second slot, and
        /// an item with Id 12 is added as a third entry.
        /// </summary>
        private static void AddOrUpdateListItem(System.Collections.IList ownerList, BaseItem baseItem)
        {
            bool found = false;
            for (int i = 0; i < ownerList.Count; i++)
            {
                // Every entry is assumed to be a BaseItem. The owner lists and the merged list
                // only ever receive BaseItem instances.
                BaseItem o = ownerList[i] as BaseItem;
                if (o.Id == baseItem.Id)
                {
                    ownerList[i] = baseItem;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                ownerList.Add(baseItem);
            }
        }

        /// <summary>
        /// Copies only Flags from each incoming item onto the stored item with the same Id. Ids
        /// that are not stored are ignored. Because the merged list shares objects with the
        /// category lists, their items change as well.
        /// </summary>
        public void UpdateItemFlags(List<BaseItem> itemList)
        {
            EnsureSortedBaseItem();
            foreach (var item in itemList)
            {
                var tmpBaseItem = item;
                var find = baseItemList.Find((a) => { return a.Id == tmpBaseItem.Id; });
                if (find != null)
                {
                    // Flags feed the checksum, which is why the method ends by recomputing it.
                    find.Flags = tmpBaseItem.Flags;
                }
            }
            SortAndUpdateChecksum();
        }

        /// <summary>
        /// Add or update items.
        /// </summary>
        public void AddOrUpdateItems(List<BaseItem> itemList)
        {
            // Builds the merged list first, so that it exists for the second AddOrUpdateListItem
            // call and already contains the stored items.
            EnsureSortedBaseItem();
            foreach (BaseItem item in itemList)
            {
                Logger.Log("Add or update mail with category: " + item.Category);
                AddOrUpdateListItem(GetOwnerList(item), item);
                // The same object goes into both lists. A new item is appended at the end, and the
                // sort at the end of the method puts it back in Id order.
                AddOrUpdateListItem(this.baseItemList, item);
            }
            SortAndUpdateChecksum();
        }

        /// <summary>
        /// Remove item.
        /// </summary>
        /// <param name="id"></param>
        public void RemoveItemOfID(long id)
        {
            var tmpId = id;
            EnsureSortedBaseItem();
            // Only the first item with this Id is removed.
            int index = baseItemList.FindIndex((_) => { return _.Id == tmpId; });
            if (index != -1)
            {
                var baseItem = baseItemList[index];
                baseItemList.RemoveAt(index);
                // Removes by reference from the category list, which works because both lists hold
                // the same object.
                GetOwnerList(baseItem).Remove(baseItem);
                SortAndUpdateChecksum();
            }
        }

        /// <summary>
        /// Remove items
        /// </summary>
        /// <param name="ids"></param>
        public void RemoveItemSetOfIDs(List<long> ids)
        {
            EnsureSortedBaseItem();
            foreach (var id in ids)
            {
                var tmpId = id;
                var index = baseItemList.FindIndex((_) => { return _.Id == tmpId; });
                if (index != -1)
                {
                    var baseItem = baseItemList[index];
                    baseItemList.RemoveAt(index);
                    GetOwnerList(baseItem).Remove(baseItem);
                }
            }
            // Unknown ids are skipped. The sort and the checksum run once after the whole batch,
            // even if nothing was removed.
            SortAndUpdateChecksum();
        }

        /// <summary>
        /// Sort the items ordered by id.
        /// </summary>
        private void SortAndUpdateChecksum()
        {
            // Sorting has to come first because the checksum string depends on the order of the
            // items.
            SortBaseItems();
            checksum = CalculateListChecksum();
        }

        private void SortBaseItems()
        {
            // OrderBy is a stable sort, so items with equal Ids keep their relative order. The
            // field is replaced with a new list.
            baseItemList = baseItemList.OrderBy(a => a.Id).ToList();
        }

        public void InitFromPreviousVersion(object previousVersionData)
        {

        }

        /// <summary>
        /// Calculate the checksum of the item list.
        /// </summary>
        /// <returns></returns>
        private byte[] CalculateListChecksum()
        {
            StringBuilder builder = new StringBuilder();

            if (baseItemList.Count > 0)
            {
                // Builds Id_Flags pairs joined by underscores. For example, items (Id 3, Flags 1)
                // and (Id 7, Flags 0) give "3_1_7_0".
                builder.Append(baseItemList[0].Id).Append("_").Append(baseItemList[0].Flags);
            }
            for (int i = 1; i < baseItemList.Count; i++)
            {
                builder.Append("_").Append(baseItemList[i].Id).Append("_").Append(baseItemList[i].Flags);
            }

            Logger.Log("Content to calculate checksum: " + builder);
            System.Security.Cryptography.MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
            // The UTF-8 bytes of that string are hashed with MD5, which yields a 16-byte digest.
            return md5Provider.ComputeHash(Encoding.UTF8.GetBytes(builder.ToString()));
        }

        /// <summary>
        /// Prints the four category lists in a fixed order, not the merged list, so items appear in
        /// their list order rather than by Id.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("System Mail:");
            foreach (var mail in SystemMailList)
            {
                builder.AppendLine(mail.ToString());
            }

            builder.AppendLine("Player Mail:");
            foreach (var mail in PlayerMailList)
            {
                builder.AppendLine(mail.ToString());
            }


            builder.AppendLine("Defense Report:");
            foreach (var report in DefenseReportList)
            {
                builder.AppendLine(report.ToString());
            }

            builder.AppendLine("Attack Report:");
            foreach (var report in AttackReportList)
            {
                builder.AppendLine(report.ToString());
            }

            return builder.ToString();
        }    
    }
}
