/*
 * Loads a lazily created single map from the "attribute_base" XML resource on first access. Each
 * item's ability-type name is linked to a text id. GetAttrString turns that id into display text
 * through App.Instance.TextMgr. The enum overload first converts the value to its enum name.
 */
using System.Collections.Generic;
using System;
using System.Xml;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.ClientConf
{
    public class AttributeNameMap
    {
        private const string XmlPath = "attribute_base";
        private const string ELEMENT_ITEM = "item";
        private const string ELEMENT_STRING = "string";    // the value of PBAbilityType in string
        private const string ELEMENT_STRING_ID = "stringId";    // the value of PBAbilityType StringTable Id

        private static AttributeNameMap instance;
        // Pair<PBAbilityType : string value of the name, String : the name of ID>
        private Dictionary<string, string> nameMap = new Dictionary<string, string>();

        public static AttributeNameMap Instance
        {
            get
            {
                // The config is read only when the instance is first created.
                if (instance == null)
                {
                    instance = new AttributeNameMap();
                }

                return instance;
            }
        }

        private AttributeNameMap()
        {
            LoadConfig();
        }

        private void LoadConfig()
        {
            UnityEngine.TextAsset binFile = (UnityEngine.TextAsset)UnityEngine.Resources.Load(XmlPath);

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities are not fetched while parsing.
            doc.XmlResolver = null;
			doc.LoadXml(binFile.ToString());

			XmlElement root = doc.DocumentElement;

            // Matches "item" elements at any depth under the root, not only direct children.
            XmlNodeList itemNodes = root.GetElementsByTagName(ELEMENT_ITEM);

			foreach (XmlNode itemNode in itemNodes)
			{
                string stringName = null;
                string stringId = null;

                XmlNodeList childNodes = itemNode.ChildNodes;
                // If an item has several string or stringId children, the last one read wins.
                foreach (XmlNode childNode in childNodes)
                {
                    if (childNode.Name == ELEMENT_STRING)
                    {
                        stringName = childNode.InnerText;
                    }
                    else if (childNode.Name == ELEMENT_STRING_ID)
                    {
                        stringId = childNode.InnerText;
                    }
                }

                // Items missing either child are skipped. A repeated name overwrites the earlier
                // id rather than throwing.
                if (stringName != null && stringId != null)
                {
                    nameMap[stringName] = stringId;
                }
			}
        }

        public string GetAttrString(string abilityTypeStr)
        {
            string str = null;
            string id;
            // Names with no entry return null, and the text manager is not called.
            if (nameMap.TryGetValue(abilityTypeStr, out id))
            {
                str = App.Instance.TextMgr.GetMutiText(id);
            }

            return str;
        }

        public string GetAttrString(PBAbilityType type)
        {
            return GetAttrString(System.Enum.GetName(typeof(PBAbilityType), type));
        }
    }
}
