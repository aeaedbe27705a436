/*
 * Static handlers for the server's hero responses, such as army layout view, recruiting,
 * promotion, reset, sacrifice, evolution, fight status, soul conversion, equipping and skill
 * enhancement. Each handler reads its own sub-message from the PBBaseMessage and branches on
 * commonResponse.success. On success it first passes commonResponse to
 * CommonResponseHandle.Handle, then writes into static fields of UI frames or into the warrior and
 * user data systems, and refreshes or opens frames. Several handlers also move the newbie guide
 * forward. On failure, the reset handler only logs a fixed message; every other handler logs the
 * error code and shows it through UICommon.ShowNetErrorCode.
 */
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    /// <summary>
    /// Every handler is static, so callers reach them through the type and do not need an instance.
    /// </summary>
    internal class Http_HeroManagemnet_Handle
    {
        public Http_HeroManagemnet_Handle() { }

        /// <summary>
        /// Fills HeroToBattleFrame's static state from another user's army layout and then opens
        /// that frame. All fields are set before Active is called, so the frame already holds this
        /// data when it opens. If response is null, only the common response is applied and no
        /// frame opens.
        /// </summary>
        public static void HandleVisitArmyLayeroutResponse(PBBaseMessage msg)
        {
            PBVisitArmyLayoutMessage ArmyLayeroutMessage = msg.visitArmyLayout;
            if (ArmyLayeroutMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(ArmyLayeroutMessage.commonResponse);
                if (ArmyLayeroutMessage.response != null)
                {
                    // Each list is cleared before AddRange, so it holds only this response's items
                    // and nothing left over from a layout viewed earlier.
                    HeroToBattleFrame.strThis.allHeros.Clear();
                    HeroToBattleFrame.strThis.allHeros.AddRange(ArmyLayeroutMessage.response.heros);
                    HeroToBattleFrame.strThis.allEquips.Clear();
                    HeroToBattleFrame.strThis.allEquips.AddRange(ArmyLayeroutMessage.response.equips);
                    HeroToBattleFrame.strThis.allArtifacts.Clear();
                    HeroToBattleFrame.strThis.allArtifacts.AddRange(ArmyLayeroutMessage.response.artifacts);
                    // maxHero is copied from the user's level as it stands; for example,
                    // user.level 7 gives maxHero 7.
                    HeroToBattleFrame.strThis.maxHero = ArmyLayeroutMessage.response.user.level;
                    HeroToBattleFrame.strThis.isTrial = true;
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroToBattle);
                }
            }
            else
            {
                Logger.Log("error code:" + ArmyLayeroutMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(ArmyLayeroutMessage.commonResponse.error);
            }
        }

        public static void HandleHeroRecuritResponse(PBBaseMessage msg)
        {
            // The sender's flag is cleared before success is checked, so it is reset on both the
            // success and the failure path.
            HttpMsgSender.Http_HeroManagemnet_Sender.RecruitReqeustFlag = false;

            PBRecruitHeroMessage recruitMessage = msg.recruitHero;
            if (recruitMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(recruitMessage.commonResponse);
                DataSysWarrior dataSysWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                // A city block is applied only when present. Within it, heroes and soul fragments
                // are replaced only when their has-flags are set, so missing lists leave the
                // warrior data as it was.
                if (recruitMessage.commonResponse.city != null)
                {
                    if (recruitMessage.commonResponse.city.hasHeroes)
                        dataSysWarrior.UpdateHeros(recruitMessage.commonResponse.city.heroes);
                    if (recruitMessage.commonResponse.city.hasSoulFragments)
                        dataSysWarrior.UpdateSouls(recruitMessage.commonResponse.city.soulFragments);
                }
                // needContinue is set to true here, while the soul conversion handler sets it to
                // false. This lets the lottery frame tell a recruit result apart from a single
                // converted hero.
                BistroLotteryFrame.needContinue = true;
                BistroLotteryFrame.rewardItems.Clear();
                // rewardItems is replaced with this recruit's rewards before the lottery frame is
                // initialised or opened.
                BistroLotteryFrame.rewardItems.AddRange(recruitMessage.response.rewards);
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Bistro))
                    App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Bistro, false);//关闭酒馆铰链页面
                // If the lottery frame is already open, InitUI is run again through the wrapper
                // instead of activating the frame a second time; otherwise the frame is activated.
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.BistroLottery))
                    BistroLotteryFrame.frame.CallWapperFunction("InitUI", null);
                else
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.BistroLottery);
                // RecruitNetMessageBack runs on both branches above, so it needs the frame's root
                // object and wrapper component to exist once the frame is active.
                BistroLotteryFrame.frame.RootObject.GetComponent<BistroLotteryFrameWrapper>().RecruitNetMessageBack();
            }
            else
            {
                Logger.Log("error code:" + recruitMessage.commonResponse.error);
               UICommon.ShowNetErrorCode(recruitMessage.commonResponse.error);
            }
        }

        public static void HandleHeroPromoteResponse(PBBaseMessage msg)
        {
            PBPromoteHeroMessage promoteMessage = msg.promoteHero;
            if (promoteMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(promoteMessage.commonResponse);

                //更新英雄奖励信息
                HeroInheritFrame item = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.HeroInherit)as HeroInheritFrame;
                // The HeroInherit rewards are refreshed with no IsActive check, unlike the hero
                // list and hero information frames below, which are refreshed only while active.
                item.CallWapperFunction("RefreshRewards", null);

                //刷新英雄列表
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.HeroList))
                {
                    HeroListFrame heroListFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.HeroList)as HeroListFrame;
                    heroListFrame.CallWapperFunction("RefreshCurrentList", null);
                }

                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.HeroInformation))
                    HeroInformationFrame.instance.Refresh();

            }
            else
            {
                Logger.Log("error code:" + promoteMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(promoteMessage.commonResponse.error);
            }
        }

        /// <summary>
        /// 英雄转生
        /// </summary>
        /// <param name="msg"></param>
        public static void HandleHeroResetResponse(PBBaseMessage msg)
        {
            PBHeroResetMessage heroResetMessage = msg.heroReset;
            if (heroResetMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(heroResetMessage.commonResponse);

                // The reset rewards go straight to the altar frame. On failure this handler only
                // logs a fixed text and shows no error code.
                HeroAltarFrame.Instance.HeroResetSuccess(heroResetMessage.response.rewards);
            }
            else
            {
                Logger.Log("HeroResetResonseMessage Error");
            }
        }

        /// <summary>
        /// 英雄祭祀
        /// </summary>
        /// <param name="msg"></param>
        public static void HandleHeroSacrificeResponse(PBBaseMessage msg)
        {
            PBSacrificeHeroMessage sacrificeHeroMessage = msg.sacrificeHero;
            if (sacrificeHeroMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(sacrificeHeroMessage.commonResponse);

                // The warrior data and the altar's sacrifice points are updated before
                // HeroSacrificeSuccess runs, so the altar frame sees the new values.
                DataSysWarrior dataSysWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                if (sacrificeHeroMessage.commonResponse.city != null)
                {
                    if (sacrificeHeroMessage.commonResponse.city.hasHeroes)
                        dataSysWarrior.UpdateHeros(sacrificeHeroMessage.commonResponse.city.heroes);
                    if (sacrificeHeroMessage.commonResponse.city.hasSoulFragments)
                        dataSysWarrior.UpdateSouls(sacrificeHeroMessage.commonResponse.city.soulFragments);

                    DataSysUser userDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                    // sacrificePoint is copied only inside the city null check; without a city
                    // block, the user's stored points stay unchanged.
                    userDataSys.user.altar.sacrificePoint = sacrificeHeroMessage.commonResponse.city.altar.sacrificePoint;
                }
                HeroAltarFrame.Instance.HeroSacrificeSuccess();
            }
            else
            {
                Logger.Log("error code:" + sacrificeHeroMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(sacrificeHeroMessage.commonResponse.error);
            }
        }

        /// <summary>
        /// 英雄进阶
        /// </summary>
        /// <param name="msg"></param>
        public static void HandleHeroEvolveResponse(PBBaseMessage msg)
        {
            PBEvolveHeroMessage evolveHeroMessage = msg.evolveHero;
            if (evolveHeroMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(evolveHeroMessage.commonResponse);

                // The evolve confirmation frame is opened first, and only then does the code read
                // HeroEvolveConformFrame.heroId for the information panel.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroEvolveConform);

                DataSysWarrior dataSysWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;

                //刷新英雄信息面板
                HeroInformationFrame.curSelectHeroId = HeroEvolveConformFrame.heroId;
                // The hero object is looked up again from the warrior data by id, so the
                // information panel refreshes with the entry currently held in the data system.
                HeroInformationFrame.curSelectHero = dataSysWarrior.GetHero(HeroInformationFrame.curSelectHeroId);
                HeroInformationFrame.instance.Refresh();

                //刷新英雄列表
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.HeroList))
                    HeroListFrame.instance.CallWapperFunction("RefreshCurrentList", null);

                //刷新英雄上阵信息
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.HeroToBattle))
                    HeroToBattleFrame.strThis.Refresh();

                // 新手引导
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "Panel/bg/shuxing/Data/AdvButton")
                    App.Instance.NewbieGuideMgr.NextStep();
            }
            else
            {
                Logger.Log("error code:" + evolveHeroMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(evolveHeroMessage.commonResponse.error);
            }
        }

        /// <summary>
        /// 可上阵/下阵
        /// </summary>
        /// <param name="msg"></param>
        public static void HandlePBHeroCanFightMessage(PBBaseMessage msg)
        {
            PBHeroCanFightMessage canFightMessage = msg.heroCanFight;
            if (canFightMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(canFightMessage.commonResponse);

                //刷新英雄上阵信息
                HeroToBattleFrame.strThis.Refresh();

                // GUIDE {
                // - 指引(序号-3) - 玩家点击"更换"弹出请选择英雄武将
                // - 选中武将"铁牛"
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "Panel/Grid/ChooseHeroItem(Clone)")
                    App.Instance.NewbieGuideMgr.NextStep();
                // } GUIDE
            }
            else
            {
                Logger.Log("error code:" + canFightMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(canFightMessage.commonResponse.error);
            }
        }

        /// <summary>
        /// 转换英雄
        /// </summary>
        /// <param name="msg"></param>
        public static void HandlePBConvertSoulToHeroMessage(PBBaseMessage msg)
        {
            PBConvertSoulToHeroMessage convertSoulToHeroMessage = msg.convertSoulToHero;
            if (convertSoulToHeroMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(convertSoulToHeroMessage.commonResponse);
                // needContinue is set to false, and rewardItems becomes one entry built here
                // instead of coming from the response.
                BistroLotteryFrame.needContinue = false;
                PBViewUserReward item = new PBViewUserReward();
                DataSysWarrior dataSysWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                // The entry's id comes from the warrior data's hero that shares a gid with
                // curGetHeroId. Its type is curGetHeroId itself.
                item.id = dataSysWarrior.GetHeroWithSameGid(BistroLotteryFrame.curGetHeroId).id;
                item.type = BistroLotteryFrame.curGetHeroId;//英雄类型
                BistroLotteryFrame.rewardItems.Clear();
                BistroLotteryFrame.rewardItems.Add(item);
                // The lottery frame is activated to show the single entry, and the soul list is
                // then refreshed in place.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.BistroLottery);
                HeroSoulListFrame.instance.CallWapperFunction("RefreshCurrentList", null);

                // 新手引导
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "Panel/GridImprint/SoulItem(Clone)")
                    App.Instance.NewbieGuideMgr.NextStep();
            }
            else
            {
                Logger.Log("error code:" + convertSoulToHeroMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(convertSoulToHeroMessage.commonResponse.error);
            }

        }

        /// <summary>
        /// 装备英雄物品
        /// </summary>
        /// <param name="msg"></param>
        public static void HandlePBEquipHeroMessage(PBBaseMessage msg)
        {
            PBEquipHeroMessage equipHeroMessage = msg.equipHero;
            if (equipHeroMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(equipHeroMessage.commonResponse);

                //刷新英雄上阵信息
                HeroToBattleFrame.strThis.Refresh();

                // GUIDE END
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "Panel/Grid/EquipChooseItem(Clone)")
                    App.Instance.NewbieGuideMgr.NextStep();

                // An open ArtifactInfo frame is closed after equipping succeeds.
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.ArtifactInfo))
                    App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ArtifactInfo, false);
            }
            else
            {
                Logger.Log("error code:" + equipHeroMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(equipHeroMessage.commonResponse.error);
            }
        }

        /// <summary>
        /// 取消装备物品
        /// </summary>
        /// <param name="msg"></param>
        public static void HandlePBUnEquipHeroMessage(PBBaseMessage msg)
        {
            PBUnEquipHeroMessage unEquipHeroMessage = msg.unEquipHero;
            if (unEquipHeroMessage.commonResponse.success)
            {
                // Unequipping only applies the common response and refreshes the battle frame; it
                // touches no guide step or other frame.
                CommonResponseHandle.Handle(unEquipHeroMessage.commonResponse);

                //刷新英雄上阵信息
                HeroToBattleFrame.strThis.Refresh();
            }
            else
            {
                Logger.Log("error code:" + unEquipHeroMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(unEquipHeroMessage.commonResponse.error);
            }
        }

        /// <summary>
        /// 增强英雄技能，处理网络返回
        /// </summary>
        /// <param name="msg"></param>
        public static void HandlePBEnhanceHeroSkillMessage(PBBaseMessage msg)
        {
            PBEnhanceHeroSkillMessage enhanceHeroSkillMessage = msg.enhanceHeroSkill;
            if (enhanceHeroSkillMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(enhanceHeroSkillMessage.commonResponse);
                // The hero information frame is refreshed without an IsActive check.
                HeroInformationFrame.instance.Refresh();

                // GUIDE {
                // - 指引 中序5	-	提升技能
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "Panel/bg/jineng/cost/Add")
                    App.Instance.NewbieGuideMgr.NextStep();
                // } GUIDE
            }
            else
            {
                Logger.Log("error code:" + enhanceHeroSkillMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(enhanceHeroSkillMessage.commonResponse.error);
            }
        }
    }
}
