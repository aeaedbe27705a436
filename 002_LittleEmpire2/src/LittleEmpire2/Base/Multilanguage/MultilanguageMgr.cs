/*
 * Loads localized strings from XML text assets under Resources into DicMultilanguage, keyed by
 * StringId, with one Language entry holding three language variants per key. GetMutiText looks an
 * id up and returns its simplified Chinese text, or a message naming the id when it is absent.
 * Start, Update and Shutdown do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using LittleEmpire2.Base.Multilanguage;

namespace LittleEmpire2.Base.Multilanguage
{
    public class Language
    {
        public string CN_ZH;
        public string CN_FT;
        public string EN_US;

        public Language()
        {
            
        }

    }

    public class MultilanguageMgr
    {
        public Dictionary<string, Language> DicMultilanguage = new Dictionary<string, Language>();

        public MultilanguageMgr()
        {
        }

        // Can't use unity function when create mgr
        public void Start()
        {

        }

        public void Shutdown()
        {
        }

        // Can't use unity function when create mgr
        public void Update()
        {

        }

        // initialize the text from the Xml config
        public void InitMultiConf()
        {
            // Order matters: string_all is read first, so on a duplicate id its entry wins over
            // string_extra's.
            ReadMultilanguageXmlConfig("string_all");
            ReadMultilanguageXmlConfig("string_extra");
        }

        public void ReadMultilanguageXmlConfig(string filename)
        {
            // Resources.Load gives null when no asset has this name, and the as cast gives null
            // for a non-text asset; either way txtAsset.ToString() then throws.
            TextAsset txtAsset = Resources.Load(filename) as TextAsset;
            XmlDocument xmlDoc = new XmlDocument(); 
            // With XmlResolver null, external DTDs and entities are not fetched while parsing.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(txtAsset.ToString()); 
            XmlElement xmlElem = xmlDoc.DocumentElement;
            // Matches item elements at any depth below the root, not just direct children.
            XmlNodeList XmlNodeList = xmlElem.GetElementsByTagName("item"); 
            foreach (XmlNode childNode in XmlNodeList)
            {
                // An item without a StringId child is stored under key "0", so only the first such
                // item is kept.
                string Key = "0";
                Language tmpLanguage = new Language();
                // InnerXml is taken as-is, so markup or escaped entities inside a child stay in
                // the stored text; an empty child becomes "???".
                foreach (XmlNode characterNode in childNode.ChildNodes)
                {
                    if (characterNode.Name == ("StringId"))
                    {
                        if (string.IsNullOrEmpty(characterNode.InnerXml))
                        {
                            Key = "???";
                        }
                        else
                        {
                            Key = characterNode.InnerXml;
                        }
                    }

                    if (characterNode.Name == ("Simplified_CN"))
                    {
                        if (string.IsNullOrEmpty(characterNode.InnerXml))
                        {
                            tmpLanguage.CN_ZH = "???";
                        }
                        else
                        {
                            tmpLanguage.CN_ZH = characterNode.InnerXml;
                        }

                    }
                    if (characterNode.Name == ("Traditional_CN"))
                    {
                        if (string.IsNullOrEmpty(characterNode.InnerXml))
                        {
                            tmpLanguage.CN_FT = "???";
                        }
                        else
                        {
                            tmpLanguage.CN_FT = characterNode.InnerXml;
                        }

                    }
                    if (characterNode.Name == ("EN"))
                    {
                        if (string.IsNullOrEmpty(characterNode.InnerXml))
                        {
                            tmpLanguage.EN_US = "???";
                        }
                        else
                        {
                            tmpLanguage.EN_US = characterNode.InnerXml;
                        }

                    }
                }
                // The first item with a key is kept; later duplicates, in this file or a later
                // one, are dropped without notice.
                if (!DicMultilanguage.ContainsKey(Key))
                {
                    DicMultilanguage.Add(Key, tmpLanguage);
                }
            }
        }

        /// <summary>
        /// Returns CN_ZH only; CN_FT and EN_US are loaded but not read here. A null id makes
        /// ContainsKey throw.
        /// </summary>
        public string GetMutiText(string id)
        {
            if (!DicMultilanguage.ContainsKey(id))
            {
                // For id "abc" the result is "Text id:   abc   do not exist".
                return "Text id:   " + id.ToString() + "   do not exist";
            }
            string FinalText = DicMultilanguage[id].CN_ZH;
            return FinalText;
        }
    }
}
