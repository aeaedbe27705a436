using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The temple's altar. Up to MAXCOUNT slots take heroes or soul fragments to sacrifice for
    /// sacrifice points; a separate slot takes one hero to reset. The selection lives here, keyed
    /// by slot, and is shared with the altar's chooser (HeroAltarChooseFrame) and its items.
    /// </summary>
    class HeroAltarFrame : GUIFrame
    {
        /// <summary>
        /// Number of sacrifice slots.
        /// </summary>
        public const int MAXCOUNT = 6;

        /// <summary>
        /// Fragments of one kind the automatic pick puts into a slot.
        /// </summary>
        public const int NEED_SOUL_NUM = 10;

        /// <summary>
        /// Most fragments of one kind a slot takes when picked by hand.
        /// </summary>
        public static int MaxAltarCount = NEED_SOUL_NUM;

        /// <summary>
        /// Slots to fill, shown as "chosen/needed" by the chooser.
        /// </summary>
        public static int s_needNum = MAXCOUNT;

        public static HeroAltarFrame Instance = null;

        /// <summary>
        /// Chosen hero or fragment per slot.
        /// </summary>
        public Dictionary<int, ProtoBuf.IExtensible> m_selectedIcons = new Dictionary<int, ProtoBuf.IExtensible>();

        /// <summary>
        /// Count sacrificed per slot: 1 for a hero, the fragment count for a fragment.
        /// </summary>
        public Dictionary<int, int> m_soulCount = new Dictionary<int, int>();

        private PBViewHero mResetHero;

        public HeroAltarFrame(int frameID) : base(frameID)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AltarAutoSelectMsg"), HandleAutoSelectMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AltarSacrificeMsg"), HandleSacrificeMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AltarResetMsg"), HandleResetMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseHeroAltarMsg"), HandleCloseHeroAltarMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AltarAutoSelectMsg"), HandleAutoSelectMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AltarSacrificeMsg"), HandleSacrificeMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AltarResetMsg"), HandleResetMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroAltarMsg"), HandleCloseHeroAltarMsg);
        }

        /// <summary>
        /// Every opening starts with empty slots.
        /// </summary>
        public override void Active()
        {
            base.Active();
            ClearSelection();
            mResetHero = null;
            CallWapperFunction("ResetSacrificeUI");
            CallWapperFunction("ClearResetHero");
        }

        #region selection

        /// <summary>
        /// Heroes that can be sacrificed: those out of the battle line.
        /// </summary>
        public List<PBViewHero> GetAltarHeroList()
        {
            List<PBViewHero> heroes = new List<PBViewHero>();
            DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            foreach (PBViewHero hero in warriorSys.GetHeroDic().Values)
            {
                if (hero.heroState == (int)HeroStatus.Normal)
                {
                    heroes.Add(hero);
                }
            }
            return heroes;
        }

        /// <summary>
        /// Soul fragments the player holds.
        /// </summary>
        public List<PBViewSoulFragment> GetAltarSoulList()
        {
            List<PBViewSoulFragment> souls = new List<PBViewSoulFragment>();
            DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            foreach (PBViewSoulFragment soul in warriorSys.GetSoulDic().Values)
            {
                if (soul.count > 0)
                {
                    souls.Add(soul);
                }
            }
            return souls;
        }

        /// <summary>
        /// Mojo shown for resetting the chosen hero. No config carries a reset price, so the
        /// client shows none and the server charges what it charges.
        /// </summary>
        public int GetResetCost()
        {
            return 0;
        }

        /// <summary>
        /// Fragments of that kind in the selection.
        /// </summary>
        public int GetSoulNumber(int gid)
        {
            foreach (KeyValuePair<int, ProtoBuf.IExtensible> pair in m_selectedIcons)
            {
                PBViewSoulFragment soul = pair.Value as PBViewSoulFragment;
                if (soul != null && soul.gid == gid)
                {
                    return m_soulCount[pair.Key];
                }
            }
            return 0;
        }

        public bool ContainsItem(ProtoBuf.IExtensible item)
        {
            return FindSlot(item) >= 0;
        }

        /// <summary>
        /// Slots in use.
        /// </summary>
        public int GetAlreadyCount()
        {
            return m_selectedIcons.Count;
        }

        /// <summary>
        /// Sets how many of a hero or fragment are sacrificed: 0 takes it out of its slot,
        /// otherwise it keeps its slot or takes the first free one.
        /// </summary>
        public void SetNumberChange(ProtoBuf.IExtensible item, int count)
        {
            int slot = FindSlot(item);
            if (count <= 0)
            {
                if (slot >= 0)
                {
                    m_selectedIcons.Remove(slot);
                    m_soulCount.Remove(slot);
                }
                return;
            }

            if (slot < 0)
            {
                slot = FindFreeSlot();
                if (slot < 0)
                {
                    return;
                }
                m_selectedIcons.Add(slot, item);
                m_soulCount.Add(slot, count);
            }
            else
            {
                m_soulCount[slot] = count;
            }
        }

        /// <summary>
        /// Called when the chooser closes: on cancel the selection goes back to the snapshot the
        /// chooser took; either way the slots are drawn again.
        /// </summary>
        public void RefreshSacrificeChanged(bool confirm, Dictionary<int, ProtoBuf.IExtensible> selectedIcons, Dictionary<int, int> soulCount)
        {
            if (!confirm && selectedIcons != null && soulCount != null)
            {
                ClearSelection();
                foreach (KeyValuePair<int, ProtoBuf.IExtensible> pair in selectedIcons)
                {
                    m_selectedIcons.Add(pair.Key, pair.Value);
                }
                foreach (KeyValuePair<int, int> pair in soulCount)
                {
                    m_soulCount.Add(pair.Key, pair.Value);
                }
            }
            CallWapperFunction("ManualSelectedAltar");
        }

        /// <summary>
        /// The hero picked for reset in HeroChooseFrame.
        /// </summary>
        public void SetResetHero(PBViewHero hero)
        {
            mResetHero = hero;
            CallWapperFunction("SetResetHero", hero);
        }

        private int FindSlot(ProtoBuf.IExtensible item)
        {
            PBViewHero hero = item as PBViewHero;
            PBViewSoulFragment soul = item as PBViewSoulFragment;
            foreach (KeyValuePair<int, ProtoBuf.IExtensible> pair in m_selectedIcons)
            {
                PBViewHero slotHero = pair.Value as PBViewHero;
                PBViewSoulFragment slotSoul = pair.Value as PBViewSoulFragment;
                if (hero != null && slotHero != null && slotHero.id == hero.id)
                {
                    return pair.Key;
                }
                if (soul != null && slotSoul != null && slotSoul.gid == soul.gid)
                {
                    return pair.Key;
                }
            }
            return -1;
        }

        private int FindFreeSlot()
        {
            for (int i = 0; i < MAXCOUNT; i++)
            {
                if (!m_selectedIcons.ContainsKey(i))
                {
                    return i;
                }
            }
            return -1;
        }

        private void ClearSelection()
        {
            m_selectedIcons.Clear();
            m_soulCount.Clear();
        }

        #endregion

        #region server answers

        /// <summary>
        /// The reset hero is gone from the slot and what it gave back is shown.
        /// </summary>
        public void HeroResetSuccess(List<PBViewReward> rewards)
        {
            mResetHero = null;
            CallWapperFunction("ClearResetHero");
            CallWapperFunction("PlayEffect");

            if (rewards != null && rewards.Count > 0)
            {
                ReceiveRewardFrame rewardFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ReceiveReward) as ReceiveRewardFrame;
                rewardFrame.m_rewards = rewards;
                App.Instance.GUIFrameMgr.Active(GUIFrameID.ReceiveReward);
            }
        }

        public void HeroSacrificeSuccess()
        {
            ClearSelection();
            CallWapperFunction("ResetSacrificeUI");
            CallWapperFunction("PlayFengXianEffect");
            CallWapperFunction("ShowMysteryShop");
        }

        #endregion

        #region messages

        private void HandleAutoSelectMsg(GUIMsg msg)
        {
            CallWapperFunction("AutoSelectAltar");
        }

        /// <summary>
        /// Sends the heroes and the fragment counts in the slots; nothing is sent for empty slots.
        /// </summary>
        private void HandleSacrificeMsg(GUIMsg msg)
        {
            if (m_selectedIcons.Count == 0)
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_750"));
                return;
            }

            List<long> heroIds = new List<long>();
            Dictionary<int, int> soulCounts = new Dictionary<int, int>();
            foreach (KeyValuePair<int, ProtoBuf.IExtensible> pair in m_selectedIcons)
            {
                PBViewHero hero = pair.Value as PBViewHero;
                PBViewSoulFragment soul = pair.Value as PBViewSoulFragment;
                if (hero != null)
                {
                    heroIds.Add(hero.id);
                }
                else if (soul != null)
                {
                    soulCounts[soul.gid] = m_soulCount[pair.Key];
                }
            }
            Http_HeroManagemnet_Sender.SendHeroSacrificeRequest(heroIds, soulCounts);
        }

        private void HandleResetMsg(GUIMsg msg)
        {
            if (mResetHero == null)
            {
                return;
            }
            Http_HeroManagemnet_Sender.SendHeroResetRequest(mResetHero.id);
        }

        private void HandleCloseHeroAltarMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroAltar, false);
        }

        #endregion
    }
}
