using System.Collections.Generic;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Requests on heroes: tavern recruiting, equipping, promotion, evolution, skills, soul
    /// conversion, and looking at another player's lineup. The replies are handled by
    /// Http_HeroManagemnet_Handle.
    /// </summary>
    public static class Http_HeroManagemnet_Sender
    {
        /// <summary>
        /// True while a recruit request waits for its reply; the reply handler clears it, success
        /// or not, so only one recruit is in flight at a time.
        /// </summary>
        public static bool RecruitReqeustFlag;

        /// <summary>
        /// Recruits with the choice the tavern screen stored in BistroFrame: the tier, and whether
        /// hero points or crystals pay for it.
        /// </summary>
        public static void SendHeroRecruitRequest()
        {
            if (RecruitReqeustFlag)
            {
                Logger.Log("SendHeroRecruitRequest: a recruit is already waiting for its reply");
                return;
            }
            RecruitReqeustFlag = true;

            PBRecruitHeroMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBRecruitHeroMessage>();
            msg.request.type = BistroFrame.recruitType;
            msg.request.useHeroPoint = BistroFrame.useHeroPointOrCrystal;
            msg.request.useCrystal = BistroFrame.useCrystall;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.RECRUIT_HERO;
            baseMessage.recruitHero = msg;
            // A request lost on the way gets no reply to clear the flag, so its error callback
            // (called with null) does it.
            HttpMgr.Instance.Request(new HttpMsg(baseMessage, reply =>
            {
                if (reply == null)
                {
                    RecruitReqeustFlag = false;
                }
            }));
            Logger.Log("SendHeroRecruitRequest type: " + msg.request.type + ", heroPoint: " + msg.request.useHeroPoint + ", crystal: " + msg.request.useCrystal);
        }

        /// <summary>
        /// Puts the item with this id on the hero, in the given equip slot.
        /// </summary>
        public static void SendPBEquipHeroMessage(long itemId, int position, long heroId)
        {
            PBEquipHeroMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBEquipHeroMessage>();
            msg.request.itemId = itemId;
            msg.request.position = position;
            msg.request.heroId = heroId;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EQUIP_HERO;
            baseMessage.equipHero = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBEquipHeroMessage item: " + itemId + ", position: " + position + ", hero: " + heroId);
        }

        /// <summary>
        /// Takes off whatever the hero wears in the given equip slot.
        /// </summary>
        public static void SendPBUnEquipHeroMessage(int position, long heroId)
        {
            PBUnEquipHeroMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBUnEquipHeroMessage>();
            msg.request.position = position;
            msg.request.heroId = heroId;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.UNEQUIP_HERO;
            baseMessage.unEquipHero = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBUnEquipHeroMessage position: " + position + ", hero: " + heroId);
        }

        /// <summary>
        /// Promotes the hero by sacrificing another one, which passes its exp on.
        /// </summary>
        public static void SendHeroPromoteRequest(long heroId, long sacrificeHeroId)
        {
            PBPromoteHeroMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBPromoteHeroMessage>();
            msg.request.heroId = heroId;
            msg.request.sacrificeHeroId = sacrificeHeroId;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.PROMOTE_HERO;
            baseMessage.promoteHero = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendHeroPromoteRequest hero: " + heroId + ", sacrifice: " + sacrificeHeroId);
        }

        /// <summary>
        /// Evolves the hero whose soul fragment gid is soulGid to the given star count, paid with
        /// its soul fragments.
        /// </summary>
        public static void SendHeroEvolveRequest(int soulGid, int star)
        {
            PBEvolveHeroMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBEvolveHeroMessage>();
            msg.request.soulGid = soulGid;
            msg.request.star = star;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EVOLVE_HERO;
            baseMessage.evolveHero = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendHeroEvolveRequest soul: " + soulGid + ", star: " + star);
        }

        /// <summary>
        /// Asks for another player's hero lineup.
        /// </summary>
        public static void VisitArmyLayout(long userId)
        {
            PBVisitArmyLayoutMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBVisitArmyLayoutMessage>();
            msg.request.userId = userId;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.VISIT_ARMY_LAYOUT;
            baseMessage.visitArmyLayout = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("VisitArmyLayout user: " + userId);
        }

        /// <summary>
        /// Raises one skill of the hero by a level; skillIndex counts the hero's skills from 1.
        /// </summary>
        public static void SendPBEnhanceHeroSkillMessage(long heroId, int skillIndex)
        {
            PBEnhanceHeroSkillMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBEnhanceHeroSkillMessage>();
            msg.request.heroId = heroId;
            msg.request.skillIndex = skillIndex;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ENHANCE_HERO_SKILL;
            baseMessage.enhanceHeroSkill = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBEnhanceHeroSkillMessage hero: " + heroId + ", skill: " + skillIndex);
        }

        /// <summary>
        /// Recruits the hero of a soul with the soul fragments the player holds.
        /// </summary>
        public static void SendPBConvertSoulToHeroMessage(int soulGid)
        {
            PBConvertSoulToHeroMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBConvertSoulToHeroMessage>();
            msg.request.soulGid = soulGid;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CONVERT_SOUL_TO_HERO;
            baseMessage.convertSoulToHero = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBConvertSoulToHeroMessage soul: " + soulGid);
        }

        /// <summary>
        /// Puts the hero into the battle line at the given position.
        /// </summary>
        public static void SendHeroCanFightRequest(long heroId, int position)
        {
            PBHeroCanFightMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBHeroCanFightMessage>();
            msg.request.heroId = heroId;
            msg.request.position = position;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.HERO_CAN_FIGHT;
            baseMessage.heroCanFight = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendHeroCanFightRequest hero: " + heroId + ", position: " + position);
        }

        /// <summary>
        /// Sacrifices heroes and soul fragments at the altar; souls maps a soul gid to the count
        /// given.
        /// </summary>
        public static void SendHeroSacrificeRequest(List<long> heroIds, Dictionary<int, int> souls)
        {
            PBSacrificeHeroMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBSacrificeHeroMessage>();
            msg.request.heroIds.AddRange(heroIds);
            foreach (KeyValuePair<int, int> soul in souls)
            {
                PBViewSoulFragment fragment = new PBViewSoulFragment();
                fragment.gid = soul.Key;
                fragment.count = soul.Value;
                msg.request.souls.Add(fragment);
            }

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.SACRIFICE_HERO;
            baseMessage.sacrificeHero = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendHeroSacrificeRequest heroes: " + heroIds.Count + ", souls: " + souls.Count);
        }

        /// <summary>
        /// Resets the hero at the altar; the reply carries what it gives back.
        /// </summary>
        public static void SendHeroResetRequest(long heroId)
        {
            PBHeroResetMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBHeroResetMessage>();
            msg.request.heroId = heroId;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.HERO_RESET;
            baseMessage.heroReset = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendHeroResetRequest hero: " + heroId);
        }
    }
}
