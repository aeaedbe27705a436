/*
 * Holds alliance data for the client. Alliance mail is kept in a dictionary by mail id and
 * mirrored to a local file as length-prefixed protobuf records. There is also an MD5 digest of the
 * mail set, a member dictionary keyed by member key, and static fields shared by alliance screens.
 * RefreshAllianceMail replaces the mail and writes it out, LoadLocalRecordData reads it back, and
 * GetCurrentMailMd5 summarises ids and statuses.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlord;
using ProtoBuf;
using ProtoBuf.Meta;
using LittleEmpire2.Base.ResMgr;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Message formats for alliance events, each with composite-format placeholders such as {0} for
    /// a member name.
    /// </summary>
    public class AllianceEventTemplate
    {
        public const string msgMemberJoin = "new member {0} has joined our alliance.";
        public const string msgQuit = "{0} quit our alliance";
        public const string msgKick = "{0} was kicked out by our chief";
        public const string msgPositionUp = "{0} is promoted";
        public const string msgPositionDown = "{0} demotion";
        public const string msgChangeChief = "{0} let {1} become our cheif";
        public const string msgContribute = "{0} contribute {1} {2}, contribution + {3}";
        public const string msgTechLvUp = "alliance tech {0} level up to {1}";
        public const string msgDenyConfirm = "{0} deny";
    }

    public class DataSysAlliance : DataSys
    {
        public Dictionary<long, PBViewMailTransferContent> dicAllianceMail = new Dictionary<long, PBViewMailTransferContent>();

        public DataSysAlliance(int id)
            : base(id)
        {
            InitRecordPath();
        }

        #region local record data
        private string _mFilePath;
        public void InitRecordPath()
        {
            _mFilePath = BundleMgr.m_strLocalBundlePath + "record/alliance.data";
            if (Directory.Exists(_mFilePath) == false)
            {
                Directory.CreateDirectory(_mFilePath);
            }
        }

        ProtobufSerializer s_serializer = new ProtobufSerializer();
        /// <summary>
        /// Returns false when no file exists. Otherwise it reads the whole file and adds each
        /// length-prefixed record to dicAllianceMail under its id, on top of what is already there.
        /// </summary>
        public bool LoadLocalRecordData()
        {
            string filePath = _mFilePath + "alliance.data";

            if (File.Exists(filePath) == false)
                return false;

            FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate);
            byte[] data = new byte[fs.Length];
            fs.Read(data, 0, (int)fs.Length);

            MemoryStream m = new MemoryStream(data);
            var items = s_serializer.DeserializeItems<PBViewMailTransferContent>(m, PrefixStyle.Base128, 0);
            foreach (PBViewMailTransferContent info in items)
                dicAllianceMail.Add(info.id, info);

            fs.Flush();
            fs.Close();
            return true;
        }

        /// <summary>
        /// An empty mail set writes nothing and leaves any earlier file as it was. Otherwise each
        /// mail gets a Base128 length prefix, the format LoadLocalRecordData reads. An existing
        /// file is truncated first so no old bytes remain.
        /// </summary>
        public void SaveLocalRecordData()
        {
            if (dicAllianceMail.Count == 0)
                return;

            string filePath = _mFilePath + "alliance.data";
            MemoryStream m = new MemoryStream(2048);

            foreach (var key in dicAllianceMail.Keys)
            {
                s_serializer.SerializeWithLengthPrefix(m, dicAllianceMail[key], typeof(PBViewMailTransferContent), PrefixStyle.Base128, 0);
            }

            byte[] buffer = m.ToArray();

            FileStream fs = null;
            if (File.Exists(filePath))
            {
                fs = new FileStream(filePath, FileMode.Truncate);
            }
            else
            {
                fs = new FileStream(filePath, FileMode.OpenOrCreate);
            }

            fs.Write(buffer, 0, buffer.Length);
            fs.Flush();
            fs.Close();
        }
        #endregion

        #region Alliance Mail

        /// <summary>
        /// The server list replaces the whole mail set and is saved at once, so the file mirrors
        /// the last non-empty refresh.
        /// </summary>
        public void RefreshAllianceMail(List<PBViewMailTransferContent> data)
        {
            dicAllianceMail.Clear();
            foreach (var info in data)
            {
                dicAllianceMail.Add(info.id, info);
            }

            SaveLocalRecordData();
        }

        /// <summary>
        /// Joins id and status pairs with underscores in dictionary order and returns the 16-byte
        /// MD5 of that string. For example, mail 7 with status 1 and mail 9 with status 0 give
        /// "7_1_9_0".
        /// </summary>
        public byte[] GetCurrentMailMd5()
        {
            var builder = new StringBuilder();
            var mails = new List<PBViewMailTransferContent>(dicAllianceMail.Values);
            if (mails.Count > 0)
            {
                builder.Append(mails[0].id).Append("_").Append(mails[0].status);
            }
            for (int i = 1; i < mails.Count; ++i)
            {
                builder.Append("_").Append(mails[i].id).Append("_").Append(mails[i].status);
            }

            MD5 md5 = new MD5CryptoServiceProvider();
            return md5.ComputeHash(Encoding.ASCII.GetBytes(builder.ToString()));
        }
        #endregion Alliance Mail

        /// <summary>
        /// Inserts or replaces by member.key, so repeated updates for one member keep only the
        /// latest copy.
        /// </summary>
        public void AddAllianceMember(PBViewAllianceSimple member)
        {
            if (m_dicMembers.ContainsKey(member.key))
            {
                m_dicMembers[member.key] = member;
            }
            else
            {
                m_dicMembers.Add(member.key, member);
            }
        }

        public void RemoveAllianceMember(long member)
        {
            if (m_dicMembers.ContainsKey(member))
            {
                m_dicMembers.Remove(member);
            }
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so callers' changes affect this store.
        /// </summary>
        public Dictionary<long, PBViewAllianceSimple> GetAllianceMemberDic()
        {
            return m_dicMembers;
        }

        Dictionary<long, PBViewAllianceSimple> m_dicMembers = new Dictionary<long, PBViewAllianceSimple>();

        public static List<int> helpTypes           = new List<int>();
        public static List<PBViewAllianceSimple> members = new List<PBViewAllianceSimple>();
        public static List<PBViewAllianceSimple> chiefs  = new List<PBViewAllianceSimple>();

        public static string chiefName;
        public static string chiefPicUrl;

        // alliance lists from the last rank / random refresh replies
        public static List<PBViewAllianceSimple> DataAllianceByRank = new List<PBViewAllianceSimple>();
        public static List<PBViewAllianceSimple> DataAllianceByRandom = new List<PBViewAllianceSimple>();

        // the alliance being created: name and announcement from the create screen, emblem parts
        // from the icon screen, sent together in one create request
        public static string allianceName;
        public static string announcement;
        public static List<int> iconID = new List<int>();
    }
}
