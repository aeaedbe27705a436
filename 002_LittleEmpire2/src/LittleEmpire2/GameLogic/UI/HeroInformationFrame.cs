/*
 * Drives the hero detail screen. Other frames fill the static hero, tab and skill-slot fields, and
 * the screen's wrapper functions draw from them. Message handlers change that selection or act on
 * the hero. Active resets the tab and skill slot and calls Refresh, which reloads the hero from
 * the warrior data and redraws the model, the open tab and the skill panel. The first skill slot
 * is upgraded here after client-side checks on max level, hero level, fragments and gold; slots
 * two to four hand off to the skill level-up frame.
 */
using System;
using System.Linq;
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;

using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class HeroInformationFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor to the last frame built, giving static callers a handle to this
        /// frame.
        /// </summary>
        public static HeroInformationFrame instance = null;

        public HeroInformationFrame(int resId)
            : base(resId)
        {
            instance = this;
            IsNgui = true;
        }

        /// <summary>
        /// These selection fields are static, so they stay set after the frame closes; other
        /// frames, such as the hero list, write them directly before activating this one.
        /// </summary>
        public static long curSelectHeroId;
        public static int curSelectHeroPos;
        /// <summary>
        /// May be null; the detail handler and Refresh check for that, but the upgrade, advance,
        /// inherit and change handlers read it without a check.
        /// </summary>
        public static PBViewHero curSelectHero;
        /// <summary>
        /// Passed to the wrapper as-is by Refresh; the hero list sets it to 1 before opening this
        /// frame.
        /// </summary>
        public static int chooseHeroType; // 0--主角位置，1--技能位置  
        public static int curSelectSkillIndex = 1;//当前选中的技能栏  

        /// <summary>
        /// 0 shows attributes, 1 skills, 2 group, matching the tab handlers and the branches in
        /// Refresh.
        /// </summary>
        public static int curSelectTab = 0;// 当前选中的功能

        /// <summary>
        /// Opens the detail screen on the given hero and tab (0 attributes, 1 skills, 2 group).
        /// </summary>
        public static void EnterFrame(PBViewHero hero, int tab)
        {
            // The hero and tab are stored before activation so they are in place when Active and
            // Refresh run.
            curSelectHeroId = hero.id;
            curSelectHero = hero;
            curSelectTab = tab;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroInformation);
        }

        #region 
        /// <summary>
        /// Each message name is hashed with SysUtil.StringToHash and bound to a handler;
        /// UnRegisterHandlers removes the same pairs, so a handler added here must also be removed
        /// there.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr msgManager)
        {
            base.RegisterHandlers(msgManager);

            msgManager.RegisterHandler(SysUtil.StringToHash("CloseHeroInformation"), HandleCloseHeroInformation);

            msgManager.RegisterHandler(SysUtil.StringToHash("ChangeHeroMsg"), HandleChangeHeroMsg);
            msgManager.RegisterHandler(SysUtil.StringToHash("HeroAdvMsg"), HandleHeroAdvMsg);
            msgManager.RegisterHandler(SysUtil.StringToHash("HeroInheritMsg"), HandleHeroInheritMsg);

            msgManager.RegisterHandler(SysUtil.StringToHash("TabAttrMsg"), HandleTabAttrMsg);
            msgManager.RegisterHandler(SysUtil.StringToHash("TabGroupMsg"), HandleTabGroupMsg);
            msgManager.RegisterHandler(SysUtil.StringToHash("TabSkillMsg"), HandleTabSkillMsg);

            msgManager.RegisterHandler(SysUtil.StringToHash("UpgradeLevel1Msg"), HandleUpgradeLevel1Msg);
            msgManager.RegisterHandler(SysUtil.StringToHash("UpgradeLevel2Msg"), HandleUpgradeLevel2Msg);
            msgManager.RegisterHandler(SysUtil.StringToHash("UpgradeLevel3Msg"), HandleUpgradeLevel3Msg);
            msgManager.RegisterHandler(SysUtil.StringToHash("UpgradeLevel4Msg"), HandleUpgradeLevel4Msg);

            msgManager.RegisterHandler(SysUtil.StringToHash("HeroDetailInfomationMsg"), HandleHeroDetailInfoMsg);

            msgManager.RegisterHandler(SysUtil.StringToHash("Skill1ClkMsg"), HandleSkill1ClkMsg);
            msgManager.RegisterHandler(SysUtil.StringToHash("Skill2ClkMsg"), HandleSkill2ClkMsg);
            msgManager.RegisterHandler(SysUtil.StringToHash("Skill3ClkMsg"), HandleSkill3ClkMsg);
            msgManager.RegisterHandler(SysUtil.StringToHash("Skill4ClkMsg"), HandleSkill4ClkMsg);

        }
        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("CloseHeroInformation"), HandleCloseHeroInformation);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("ChangeHeroMsg"), HandleChangeHeroMsg);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("HeroAdvMsg"), HandleHeroAdvMsg);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("HeroInheritMsg"), HandleHeroInheritMsg);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("TabAttrMsg"), HandleTabAttrMsg);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("TabGroupMsg"), HandleTabGroupMsg);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("TabSkillMsg"), HandleTabSkillMsg);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("UpgradeLevel1Msg"), HandleUpgradeLevel1Msg);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("UpgradeLevel2Msg"), HandleUpgradeLevel2Msg);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("UpgradeLevel3Msg"), HandleUpgradeLevel3Msg);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("UpgradeLevel4Msg"), HandleUpgradeLevel4Msg);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("HeroDetailInfomationMsg"), HandleHeroDetailInfoMsg);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("Skill1ClkMsg"), HandleSkill1ClkMsg);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("Skill2ClkMsg"), HandleSkill2ClkMsg);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("Skill3ClkMsg"), HandleSkill3ClkMsg);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("Skill4ClkMsg"), HandleSkill4ClkMsg);

        }

        /// <summary>
        /// The detail view is only shown when a hero is selected; otherwise the message is ignored.
        /// </summary>
        void HandleHeroDetailInfoMsg(GUIMsg msg)
        {
            if (curSelectHero == null)
            {
                return;
            }
            CallWapperFunction("ShowHeroInfoDetailAttr", curSelectHero);
        }


        /// <summary>
        /// The four skill-click handlers record the chosen slot, which the slot-one upgrade handler
        /// and Refresh read later, and then redraw the skill panel for it.
        /// </summary>
        void HandleSkill1ClkMsg(GUIMsg msg)
        {
            curSelectSkillIndex = 1;
            CallWapperFunction("UpdateSkill", 1);
        }

        void HandleSkill2ClkMsg(GUIMsg msg)
        {
            curSelectSkillIndex = 2;
            CallWapperFunction("UpdateSkill", 2);
        }

        void HandleSkill3ClkMsg(GUIMsg msg)
        {

            curSelectSkillIndex = 3;
            CallWapperFunction("UpdateSkill", 3);
        }

        void HandleSkill4ClkMsg(GUIMsg msg)
        {

            curSelectSkillIndex = 4;
            CallWapperFunction("UpdateSkill", 4);
        }
        
        /// <summary>
        /// Runs every check on the client before sending the enhance request, showing a message and
        /// returning on the first one that fails; it reads the slot from curSelectSkillIndex rather
        /// than a fixed slot.
        /// </summary>
        void HandleUpgradeLevel1Msg(GUIMsg msg)
        {

            #region brief
            // 确认该技能未升至最高级
            // 确认玩家已拥有该技能碎片
            //发送升级消息给服务端
            #endregion

            PBSkillConf skillConf = null;
            // A curSelectSkillIndex outside 1 to 4 leaves skillConf null and skillLevel 0.
            int skillLevel = 0;
            if (curSelectSkillIndex == 1)
            {
                skillConf = App.Instance.configMgr.GetSkillConf(curSelectHero.skill1Gid);
                skillLevel = curSelectHero.skill1Level;

            }
            else if (curSelectSkillIndex == 2)
            {
                skillConf = App.Instance.configMgr.GetSkillConf(curSelectHero.skill2Gid);
                skillLevel = curSelectHero.skill2Level;
            }
            else if(curSelectSkillIndex == 3)
            {
                skillConf = App.Instance.configMgr.GetSkillConf(curSelectHero.skill3Gid);
                skillLevel = curSelectHero.skill3Level;
            }
            else if (curSelectSkillIndex == 4)
            {
                skillConf = App.Instance.configMgr.GetSkillConf(curSelectHero.skill4Gid);
                skillLevel = curSelectHero.skill4Level;
            }

            int skillLevelUpIfReady;
            // The skill is below max while skillLevel + 1 < levelConfs.Count. With 5 level
            // entries, skill level 3 passes (4 < 5), but level 4 fails (5 < 5) and gets the
            // max-level message.
            if (skillLevel + 1 < skillConf.levelConfs.Count)
            {
                // The entry at the current level holds the requirement for the next step: the hero
                // level needed, the fragment count and the gold.
                if (curSelectHero.level >= skillConf.levelConfs[skillLevel].heroLevel)
                {
                    skillLevelUpIfReady = 0;
                }
                else
                {
                    // 英雄等级不够
                    skillLevelUpIfReady = 1;

                    // The level placed in the message is the configured heroLevel plus one.
                    UICommon.ShowMessageBox(String.Format(App.Instance.TextMgr.GetMutiText("text_420"), (skillConf.levelConfs[skillLevel].heroLevel +1).ToString()));
                    return;
                }
            }
            else
            {
                // 技能到达了最高级
                skillLevelUpIfReady = 2;

                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_418"));
                return;
            }

            DataSysItem dataSysItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
            PBViewItem curSkillFragment = dataSysItem.GetCurSkillFragment();

            // A missing fragment item counts as zero fragments, so any nonzero cost fails the
            // fragment check.
            float skillFragmentCount = 0;
            if (curSkillFragment != null)
            {
                skillFragmentCount = curSkillFragment.count;
            }

            float costItemCount = skillConf.levelConfs[skillLevel].costItemCount;

            if (skillFragmentCount < costItemCount)
            {
                // 拥有技能的[技能碎片]不足
                skillLevelUpIfReady = 3;

                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_419"));
                return;
            }
            else
            {
                // Gold is only checked once fragments suffice; a shortfall goes to the shop's
                // insufficient-gold handling instead of a plain message box.
                float costGold = skillConf.levelConfs[skillLevel].costGold;//所需要的银币数量
                var dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                if (dataSysUser.user.gold < costGold)
                {
                    //消耗金币不足
                    skillLevelUpIfReady = 4;

                    ShopFrame.Instance.DealInsufficientGold(App.Instance.TextMgr.GetMutiText("text_210"));
                    return;
                }
            }

            // Every failing branch above returns, so reaching here means all checks passed and the
            // value is 0.
            if (skillLevelUpIfReady == 0)
            {
                // The request names the hero and the slot index; the success text is shown right
                // after sending.
                Http_HeroManagemnet_Sender.SendPBEnhanceHeroSkillMessage(curSelectHero.id, curSelectSkillIndex);

                string szTmp = App.Instance.TextMgr.GetMutiText("text_874");
                // The number shown is skillLevel + 2; for example, skill level 3 displays 5.
                szTmp = szTmp.Replace("{0}", (skillLevel +2).ToString());
                UICommon.ShowMessageBox(szTmp);
                App.Instance.SoundMgr.Play(AudioResources.clickbutton);
            }
        }

        /// <summary>
        /// Slots two to four open the skill level-up frame instead of upgrading here; a skill level
        /// of -1 makes the click do nothing.
        /// </summary>
        void HandleUpgradeLevel2Msg(GUIMsg msg)
        {
            if (curSelectHero.skill2Level == -1) return;

            // The static fields of the level-up frame are filled first, so they hold this hero and
            // slot when that frame is activated.
            SkillLevelUpFrame.mHero = curSelectHero;
            SkillLevelUpFrame.mSkillGid = curSelectHero.skill2Gid;
            SkillLevelUpFrame.mSkillLevel = curSelectHero.skill2Level;
            SkillLevelUpFrame.mSkillKey = 2;

            App.Instance.GUIFrameMgr.Active(GUIFrameID.SkillLevelUp);
        }

        void HandleUpgradeLevel3Msg(GUIMsg msg)
        {
            if (curSelectHero.skill3Level == -1) return;

            SkillLevelUpFrame.mHero = curSelectHero;
            SkillLevelUpFrame.mSkillGid = curSelectHero.skill3Gid;
            SkillLevelUpFrame.mSkillLevel = curSelectHero.skill3Level;
            SkillLevelUpFrame.mSkillKey = 3;

            App.Instance.GUIFrameMgr.Active(GUIFrameID.SkillLevelUp);
        }

        void HandleUpgradeLevel4Msg(GUIMsg msg)
        {
            if (curSelectHero.skill4Level == -1) return;

            SkillLevelUpFrame.mHero = curSelectHero;
            SkillLevelUpFrame.mSkillGid = curSelectHero.skill4Gid;
            SkillLevelUpFrame.mSkillLevel = curSelectHero.skill4Level;
            SkillLevelUpFrame.mSkillKey = 4;

            App.Instance.GUIFrameMgr.Active(GUIFrameID.SkillLevelUp);
        }
        void HandleHeroAdvMsg(GUIMsg msg)
        {
            PBWarriorConf curHeroConf = App.Instance.configMgr.GetHeroConf(curSelectHero.gid, curSelectHero.star);
            // Advancement is possible only while a config exists for the next star; a null lookup
            // means the hero is at its top star.
            PBWarriorConf nextHeroConf = App.Instance.configMgr.GetHeroConf(curSelectHero.gid, curSelectHero.star + 1);
           
           if(nextHeroConf == null)
           {
               UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_417"));
               return; // 当前英雄已到达最高星级，无需再进阶
           }

            CallWapperFunction("HeroAdv", curSelectHero);
        }
        void HandleHeroInheritMsg(GUIMsg msg)
        {
            PBWarriorConf curHeroConf = App.Instance.configMgr.GetHeroConf(curSelectHero.gid, curSelectHero.star);
            // Inheritance is refused when the hero's level equals maxLevel from the config for its
            // current gid and star.
            if (curSelectHero.level == curHeroConf.hero.maxLevel)
            {
                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("hero_inherit_maxlevel"));
                return;
            }

            // The target id must be set before activation, because HeroInheritFrame.Active passes
            // curHeroId to its InitHero call.
            HeroInheritFrame.curHeroId = curSelectHero.id;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroInherit);
        }//end handler heroinheritmsg


        void HandleTabAttrMsg(GUIMsg msg)
        {
            curSelectTab = 0;
            CallWapperFunction("SetHeroAttr", curSelectHero);
        }

        void HandleTabGroupMsg(GUIMsg msg)
        {
            curSelectTab = 2;
            CallWapperFunction("SetHeroGroup", curSelectHero);
        }

        /// <summary>
        /// Opening the skill tab always resets the selected slot to 1 and redraws it, whatever slot
        /// was chosen before.
        /// </summary>
        void HandleTabSkillMsg(GUIMsg msg)
        {
            curSelectTab = 1;
            CallWapperFunction("SetHeroSkill", curSelectHero);

            curSelectSkillIndex = 1;
            CallWapperFunction("UpdateSkill", 1);
        }
        void HandleChangeHeroMsg(GUIMsg msg)
        {
            DataSysWarrior dataWarrior = (DataSysWarrior)App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior);
            // Swapping needs at least one hero at home; with none, only a message is shown.
            int[] heroes = dataWarrior.GetAllOnHomeHeroGid();
            if (heroes.Length == 0)
            {
                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_423"));
                return;
            }

            // The choose frame receives the selected hero's position so the pick replaces that
            // slot.
            HeroChooseFrame.location = curSelectHero.pos;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroChoose);
        }

        #endregion

        public override void Active()
        {
            base.Active();

            // Each activation starts on the attributes tab and skill slot 1, overwriting any tab
            // stored earlier, and then redraws through Refresh.
            curSelectTab = 0;
            CallWapperFunction("SetActiveTab", curSelectTab);
            curSelectSkillIndex = 1;
            
            Refresh();
        }

        public override void DeActive()
        {
            // OnClose is called before base.DeActive, while the frame is still active.
            CallWapperFunction("OnClose");
            base.DeActive();
        }

        /// <summary>
        /// Called on activation and available to callers after hero data changes; it redraws
        /// everything from the static selection.
        /// </summary>
        public void Refresh()
        {
            DataSysWarrior dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            if (curSelectHero != null)
            {
                // The stored hero is swapped for the current copy in the warrior data when that id
                // still exists; otherwise the old object stays and is drawn as-is.
                if (dataSys.GetHero(curSelectHero.id) != null)
                    curSelectHero = dataSys.GetHero(curSelectHero.id);
            }

            CallWapperFunction("SetHeroModel", curSelectHero);
            CallWapperFunction("ShowChooseHero", chooseHeroType);

            if (curSelectTab == 0)
            {
                
                CallWapperFunction("SetHeroAttr", curSelectHero);
            }
            else if (curSelectTab == 1)
            {
                CallWapperFunction("SetHeroSkill", curSelectHero);
            }
            else if (curSelectTab == 2)
            {
                CallWapperFunction("SetHeroGroup", curSelectHero);
            }

            // The skill panel is redrawn for the stored slot whatever tab is open.
            CallWapperFunction("UpdateSkill", curSelectSkillIndex);
        }

        /// <summary>
        /// Closing goes through the frame manager, which leads to DeActive and its OnClose call.
        /// </summary>
        void HandleCloseHeroInformation(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroInformation);
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }
    }
}
