/*
 * Fills the castle screen from the player's data each time it opens. Heroes come from the warrior
 * data system, then soldier types from the army, technology types from the tech data and item ids
 * from the user view. One list of already sent ids removes duplicates within each section. It is
 * cleared between sections, so the same number can appear both as a soldier type and as a
 * technology.
 */
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The castle's overview: the player's heroes, soldier types, technologies and items, each in
    /// its own grid of the wrapper.
    /// </summary>
    class CastleFrame : GUIFrame
    {
        public CastleFrame(int frameID) : base(frameID)
        {
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseCastleMsg"), HandleCloseCastleMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseCastleMsg"), HandleCloseCastleMsg);
        }

        /// <summary>
        /// The grids are filled again on every open; each soldier type, technology and item id
        /// is listed once.
        /// </summary>
        public override void Active()
        {
            base.Active();
            // Removes what the last open added before anything is added again.
            CallWapperFunction("CastleObjsClear");

            DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            foreach (PBViewHero hero in warriorSys.GetHeroDic().Values)
            {
                CallWapperFunction("AddHeroObjs", hero);
            }

            DataSysUser userSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            PBViewUser user = userSys.user;

            // Ids already sent in the current section; for example, two army entries of soldier
            // type 5 add one object.
            List<int> shown = new List<int>();
            // The army and the technology data may be missing, and their sections are then
            // skipped.
            if (user.army != null)
            {
                foreach (PBViewArmy.PBViewArmySoldierCount soldier in user.army.soldiers)
                {
                    if (!shown.Contains(soldier.type))
                    {
                        shown.Add(soldier.type);
                        CallWapperFunction("AddSoldierObjs", soldier.type);
                    }
                }
            }

            // Cleared so that a technology type is not skipped because an equal soldier type was
            // sent.
            shown.Clear();
            if (user.tech != null)
            {
                foreach (PBViewUserTech.PBViewTechLevel tech in user.tech.techLevel)
                {
                    if (!shown.Contains(tech.type))
                    {
                        shown.Add(tech.type);
                        CallWapperFunction("AddScienceObjs", tech.type);
                    }
                }
            }

            shown.Clear();
            // Items are listed by gid, so several items of one gid give a single object.
            foreach (PBViewItem item in user.items)
            {
                if (!shown.Contains(item.gid))
                {
                    shown.Add(item.gid);
                    CallWapperFunction("AddItemObjs", item.gid);
                }
            }
        }

        private void HandleCloseCastleMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Castle, false);
        }
    }
}
