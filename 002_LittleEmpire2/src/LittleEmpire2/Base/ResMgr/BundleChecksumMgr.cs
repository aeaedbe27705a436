/*
 * Tracks a checksum list per module for downloadable bundles. Each list is a text file of lines in
 * the form name=checksum=totalSize=zipSize, held once as read from local disk and once as received
 * from the server. Comparing the two lists gives the bundles to fetch. After the download, the
 * entries flagged as fetched are copied from the server list into the local one, and the whole
 * local list is written back to disk. BundleChecksumMgr creates the local folders and one list per
 * module, and builds its folder path from BundleMgr.m_strLocalBundlePath.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.Base.ResMgr
{
	public class ChecksumData
	{
		public string checksum;
		public int sizeTotal;
		public int sizeZip;
		
		public ChecksumData(string check, int total, int zip)
		{
			checksum = check;
			sizeTotal = total;
			sizeZip = zip;
		}
	}
	
	/// <summary>
	/// needDownLoad starts false, and SaveChecksumToDisk copies server data only for elements where
	/// it has been set true.
	/// </summary>
	public class BundleElement
	{
		public string name;
		public string checksum;
		public bool needDownLoad;
		
		public BundleElement (string n)
		{
			name = n;
			needDownLoad = false;
		}
	}

    public class BundleChecksumData
    {
        private string m_strChecksumFileName;
        private List<BundleElement> m_bundleNeedDownLoadList = new List<BundleElement>();

        private Dictionary<string, ChecksumData> m_localChecksum = new Dictionary<string, ChecksumData>();
        private Dictionary<string, ChecksumData> m_serverChecksum = new Dictionary<string, ChecksumData>();

        public BundleChecksumData(string name)
        {
            m_strChecksumFileName = name;
            m_bundleNeedDownLoadList.Clear();
        }

        /// <summary>
        /// OpenOrCreate turns a missing file into an empty one, so on a first run the local list is
        /// empty and every server entry counts as changed. The bytes are decoded with the platform
        /// default encoding, the same one SaveChecksumToDisk writes with.
        /// </summary>
        public void LoadLocalChecksum()
        {
            string path = BundleChecksumMgr.m_strLocalBundleChecksumPath + m_strChecksumFileName;
            FileStream fs = new FileStream(path, FileMode.OpenOrCreate);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, (int)fs.Length);
            string str = System.Text.Encoding.Default.GetString(bytes);
            fs.Flush();
            fs.Close();
            TextReader tr = new StringReader(str);
            string[] lines = tr.ReadToEnd().Split('\n');
            tr.Close();
            
            m_localChecksum = ParseChecksum(lines);
        }

        /// <summary>
        /// Skips any line that does not split into exactly four non-empty fields on '=', including
        /// the empty piece after a trailing newline; Trim removes a trailing '\r'. A repeated name
        /// makes Add throw, and a non-numeric size makes int.Parse throw.
        /// </summary>
        private Dictionary<string, ChecksumData> ParseChecksum(string[] lines)
        {
            Dictionary<string, ChecksumData> rval = new Dictionary<string, ChecksumData>();
            if (lines == null || lines.Length == 0)
                return rval;

            foreach (string line in lines)
            {
                string[] blocks = line.Split('=');
                if (blocks.Length != 4 ||
                    string.IsNullOrEmpty(blocks[0]) ||
                    string.IsNullOrEmpty(blocks[1]) ||
                    string.IsNullOrEmpty(blocks[2]) ||
                    string.IsNullOrEmpty(blocks[3]))
                    continue;

                rval.Add(blocks[0].Trim(), new ChecksumData(blocks[1].Trim(), int.Parse(blocks[2].Trim()), int.Parse(blocks[3].Trim())));
            }

            return rval;
        }

        public string GetChecksumFileName()
        {
            return m_strChecksumFileName;
        }

        public string GetChecksumBundleName()
        {
            return m_strChecksumFileName + ".bundle";
        }

        /// <summary>
        /// Replaces the server list as a whole. ComputeNeedDownLoadBundles reads this list, so when
        /// it has not been set that method returns nothing.
        /// </summary>
        public void SetServerChecksumDic(string checksumStr)
        {
            TextReader tr = new StringReader(checksumStr);
            string[] lines = tr.ReadToEnd().Split('\n');
            tr.Close();
            m_serverChecksum = ParseChecksum(lines);
        }

        /// <summary>
        /// Lists a bundle when the server has it and the local list either lacks it or holds a
        /// different checksum; entries found only locally are ignored. For example, server a=1,b=2
        /// with local a=1,b=3 gives [b]. It returns the same list instance that SaveChecksumToDisk
        /// reads later, so flags set on its elements carry over.
        /// </summary>
        public List<BundleElement> ComputeNeedDownLoadBundles()
        {
            m_bundleNeedDownLoadList.Clear();
            foreach (string key in m_serverChecksum.Keys)
            {
                //本地不存在或者本地cheksum不等于服务器上cheksum
                if (m_localChecksum.ContainsKey(key) && m_serverChecksum[key].checksum == m_localChecksum[key].checksum)
                {
                    continue;
                }
                else
                    m_bundleNeedDownLoadList.Add(new BundleElement(key));
            }

            return m_bundleNeedDownLoadList;
        }

        /// <summary>
        /// Rewrites the file from the whole local dictionary, not only the updated entries, with
        /// one '\n'-terminated line per bundle in the format ParseChecksum reads. An existing file
        /// is opened with Truncate, so a shorter list leaves no old bytes behind.
        /// </summary>
        public void SaveChecksumToDisk()
        {
            string strChecksum = string.Empty;
            foreach (BundleElement element in m_bundleNeedDownLoadList)
            {
                if (element.needDownLoad)
                {
                    if (!m_localChecksum.ContainsKey(element.name) && m_serverChecksum.ContainsKey(element.name))
                        m_localChecksum.Add(element.name, new ChecksumData(m_serverChecksum[element.name].checksum, m_serverChecksum[element.name].sizeTotal, m_serverChecksum[element.name].sizeZip));
                    else if (m_localChecksum.ContainsKey(element.name) && m_serverChecksum.ContainsKey(element.name))
                    {
                        m_localChecksum[element.name].checksum = m_serverChecksum[element.name].checksum;
                        m_localChecksum[element.name].sizeTotal = m_serverChecksum[element.name].sizeTotal;
                        m_localChecksum[element.name].sizeZip = m_serverChecksum[element.name].sizeZip;
                    }
                }
            }

            foreach (string key in m_localChecksum.Keys)
            {
                strChecksum += key + "=" + m_localChecksum[key].checksum + "=" + m_localChecksum[key].sizeTotal + "=" + m_localChecksum[key].sizeZip + "\n";
            }

            string path = BundleChecksumMgr.m_strLocalBundleChecksumPath + m_strChecksumFileName;
            byte[] bytes = System.Text.Encoding.Default.GetBytes(strChecksum.ToString ());
            FileStream fs = null;
            if (File.Exists(path))
            {
                fs = new FileStream(path, FileMode.Truncate);
            }
            else
            {
                fs = new FileStream(path, FileMode.OpenOrCreate);
            }

            fs.Write(bytes, 0, bytes.Length);
            fs.Flush();
            fs.Close();

            Logger.Log("Save Checksum To Disk --- name: " + m_strChecksumFileName);
        }

    }

	/// <summary>
	/// m_strLocalBundleChecksumPath is static, so every BundleChecksumData builds its file path
	/// from the same folder.
	/// </summary>
	public class BundleChecksumMgr
	{
		public static string m_strLocalBundleChecksumPath;
		public Dictionary<BundleCheckModule, BundleChecksumData> m_checksum = new Dictionary<BundleCheckModule, BundleChecksumData>();

		public BundleChecksumMgr ()
		{
		}
		
		/// <summary>
		/// Calling Start a second time makes the Add calls throw, because the module keys are
		/// already present.
		/// </summary>
		public void Start()
		{
			InitLocalPath();
            if (!Directory.Exists(BundleMgr.m_strLocalBundlePath))
            {
                Directory.CreateDirectory(BundleMgr.m_strLocalBundlePath);
            }
			if(!Directory.Exists(m_strLocalBundleChecksumPath))
			{
				Directory.CreateDirectory(m_strLocalBundleChecksumPath);
			}

			m_checksum.Add(BundleCheckModule.eBasic, new BundleChecksumData("basechecksum.txt"));
			m_checksum.Add(BundleCheckModule.eBuilding, new BundleChecksumData("buildchecksum.txt"));
			m_checksum.Add(BundleCheckModule.eBattle, new BundleChecksumData("battlechecksum.txt"));
		}

		public void Shutdown ()
		{
		}
		
		/// <summary>
		/// Throws KeyNotFoundException for a module that Start has not added.
		/// </summary>
		public BundleChecksumData GetChecksumData(BundleCheckModule m)
		{
			return m_checksum[m];
		}
		
		public void InitLocalPath ()
		{
			m_strLocalBundleChecksumPath = BundleMgr.m_strLocalBundlePath + "checksum/";
		}
	}

}
