using UnityEngine;
using System.IO;
using System.Collections.Generic;
using com.zenmera.highlord;
using com.zenmera.highlordserver.proto.view;
namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysPlayBackData : DataSys
    {
        public static VALRORIO.Data.PlaybackData mData = null;
        public static List<int> mIdleMails = new List<int>();

        public static VALRORIO.Data.PlaybackData mLocalData = null;

        public static VALRORIO.Data.PlaybackData mCacheAttackPlayback = null;
        public static VALRORIO.Data.PlaybackData mCacheDefancePlayback = null;
        public static int mWorldPvpPlayBackTime;
        public static VALRORIO.Data.PlaybackData mOpponentInfo = null;
        public static VALRORIO.Data.PlaybackData mFriendPlayback = null;
        public static PBViewPVPOpponent opponentInfo;

        public static int starNum = 0;

        public static VALRORIO.Data.PlaybackData mAllianceAttackHistoryPlayback = null;
        public static VALRORIO.Data.PlaybackData mAllianceDefanceHistoryPlayback = null;
        public static List<int> mAllianceLevel = new List<int>();
        public static List<long> mAllianceFightTime = new List<long>();

        /// <summary>
        /// The enemy armies the server sends with a prepare reply (adventure level, raid, terrain
        /// expansion); a prepare request clears its own before it is sent.
        /// </summary>
        public static VALRORIO.Data.PlaybackData AdventureInstancePlayBackData = null;
        public static VALRORIO.Data.PlaybackData RaidInstancePlayBackData = null;
        public static VALRORIO.Data.PlaybackData ExpandInstancePlayBackData = null;

        /// <summary>
        /// The playbacks of the last fights: arena and loot fights as the server played them,
        /// adventure, raid and expansion fights as played here and sent with the fight request.
        /// </summary>
        public static VALRORIO.Data.PlaybackData CACHE_ArenaInstancePlayBackData = null;
        public static VALRORIO.Data.PlaybackData CACHE_LootInstancePlayBackData = null;
        public static VALRORIO.Data.PlaybackData CACHE_AdventureInstancePlayBackData = null;
        public static VALRORIO.Data.PlaybackData CACHE_RaidInstancePlayBackData = null;
        public static VALRORIO.Data.PlaybackData CACHE_ExpandInstancePlayBackData = null;

        /// <summary>
        /// The heroes of the last fight, four values each: hero id, item id, x, y.
        /// </summary>
        public static List<long> CACHE_PlayBackGFormations = new List<long>();

        /// <summary>
        /// The adventure level of the current challenge, set when its prepare request is sent.
        /// </summary>
        public static int instanceId = 0;

        /// <summary>
        /// The loot list chosen last (the fragment sent with the loot list and loot requests).
        /// </summary>
        public static int cityId = 0;

        /// <summary>
        /// The hero stars of the last arena fight, as the server sent them.
        /// </summary>
        public static List<int> HeroStar = new List<int>();

        /// <summary>
        /// Artifacts of the last loot fight; cleared when a loot fight reply arrives.
        /// </summary>
        public static List<int> artifactList = new List<int>();
        private string mFilePath;
        private com.zenmera.highlord.ProtobufSerializer mSerializer = new com.zenmera.highlord.ProtobufSerializer();

        public DataSysPlayBackData(int pInID)
            : base(pInID)
        {
            InitRecordPath();
        }

        public void InitRecordPath()
        {
            mFilePath = LittleEmpire2.Base.ResMgr.BundleMgr.m_strLocalBundlePath + "record/";
            if (!Directory.Exists(mFilePath))
            {
                Directory.CreateDirectory(mFilePath);
            }
        }

        public void SavePlayBackData(VALRORIO.Data.PlaybackData data, string pPlayBackFilePath)
        {
            // Spaces become underscores and colons become hyphens, so a time-like label can be
            // used as a file name. For example, "1 2:3" becomes "1_2-3playback.dat".
            string tPath = mFilePath + pPlayBackFilePath.Replace(" ", "_").Replace(":", "-") + "playback.dat";
            System.IO.MemoryStream tStream = new System.IO.MemoryStream(2048);
            // A Base128 length prefix is written with field number 0, so the load side must read
            // with the same prefix style to split the items.
            mSerializer.SerializeWithLengthPrefix(tStream, data, typeof(VALRORIO.Data.PlaybackData), ProtoBuf.PrefixStyle.Base128, 0);
            byte[] tBuffer = tStream.ToArray();
            FileStream tFileStream;
            // Truncate drops any older and longer content before the new bytes are written.
            if (File.Exists(tPath))
                tFileStream = new FileStream(tPath, FileMode.Truncate);
            else
                tFileStream = new FileStream(tPath, FileMode.OpenOrCreate);

            tFileStream.Write(tBuffer, 0, tBuffer.Length);
            tFileStream.Flush();
            tFileStream.Close();
        }

        public void LoadPlayBackData(out VALRORIO.Data.PlaybackData pPlayBackData)
        {
            pPlayBackData = null;
            // This reads the fixed "playback.dat", not the name-prefixed files written by
            // SavePlayBackData.
            string tPath = mFilePath + "playback.dat";
            if (!File.Exists(tPath))
            {
                return;
            }
            FileStream tFileStream = new FileStream(tPath, FileMode.OpenOrCreate);
            byte[] TotalBuffer = new byte[tFileStream.Length];
            tFileStream.Read(TotalBuffer, 0, (int)tFileStream.Length);
            System.IO.MemoryStream tStream = new System.IO.MemoryStream(TotalBuffer);
            // If the file holds several prefixed items, only the last one is returned.
            foreach (VALRORIO.Data.PlaybackData tItem in mSerializer.DeserializeItems<VALRORIO.Data.PlaybackData>(tStream, ProtoBuf.PrefixStyle.Base128, 0))
            {
                pPlayBackData = tItem;
            }
            tFileStream.Flush();
            tFileStream.Close();
        }
    }
}
