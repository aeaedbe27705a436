/*
 * Generates random player names by joining a first part and a second part drawn from two lists
 * loaded from XML text assets. InitXMLConfig must run first; until then both lists are empty and
 * RandomNewName returns the default "???". Each loaded entry keeps its id and three language
 * variants, but only the simplified Chinese text is used for names.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UserName
{
    /// <summary>
    /// One localized entry. A field stays null when its element is absent from the item.
    /// </summary>
    public class Language
    {
        public string name;    // 名称
        public string zhcn;    // 中文（简体）
        public string zhtw;    // 中文（繁体）
        public string en;    // English
    }

    public class UserNameMgr
    {        
        private List<Language> m_firstNameList = new List<Language>();
        private List<Language> m_secondNameList = new List<Language>();
        /// <summary>
        /// Returned when either list is empty, and used for any element whose content is empty.
        /// </summary>
        static  readonly  string strDefault = "???";

        public UserNameMgr()
        {            
        }
    
        public string RandomNewName()
        {
            if (m_firstNameList.Count > 0 && m_secondNameList.Count > 0)
            {
                System.Random rd = new System.Random();
                int firstRd = rd.Next(m_firstNameList.Count);
                int secondRd = rd.Next(m_secondNameList.Count);

                // Both indexes come from Next(count), so they are always in range. No separator is
                // placed between the two parts.
                return GetNameByIdx(firstRd, true) + GetNameByIdx(secondRd, false);
            }
            return strDefault;
        }
    
        string GetNameByIdx(int idx, bool isFirstName)
        {
            List<Language> nameList;
            if (isFirstName)
            {
                nameList = m_firstNameList;
            }
            else
            {
                nameList = m_secondNameList;
            }

            Language nameData = nameList[idx];
            return nameData.zhcn;
        }

        public void InitXMLConfig()
        {           
            m_firstNameList = ReadXmlConfig("string_pvp_first_name");
            m_secondNameList = ReadXmlConfig("string_pvp_second_name");
        }

        /// <summary>
        /// Uses InnerXml, so any markup or escaped characters inside the element come back as raw
        /// XML text rather than decoded text.
        /// </summary>
        string GetStringByNode(XmlNode node)
        {
            string LanguageString;
            if (string.IsNullOrEmpty(node.InnerXml))
            {
                LanguageString = strDefault;
            }
            else
            {
                LanguageString = node.InnerXml;
            }
            return LanguageString;        
        }

        List<Language> ReadXmlConfig(string path)
        {
            List<Language> ListData = new List<Language>();
            // The asset must exist at this Resources path. A missing asset leaves asset null, and
            // ToString then throws.
            TextAsset asset = (Resources.Load(path) as TextAsset);
            XmlDocument xml = new XmlDocument();
            // With no resolver set, external DTDs and entities are not fetched.
            xml.XmlResolver = null;
            xml.LoadXml(asset.ToString());
            XmlElement rootNode = xml.DocumentElement;
            // Takes every item element at any depth under the root, in document order.
            XmlNodeList xmlList = rootNode.GetElementsByTagName("item");
            foreach (XmlNode node in xmlList)
            {
                Language data = new Language();                
                // Child names must match exactly. Unknown children are ignored, and a repeated
                // child overwrites the earlier value.
                foreach (XmlNode subNode in node.ChildNodes)
                {
                    if (subNode.Name == "StringId")
                    {
                        data.name = GetStringByNode(subNode);
                    }    
                    if (subNode.Name == "Simplified_CN")
                    {                        
                        data.zhcn = GetStringByNode(subNode);
                    }
                    if (subNode.Name == "Traditional_CN")
                    {
                        data.zhtw = GetStringByNode(subNode);
                    }
                    if (subNode.Name == "EN")
                    {
                        data.en = GetStringByNode(subNode);
                    }
                }
                ListData.Add(data);
            }
            return ListData;
        
        }

    }
}
