// Stand-in for the game server (not the real one): each account's mail box: the welcome mail of
// data/welcome.json, letters of other players, arena battle reports and rank rewards. The box's
// (id, flags) list the client syncs by (MailController.ProcessMailIDData) goes with the login, the
// sync and the mail actions; the mails are downloaded, marked read, kept as favourites, removed,
// and a mail's attachments are taken into the account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using Newtonsoft.Json;
using VALRORIO.Data;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorNoSuchMail = 170;
        public const int ErrorNoReceiver = 171;
        public const int ErrorMailEmpty = 172;
        public const int ErrorMailBlocked = 173;
        public const int ErrorNoAttachment = 174;

        // A mail's flags (BaseItem): read, favourite.
        private const int MailRead = 0x01, MailFavorite = 0x02;

        // transferType: the mail type (MailType) above the low four bits, the category less one
        // (MailCategory: system 1, player 2, defence report 3, attack report 4) in them.
        private const int LetterType = (100 << 4) | 1, AttackReportType = (1 << 4) | 3, DefenceReportType = (2 << 4) | 2, RankRewardType = 103 << 4;
        private const int ArenaScoreType = 98000011, ContributionType = 98000009;

        partial class Account
        {
            public List<PBViewMailTransferContent> mails;
        }

        private long nextMailId = 1;

        partial void AddMailHandlers()
        {
            Func<object, object, PBCommonResponse, bool> login = handlers["login"];
            handlers["login"] = (req, resp, common) => login(req, resp, common) && MailIds(accountsById[((PBLoginMessage.PBRequest)req).id], common);
            Func<Account, object, object, PBCommonResponse, bool> sync = accountHandlers["sync"];
            accountHandlers["sync"] = (account, req, resp, common) => sync(account, req, resp, common) && MailIds(account, common);
            accountHandlers["mailOperation"] = (account, req, resp, common) => MailOperation(account, (PBMailOperationMessage.PBRequest)req, (PBMailOperationMessage.PBResponse)resp, common) && MailIds(account, common);
            accountHandlers["sendMail"] = (account, req, resp, common) => SendMail(account, (PBSendMailMessage.PBRequest)req, common) && MailIds(account, common);
        }

        // The account's mails, the welcome mail first.
        private List<PBViewMailTransferContent> Mailbox(Account account)
        {
            if (account.mails == null)
            {
                account.mails = new List<PBViewMailTransferContent>();
                PBViewMailTransferContent welcome = JsonConvert.DeserializeObject<PBViewMailTransferContent>(File.ReadAllText(Path.Combine(dataDir, "welcome.json")));
                Deliver(account, welcome);
            }
            return account.mails;
        }

        private void Deliver(Account account, PBViewMailTransferContent mail)
        {
            mail.id = nextMailId++;
            mail.sendtime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            Mailbox(account).Add(mail);
        }

        // The box as (id, flags) pairs.
        private bool MailIds(Account account, PBCommonResponse common)
        {
            common.hasMailId = true;
            foreach (PBViewMailTransferContent mail in Mailbox(account))
            {
                common.mailIds.Add(mail.id);
                common.mailIds.Add(mail.status);
            }
            return true;
        }

        private bool MailOperation(Account account, PBMailOperationMessage.PBRequest request, PBMailOperationMessage.PBResponse response, PBCommonResponse common)
        {
            List<PBViewMailTransferContent> mails = Mailbox(account).Where(m => request.ids.Contains(m.id)).ToList();
            if (mails.Count == 0 || mails.Count != request.ids.Distinct().Count()) return Fail(common, ErrorNoSuchMail);
            switch (request.type)
            {
                case PBMailOperationMessage.Operation._downloadMail:
                    response.mail.AddRange(mails);
                    break;
                case PBMailOperationMessage.Operation._markAsRead:
                    mails.ForEach(m => m.status |= MailRead);
                    break;
                case PBMailOperationMessage.Operation._addAttention:
                    mails.ForEach(m => m.status |= MailFavorite);
                    break;
                case PBMailOperationMessage.Operation._removeAttention:
                    mails.ForEach(m => m.status &= ~MailFavorite);
                    break;
                case PBMailOperationMessage.Operation._removeMail:
                    mails.ForEach(m => account.mails.Remove(m));
                    break;
                case PBMailOperationMessage.Operation._getProperty:
                    // The attachments go to the account once.
                    if (mails[0].property.Count == 0) return Fail(common, ErrorNoAttachment);
                    mails[0].property.ForEach(r => Grant(account, r));
                    mails[0].property.Clear();
                    common.city = new PBViewUser { gold = account.city.gold, mojo = account.city.mojo, xp = account.city.xp };
                    break;
            }
            return true;
        }

        // A letter with a text to another player who has not blocked the sender.
        private bool SendMail(Account account, PBSendMailMessage.PBRequest request, PBCommonResponse common)
        {
            Account receiver;
            if (!accountsById.TryGetValue(request.receiverId, out receiver) || receiver == account) return Fail(common, ErrorNoReceiver);
            if (string.IsNullOrWhiteSpace(request.content)) return Fail(common, ErrorMailEmpty);
            if (receiver.blockedIds.Contains(account.view.id)) return Fail(common, ErrorMailBlocked);
            Deliver(receiver, new PBViewMailTransferContent { transferType = LetterType, title = request.title ?? "", content = request.content, sender = Simple(account) });
            return true;
        }

        // The report of an arena fight: the attacker's and the defender's, each with the fight's
        // playback and summary, titled won or lost (text_647, text_648) and with its owner's gain
        // of arena score (the winner's ArenaWinScore, the loser's 0) as the report's reward.
        private void BattleReport(Account attacker, Account defender, PlaybackData playback, PBBattleSummaryMessage summary)
        {
            foreach (Account owner in new[] { attacker, defender })
            {
                bool won = (owner == attacker) == summary.leftWin;
                PBViewMailTransferContent report = new PBViewMailTransferContent { transferType = owner == attacker ? AttackReportType : DefenceReportType, titleId = won ? "text_647" : "text_648", attackUser = Simple(attacker), defenceUser = Simple(defender) };
                report.data.Add(new PBViewMailTransferContent.Pair { key = 11, playback = playback, summary = summary });
                report.data.Add(new PBViewMailTransferContent.Pair { key = 12, reward = { new PBViewReward { type = ArenaScoreType, count = won ? ArenaWinScore : 0 } } });
                Deliver(owner, report);
            }
        }

        // The arena's rank reward (MailFactory: the rank as the list shows it, data key 21, and the
        // rewards, key 15, whose alliance contribution text_691 names): the contribution is credited
        // now, the gold is the attachment; each is its ArenaReward amount times the place's height.
        private void ArenaRankReward(Account owner, int rank, int height)
        {
            PBViewReward gold = new PBViewReward { type = GoldType, count = height * ArenaRewardGold };
            PBViewMailTransferContent mail = new PBViewMailTransferContent { transferType = RankRewardType, titleId = "text_690", contentId = "text_691" };
            mail.data.Add(new PBViewMailTransferContent.Pair { key = 21, valueInt = rank + 1 });
            mail.data.Add(new PBViewMailTransferContent.Pair { key = 15, reward = { gold, new PBViewReward { type = ContributionType, count = height * ArenaRewardContribution } } });
            mail.property.Add(gold);
            owner.city.userInfo.allianceContribution = owner.contribution += height * ArenaRewardContribution;
            Deliver(owner, mail);
        }
    }
}
