using System;
using System.Collections.Generic;
using System.Reflection;
using LittleEmpire2.Base.Multilanguage;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Builds frames and knows which layout asset belongs to each frame id (the table
    /// GuiAssetRegister fills at boot).
    /// </summary>
    public class GUIFrameBuilder
    {
        private Dictionary<int, string> m_GuiAssetDict = new Dictionary<int, string>();

        /// <summary>
        /// The first asset registered for an id is kept; a repeat is logged and ignored.
        /// </summary>
        public void RegisterGuiAsset(int frameID, string assetName)
        {
            if (m_GuiAssetDict.ContainsKey(frameID))
            {
                Logger.LogWarning("duplicate gui asset: " + frameID + " " + assetName);
                return;
            }
            m_GuiAssetDict.Add(frameID, assetName);
        }

        public string GetGuiAssetName(int frameID)
        {
            string assetName;
            m_GuiAssetDict.TryGetValue(frameID, out assetName);
            return assetName;
        }

        /// <summary>
        /// Creates the frame through its (int id) constructor and registers it with the frame
        /// manager, which hooks its handlers and warms its layout.
        /// </summary>
        public void BuildGuiFrame<T>(int frameID) where T : GUIFrame
        {
            T frame = (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { frameID }, null);
            App.Instance.GUIFrameMgr.Register(frame);
        }

        /// <summary>
        /// Replaces every label text under root that is a text id with its text in the current
        /// language; labels holding anything else are left as they are.
        /// </summary>
        public static void TransformLanguage(GameObject root)
        {
            if (null == root)
            {
                return;
            }

            MultilanguageMgr textMgr = App.Instance.TextMgr;
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>(true))
            {
                string textID = label.text;
                if (!string.IsNullOrEmpty(textID) && textMgr.DicMultilanguage.ContainsKey(textID))
                {
                    label.text = textMgr.GetMutiText(textID);
                }
            }
        }
    }
}
