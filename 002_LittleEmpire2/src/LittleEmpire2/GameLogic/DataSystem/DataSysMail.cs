/*
 * Keeps the mailbox's list of (mail id, send time) pairs, sorted by id, along with an MD5 checksum
 * of that list that is only built when first asked for. SetMailList replaces the list and drops
 * the stored checksum, so the next read of MailListChecksum hashes the new contents. The list and
 * the checksum field are shared state, and they stay consistent only because each replacement
 * clears the checksum. The nested MailData and ReportListItemData classes are plain holders for a
 * mail's content and for one battle report row, with BattleResult naming the outcome; nothing in
 * this class reads or fills them.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace LittleEmpire2.GameLogic.DataSystem
{
    #region 邮件系统数据
    /// <summary>
    /// 邮件系统数据
    /// 1, 简单的邮件结构数据
    /// 2, 提供一定缓存和通知机制，用于邮件数据的更新通知
    /// </summary>
    public class DataSysMail : DataSys
    {

        #region 成员变量
        /// <summary>
        /// 邮件列表校验码
        /// 当前的邮件列表校验码与服务器分配的校验码要一致，客户端可以采用缓存数据
        /// </summary>
        private byte[] mMailListChecksum = null;

        //邮件列表数据
        private System.Collections.Generic.List<MailListItem> mMailListCache = new System.Collections.Generic.List<MailListItem>();
        #endregion  成员变量
        public DataSysMail(int _id)
            : base(_id)
        {
        }

        #region 读取数据

        /// <summary>
        /// Returns the cached hash, computing it on the first read after construction or after
        /// SetMailList; later reads hand back the same array object, so writing into it changes the
        /// stored checksum until the next SetMailList.
        /// </summary>
        public byte[] MailListChecksum
        {
            get
            {
                if (mMailListChecksum == null)
                {
                    mMailListChecksum = CalculateListChecksum();

                }
                return mMailListChecksum;
            }
        }

        #endregion 读取数据

        #region 写入数据，包括本地和服务器

        /// <summary>
        /// Takes a flat list of pairs: each even index is a mail id and the next index is its send
        /// time. Example: [7, 1000, 3, 900] becomes (7,1000) and (3,900), which the sort below
        /// turns into (3,900), (7,1000).
        /// </summary>
        public void SetMailList(System.Collections.Generic.List<int> pInList)
        {
            mMailListCache.Clear();
            for (int k = 0; k < pInList.Count; k += 2)
            {
                mMailListCache.Add(new MailListItem(pInList[k], pInList[k + 1]));
            }
            // Sorting by id makes the checksum independent of the order the pairs arrived in;
            // OrderBy is stable, so pairs with the same id keep their input order.
            mMailListCache = mMailListCache.OrderBy(item => item.mMailId).ToList();
            // Clearing the stored hash is what makes MailListChecksum recompute for the new list;
            // without it, readers would keep getting the old list's checksum.
            mMailListChecksum = null;
        }

        /// <summary>
        /// 计算邮件列表校验码
        /// 实际上本来应该由服务器生成，但目前简单起见在客户端生成
        /// </summary>
        /// <returns></returns>
        private byte[] CalculateListChecksum()
        {
            // Builds the text id_time_id_time from the sorted list; for example, (3,900),(7,1000)
            // gives "3_900_7_1000". The first pair is written without a leading separator, so the
            // loop below starts at index 1.
            System.Text.StringBuilder sb = new StringBuilder();
            if (mMailListCache.Count > 0)
            {
                sb.Append(mMailListCache[0].mMailId).Append("_").Append(mMailListCache[0].mSendTime);
            }
            for (int k = 1; k < mMailListCache.Count; k++)
            {
                sb.Append("_").Append(mMailListCache[k].mMailId).Append("_").Append(mMailListCache[k].mSendTime);
            }
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // The text holds only digits, minus signs and underscores, so ASCII encoding loses
            // nothing; MD5 yields a 16-byte hash.
            byte[] result = md5.ComputeHash(Encoding.ASCII.GetBytes(sb.ToString()));
            return result;
        }

        #endregion 写入数据，包括本地和服务器
        #region 邮件列表部分

        /// <summary>
        /// A value type, so an item read out of the list is a copy of the stored one.
        /// </summary>
        public struct MailListItem
        {
            public long mMailId;
            public long mSendTime;

            public MailListItem(long pInMailId, long pInSendTime)
            {
                mMailId = pInMailId;
                mSendTime = pInSendTime;
            }
        }
        #endregion 邮件列表部分
        #region 内容部分

        /// <summary>
        /// 邮件内容数据
        /// </summary>
        public class MailData
        {
            private string mTitle;
            private string mContent;
            private bool mRead;
            private bool mReceived;
            private bool mDeleted;
            private DateTime mSendTime;

            public MailData(string pTitle,
                string pContent,
                bool pRead,
                bool pReceived,
                bool pDeleted,
                DateTime pSendTime)
            {
                this.Title = pTitle;
                this.Content = pContent;
                this.Read = pRead;
                this.Deleted = pDeleted;
                this.Received = pReceived;
                this.SendTime = pSendTime;
            }

            public string Title
            {
                get { return mTitle; }
                set { mTitle = value; }
            }

            public string Content
            {
                get { return mContent; }
                set { mContent = value; }
            }

            public bool Read
            {
                get { return mRead; }
                set { mRead = value; }
            }

            public bool Received
            {
                get { return mReceived; }
                set { mReceived = value; }
            }
 
            public bool Deleted
            {
                get { return mDeleted; }
                set { mDeleted = value; }
            }

            public DateTime SendTime
            {
                get { return mSendTime; }
                set { mSendTime = value; }
            }
        }

        #endregion 内容部分
        #region 战报部分

        public class ReportListItemData
        {
            private string mSide;
            private string mName;
            private string mIconPath;
            private int mLevel;
            private DateTime mOccurTime;
            private BattleResult mBattleResult;
            private int mHegemony;
            private bool mRead;
            private bool mDeleted;

            public ReportListItemData(string pSide, string pName, string pIconPath, int pLevel, DateTime pOccurTime, BattleResult pBattleResult, int pHegemony, bool pRead, bool pDeleted)
            {
                this.Side = pSide;
                this.Name = pName;
                this.IconPath = pIconPath;
                this.Level = pLevel;
                this.OccurTime = pOccurTime;
                this.BattleResult = pBattleResult;
                this.Hegemony = pHegemony;
                this.mRead = pRead;
                this.mDeleted = pDeleted;
            }

            public string Side
            {
                get { return mSide; }
                set { mSide = value; }
            }

            public string Name
            {
                get { return mName; }
                set { mName = value; }
            }

            public string IconPath
            {
                get { return mIconPath; }
                set { mIconPath = value; }
            }

            public int Level
            {
                get { return mLevel; }
                set { mLevel = value; }
            }

            /// <summary>
            /// Built on every read from Level; for example, Level 12 gives "LV 12".
            /// </summary>
            public string LevelDesc
            {
                get { return "LV " + Level; }
            }

            public DateTime OccurTime
            {
                get { return mOccurTime; }
                set { mOccurTime = value; }
            }

            public BattleResult BattleResult
            {
                get { return mBattleResult; }
                set { mBattleResult = value; }
            }

            public int Hegemony
            {
                get { return mHegemony; }
                set { mHegemony = value; }
            }

            public bool Read
            {
                get { return mRead; }
                set { mRead = value; }
            }

            public bool Deleted
            {
                get { return mDeleted; }
                set { mDeleted = value; }
            }
        }
        /// <summary>
        /// Without explicit values, Win is 0 and Lost is 1, so a default BattleResult value is Win.
        /// </summary>
        public enum BattleResult
        { 
            Win , 
            Lost ,
        }
        #endregion 战报部分
    }
    #endregion 邮件系统数据
}
