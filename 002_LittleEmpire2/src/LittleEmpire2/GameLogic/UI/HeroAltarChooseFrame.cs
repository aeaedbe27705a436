/*
 * Hosts the hero altar selection window, which works on HeroAltarFrame's shared selection. Each
 * activation copies HeroAltarFrame's selected icons and soul counts into private dictionaries
 * before InitFrame runs. Closing hands those copies back through RefreshSacrificeChanged with
 * false, returning the selection taken at opening. Confirming passes true and no copies. In both
 * cases the window then deactivates.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.Operation;

using LittleEmpire2.Base.Util; 
using LittleEmpire2.Base;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    public class HeroAltarChooseFrame : GUIFrame
    {
        public HeroAltarChooseFrame(int frameId)
            : base(frameId)
        {
            instance = this;
            show_hero = true;
        }

        /*** class properties  ***/
        public static HeroAltarChooseFrame instance = null;

        //存放选中的英雄信息
        private Dictionary<int, ProtoBuf.IExtensible> mSelectedHeros = new Dictionary<int, ProtoBuf.IExtensible>();
        /// <summary>
        /// Holds the soul counts taken from HeroAltarFrame.m_soulCount, keyed the same way.
        /// </summary>
        private Dictionary<int, int> mSelectedCounts = new Dictionary<int, int>();
        /*** memeber funcs  ***/
        public void DeepClone()
        {
            mSelectedHeros = new Dictionary<int, ProtoBuf.IExtensible>();
            mSelectedCounts = new Dictionary<int, int>();

            foreach (var item in HeroAltarFrame.Instance.m_selectedIcons)
            {
                mSelectedHeros.Add(item.Key, item.Value);
            }

            foreach(var item in HeroAltarFrame.Instance.m_soulCount)
            {
                mSelectedCounts.Add(item.Key, item.Value);
            }
        }

        public override void Active()
        {
            base.Active();

            // Taken before InitFrame, so the copy reflects the selection at opening, before any
            // change made in this window.
            DeepClone();
            CallWapperFunction("InitFrame");
        }

        public void ShowFrame()
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroAltarChoose);
        }

        public void CloseHeroAltarFrame(GUIMsg msg)
        {
            HeroAltarFrame.Instance.RefreshSacrificeChanged(false, mSelectedHeros, mSelectedCounts);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroAltarChoose, false);
            // Only closing plays the bubble sound; confirming does not.
            App.Instance.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
        }

        public void ConfirmHeroAltarFrame(GUIMsg msg)
        {
            HeroAltarFrame.Instance.RefreshSacrificeChanged(true, null, null);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroAltarChoose, false);
        }

        public void SetSelectedNumber()
        {
            CallWapperFunction("SetSelectedNumber");
        }

        #region handle messages
        internal override void RegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.RegisterHandlers(ingmsg);

            // Both public methods serve directly as message handlers. They are removed under the
            // same hashes in UnRegisterHandlers.
            ingmsg.RegisterHandler(SysUtil.StringToHash("CloseHeroChooseAltarFrame"), CloseHeroAltarFrame);
            ingmsg.RegisterHandler(SysUtil.StringToHash("ConfirmHeroChooseAltar"), ConfirmHeroAltarFrame);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.UnRegisterHandlers(ingmsg);

            ingmsg.UnRegisterHandler(SysUtil.StringToHash("CloseHeroChooseAltarFrame"), CloseHeroAltarFrame);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("ConfirmHeroChooseAltar"), ConfirmHeroAltarFrame);
        }
        #endregion    
    }
}
