using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Hero picker. Normally it lists the heroes that can go into the battle line and puts the
    /// picked one at the slot given in location; in reset mode, opened from the altar, it lists
    /// the heroes that can be reset and hands the pick to the altar.
    /// </summary>
    class HeroChooseFrame : GUIFrame
    {
        public const int NORMAL_CHOOSE = 0;
        public const int RESET_CHOOSE = 1;

        public static HeroChooseFrame Instance = null;

        /// <summary>
        /// Line slot the picked hero goes to.
        /// </summary>
        public static int location = -1;

        /// <summary>
        /// When set, only these heroes are offered.
        /// </summary>
        public static List<long> needSelectHeroIds = null;

        public int ChooseType = NORMAL_CHOOSE;

        public HeroChooseFrame(int frameID) : base(frameID)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("HeroToFightMsg"), HandleHeroToFightMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseHeroChooseMsg"), HandleCloseHeroChooseMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("HeroToFightMsg"), HandleHeroToFightMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroChooseMsg"), HandleCloseHeroChooseMsg);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetTitle");
            CallWapperFunction("SetHeroCount");
            CallWapperFunction("ClearHeroChooseObjs");

            List<PBViewHero> heroes = ChooseType == RESET_CHOOSE ? GetResetHeroList() : GetAvailHeroList();
            foreach (PBViewHero hero in heroes)
            {
                CallWapperFunction("AddHeroChooseObjs", hero);
            }
        }

        public override void DeActive()
        {
            base.DeActive();
            ChooseType = NORMAL_CHOOSE;
        }

        /// <summary>
        /// Heroes not in the battle line, narrowed to needSelectHeroIds when it is set.
        /// </summary>
        public static List<PBViewHero> GetAvailHeroList()
        {
            List<PBViewHero> heroes = new List<PBViewHero>();
            DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            foreach (PBViewHero hero in warriorSys.GetHeroDic().Values)
            {
                if (hero.heroState == (int)HeroStatus.Locked)
                {
                    continue;
                }
                if (needSelectHeroIds != null && !needSelectHeroIds.Contains(hero.id))
                {
                    continue;
                }
                heroes.Add(hero);
            }
            return heroes;
        }

        /// <summary>
        /// True when some hero could be reset at the altar.
        /// </summary>
        public bool HasSatisfyResetHero()
        {
            return GetResetHeroList().Count > 0;
        }

        /// <summary>
        /// Heroes out of the battle line that have gained a level or a star; only those have
        /// anything for a reset to give back.
        /// </summary>
        private List<PBViewHero> GetResetHeroList()
        {
            List<PBViewHero> heroes = new List<PBViewHero>();
            DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            foreach (PBViewHero hero in warriorSys.GetHeroDic().Values)
            {
                if (hero.heroState != (int)HeroStatus.Locked && (hero.level > 0 || hero.star > 0))
                {
                    heroes.Add(hero);
                }
            }
            return heroes;
        }

        /// <summary>
        /// The picked hero either becomes the altar's reset hero or is sent to its line slot.
        /// </summary>
        private void HandleHeroToFightMsg(GUIMsg msg)
        {
            HeroToFightMsg fightMsg = msg as HeroToFightMsg;
            if (fightMsg == null || fightMsg.Hero == null || !IsActived)
            {
                return;
            }

            if (ChooseType == RESET_CHOOSE)
            {
                HeroAltarFrame.Instance.SetResetHero(fightMsg.Hero);
            }
            else
            {
                Http_HeroManagemnet_Sender.SendHeroCanFightRequest(fightMsg.Hero.id, location);
            }
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroChoose, false);
        }

        private void HandleCloseHeroChooseMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroChoose, false);
        }
    }
}
