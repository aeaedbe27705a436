/*
 * Turns a server mail transfer message into either a MailItem or a ReportItem. transferType packs
 * two values: its low four bits plus one give the category, and the remaining high bits give the
 * mail type. Regular mail copies its optional fields with defaults and, for arena rank rewards,
 * collects text parameters. Reports decide which side is the attacker from the category, then read
 * keyed data entries for playback, rewards, ship and energy values. An unrecognised category
 * produces null.
 */
using System;
using System.Linq;

using LittleEmpire2.Base.Util;

using com.zenmera.highlordserver.proto.view;
namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    public static class MailFactory
    {
        /// <summary>
        /// Create specific type of mail from view.
        /// </summary>
        /// <param name="viewMail"></param>
        /// <returns></returns>
        public static BaseItem CreateMail(PBViewMailTransferContent viewMail)
        {
            int viewType = viewMail.transferType;
            // Example: transferType 0x23 has a low nibble of 3, giving category value 4.
            // InitBaseItemSection derives the same value again and takes type 2 from the high
            // bits.
            MailCategory category = (MailCategory)((viewType & 0xF) + 1);
            BaseItem baseItem = null;
            if (category.IsMail())
            {
                baseItem = CreateNormalMail(viewMail);
            }
            else if (category.IsReport())
            {
                baseItem = CreateReport(category, viewMail);
            }
            else
            {
                // The caller receives null in this case.
                Logger.Log("Error: unknown mail category: " + ((viewType & 0xF) + 1));
            }
            return baseItem;
        }

        /// <summary>
        /// Initialize fields for base item.
        /// </summary>
        /// <param name="baseItem"></param>
        /// <param name="viewMail"></param>
        private static void InitBaseItemSection(BaseItem baseItem, PBViewMailTransferContent viewMail)
        {
            baseItem.Category = (MailCategory)((viewMail.transferType & 0xF) + 1);
            // The type is read from bits 4 and up, so it is independent of the category nibble.
            baseItem.Type = (MailType)(viewMail.transferType >> 4);
        }

        /// <summary>
        /// Create normal mail, which can be sent by user or system.
        /// </summary>
        /// <returns></returns>
        private static BaseItem CreateNormalMail(PBViewMailTransferContent viewMail)
        {
            // The message status becomes the item's Flags, which IsRead and the collection
            // checksum read.
            MailItem mailItem = new MailItem(viewMail.id, viewMail.status);
            InitBaseItemSection(mailItem, viewMail);

            mailItem.Title = viewMail.titleSpecified ? viewMail.title : string.Empty; 
            mailItem.TitleMultiTextId = viewMail.titleIdSpecified ? viewMail.titleId : string.Empty;
            if(viewMail.sender != null)
            {
                mailItem.SenderName = viewMail.sender.nameSpecified ? viewMail.sender.name : string.Empty;
                // -1 marks an absent sender id or icon. When there is no sender object at all, the
                // constructor defaults apply.
                mailItem.SenderId = viewMail.sender.idSpecified ? viewMail.sender.id : -1;
                mailItem.SenderIcon = viewMail.sender.iconSpecified ? viewMail.sender.icon : -1;
            }
            mailItem.Content = viewMail.contentSpecified ? viewMail.content : string.Empty;
            mailItem.ContentMultiTextId = viewMail.contentIdSpecified ? viewMail.contentId : string.Empty;
            // The server time is integer-divided by 1000 before conversion, so any remainder is
            // dropped.
            mailItem.SendTime = SysUtil.ServerLongToDateTime(viewMail.sendtime / 1000);

            foreach (var reward in viewMail.property)
            {
                MailItem.AttachmentItem attachment = new MailItem.AttachmentItem();
                attachment.Type = reward.type;
                // A reward without a count counts as one, and one without a level counts as level
                // 0.
                attachment.Count = reward.countSpecified ? reward.count : 1;
                attachment.Level = reward.levelSpecified ? reward.level : 0;
                mailItem.Attachments.Add(attachment);
            }

            switch (mailItem.Type)
            {
                case MailType.ArenaRankReward:
                    // Expects a data entry with key 21 and another with key 15 whose reward list
                    // contains the given type. The two parameters are added in this order because
                    // ContentReadOnly formats them as {0} and {1}.
                    mailItem.ContentMultiTextParams.Add(viewMail.data.Find(_ => { return _.key == 21; }).valueInt.ToString());
                    var rewardList = viewMail.data.Find(_ => { return _.key == 15; }).reward;
                    mailItem.ContentMultiTextParams.Add(rewardList.Find(a => { return a.type == 98000009; }).count.ToString());
                    break;
            }
            
            return mailItem;
        }

        private static BaseItem CreateReport(MailCategory category, PBViewMailTransferContent viewMail)
        {
            Logger.Log("Creating battle report.");
            ReportItem reportItem = new ReportItem(viewMail.id, viewMail.status);
            InitBaseItemSection(reportItem, viewMail);

            // For an attack report the message's attack user fills the attacked* fields; for other
            // report categories the two users are swapped. The mail owner's report therefore lines
            // the sides up by category.
            PBViewUserSimple attackUser = category == MailCategory.AttackReport ? viewMail.attackUser : viewMail.defenceUser;
            PBViewUserSimple defenseUser = category == MailCategory.AttackReport ? viewMail.defenceUser : viewMail.attackUser;
            if (attackUser != null)
            {
                reportItem.attackedUserName = attackUser.nameSpecified ? attackUser.name : string.Empty;
                reportItem.attackedUserLevel = attackUser.levelSpecified ? attackUser.level : 0;
                reportItem.attackedUserIcon = attackUser.iconSpecified ? attackUser.icon : 0;
                reportItem.attackedAllianceNick = attackUser.allianceNickSpecified ? attackUser.allianceNick : "<Individual>";
            }
            if (defenseUser != null)
            {
                reportItem.defenseUserName = defenseUser.nameSpecified ? defenseUser.name : string.Empty;
                reportItem.defenseUserLevel = defenseUser.levelSpecified ? defenseUser.level : 0;
                reportItem.defenseUserIcon = defenseUser.iconSpecified ? defenseUser.icon : 0;
                reportItem.defenseAllianceNick = defenseUser.allianceNickSpecified ? defenseUser.allianceNick : "<Individual>";

                // Data entries are only read here when a defense-side user exists. Without one,
                // the defender is named as a placeholder and this battle data is left unset.
                foreach (var pair in viewMail.data)
                {
                    if (pair.key == 11)//Playback
                    {
                        // Left and right in the playback map to the attack and defense fields,
                        // regardless of the swap applied to the users above.
                        reportItem.attackWarriorDead = SysUtil.IntListToString(pair.summary.leftWarriorDead);
                        reportItem.leftWin = pair.summary.leftWin;                        
                        reportItem.defenseWarriorDead = SysUtil.IntListToString(pair.summary.rightWarriorDead);

                        reportItem.powerRankAttack = pair.playback.leftPowerRankSpecified ? pair.playback.leftPowerRank : 0.0f;
                        reportItem.powerRankDefense = pair.playback.rightPowerRankSpecified ? pair.playback.rightPowerRank : 0.0f;

                        reportItem.configVersionId = pair.playback.configVersionId;
                        reportItem.leftArmyData = SysUtil.IntListToString(pair.playback.leftArmyData);
                        reportItem.manipulations = SysUtil.IntListToString(pair.playback.manipulationsData);
                        reportItem.mode = pair.playback.mode;
                        reportItem.randomSeed = pair.playback.randomSeed;
                        reportItem.rightArmyData = SysUtil.IntListToString(pair.playback.rightArmyData);
                        reportItem.versionId = pair.playback.versionId;
                    }
                    else if (pair.key == 12)//Attack reward
                    {
                        foreach (var reward in pair.reward)
                        {
                            var tmpRewardInfo = new ReportItem.ReportReward();
                            tmpRewardInfo.count = reward.count;
                            tmpRewardInfo.level = reward.level;
                            tmpRewardInfo.itemId = reward.type;
                            reportItem.attackReports.Add(tmpRewardInfo);
                        }
                    }
                    else if (pair.key == 13)
                    {
                        foreach (var reward in pair.reward)
                        {
                            var tmpRewardInfo = new ReportItem.ReportReward();
                            tmpRewardInfo.count = reward.count;
                            tmpRewardInfo.level = reward.level;
                            tmpRewardInfo.itemId = reward.type;
                            reportItem.defenseReports.Add(tmpRewardInfo);
                        }
                    }
                    else if (pair.key == 20)//Selected ship ids.
                    {
                        reportItem.shipIds = SysUtil.IntListToString(pair.valueIntArray);
                    }
                    else if (pair.key == 16)//Key 16 - level
                    {
                        reportItem.shipmentLevel = pair.valueInt;
                    }
                }
            }
            else
            {
                reportItem.defenseUserName = "<Adventure Enemy>";
            }

            // titleId is copied without checking its Specified flag, unlike the regular mail path.
            reportItem.TitleMultiTextId = viewMail.titleId;
            reportItem.sendTime = SysUtil.ServerLongToDateTime(viewMail.sendtime / 1000);

            // This second pass runs whether or not a defense user exists.
            foreach (var pair in viewMail.data)
            {
                if (pair.key == 11)
                {
                    // XOR flips the playback result for defence reports. For example, leftWin true
                    // in a defence report gives false, and leftWin true in an attack report gives
                    // true.
                    reportItem.isAttackingWin = pair.summary.leftWin ^ (category == MailCategory.DefenceReport);
                }
                else if (pair.key == 19)
                {
                    // A missing value counts as 0 lost energy.
                    reportItem.loseEnergyValue = pair.valueIntSpecified ? pair.valueInt : 0;
                }
                else if (pair.key == 17)//Selected ship id from client
                {
                    reportItem.shipIdFromClient = pair.valueInt;
                }
                else if(pair.key == 15)//Attack failure reward
                {
                    // Clearing first means that if key 15 appears more than once, only the last
                    // entry's rewards are kept.
                    reportItem.failureRewardList.Clear();
                    foreach (var reward in pair.reward)
                    {
                        var tmpRewardInfo = new ReportItem.ReportReward();
                        tmpRewardInfo.count = reward.count;
                        tmpRewardInfo.level = reward.level;
                        tmpRewardInfo.itemId = reward.type;
                        reportItem.failureRewardList.Add(tmpRewardInfo);
                    }
                }
            }
            return reportItem;
        }
    }
}
