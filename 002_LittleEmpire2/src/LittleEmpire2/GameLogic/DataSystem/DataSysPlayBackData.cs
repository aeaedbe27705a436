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
