// Stand-in for the game server (not the real one): friends (invites, the black list, nearby players,
// the search by name), visits to another player's city and help with its buildings, the profile's
// signature and portrait, and the alliance. The other players are the stand-in's other accounts.
using System;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorNoSuchUser = 120;
        public const int ErrorOwnself = 121;
        public const int ErrorAlreadyFriend = 122;
        public const int ErrorFriendListFull = 123;
        public const int ErrorNoSuchInvite = 124;
        public const int ErrorNotFriend = 125;
        public const int ErrorNotBlocked = 126;
        public const int ErrorNoSuchIcon = 127;
        public const int ErrorNothingToHelp = 128;
        public const int ErrorAlreadyHelped = 129;
        public const int ErrorNoHelpsLeft = 130;
        public const int ErrorAllianceNameEmpty = 131;
        public const int ErrorAllianceNameTaken = 132;
        public const int ErrorInAlliance = 133;
        public const int ErrorNoSuchAlliance = 134;
        public const int ErrorNotInAlliance = 135;
        public const int ErrorNoSuchApplicant = 136;
        public const int ErrorNotChief = 137;
        public const int ErrorNoSuchTechLevel = 138;
        public const int ErrorNotEnoughContribution = 139;
        public const int ErrorNotAMember = 180;
        public const int ErrorAlreadyPromoted = 181;
        public const int ErrorAllianceLevelChanged = 182;

        // The alliance events' mail types (AllianceMailType), kept in transferType's upper bits as
        // AllinceEventItem reads them.
        private const int MailJoin = 401, MailQuit = 402, MailKick = 403, MailPromotion = 404, MailChangeChief = 406, MailContribution = 407, MailTech = 408, MailDeny = 409;
        private const int GoldType = 98000001, MojoType = 98000002;
        // A member's title (allianceTitle): 0 as joined, 1 once the chief promoted it.
        private const int TitlePromoted = 1;

        // An alliance: its view, its gold, its members (the first is the chief) and applicants by
        // id, and its event mails.
        private class Alliance
        {
            public PBViewAllianceSimple simple;
            public int gold;
            public List<long> memberIds = new List<long>();
            public List<long> applicantIds = new List<long>();
            public List<PBViewMailTransferContent> mails = new List<PBViewMailTransferContent>();
            // The levels the alliance has researched, by tech.
            public Dictionary<int, int> techLevels = new Dictionary<int, int>();
        }

        private readonly List<Alliance> alliances = new List<Alliance>();
        private long nextAllianceKey = 1;
        private long nextAllianceMailId = 1;

        // The helps a player gives and gets, as the visit screen shows them (VisitUserMainFrameWrapper).
        private const int HelpsGiven = 10, HelpsTaken = 30;
        // What one help takes off a construction or upgrade (the stand-in's own amount).
        private const int HelpSeconds = 60;

        // The friend count the friends screen shows against (FriendsFrameWrapper.UpdateFriendNum).
        private const int FriendCapacity = 100;

        partial class Account
        {
            // The other accounts by id: friends, those whose invite waits, those blocked.
            public List<long> friendIds = new List<long>();
            public List<long> inviterIds = new List<long>();
            public List<long> blockedIds = new List<long>();
            public Alliance alliance;
            // Resources given to the alliance now and in all.
            public int contribution, totalContribution;
            // The alliance tech levels the player has learnt, by tech.
            public Dictionary<int, int> allianceTechLevels = new Dictionary<int, int>();
        }

        partial void AddSocialHandlers()
        {
            accountHandlers["getRandomUser"] = (account, req, resp, common) => GetRandomUsers(account, (PBGetRandomUserMessage.PBResponse)resp);
            accountHandlers["findUser"] = (account, req, resp, common) => FindUser(((PBFindUserMessage.PBRequest)req).name, (PBFindUserMessage.PBResponse)resp, common);
            accountHandlers["inviteFriend"] = (account, req, resp, common) => InviteFriend(account, ((PBInviteFriendMessage.PBRequest)req).friendId, common);
            accountHandlers["agreeInvite"] = (account, req, resp, common) => AnswerInvite(account, ((PBAgreeInviteMessage.PBRequest)req).inviter, true, common);
            accountHandlers["rejectInvite"] = (account, req, resp, common) => AnswerInvite(account, ((PBRejectInviteMessage.PBRequest)req).inviter, false, common);
            accountHandlers["deleteFriend"] = (account, req, resp, common) => DeleteFriend(account, ((PBDeleteFriendMessage.PBRequest)req).friendId, common);
            accountHandlers["friendAddBlack"] = (account, req, resp, common) => Block(account, ((PBFriendAddBlackMessage.PBRequest)req).friendId, common);
            accountHandlers["friendRemBlack"] = (account, req, resp, common) => Unblock(account, ((PBFriendRemBlackMessage.PBRequest)req).friendId, common);
            accountHandlers["visitUser"] = (account, req, resp, common) => VisitUser(((PBVisitUserMessage.PBRequest)req).userId, common);
            accountHandlers["helpBuildingSpeed"] = (account, req, resp, common) => HelpBuilding(account, (PBHelpBuildingSpeedMessage.PBRequest)req, common);
            accountHandlers["allianceCreate"] = (account, req, resp, common) => CreateAlliance(account, (PBAllianceCreateMessage.PBRequest)req, common);
            accountHandlers["allianceRefresh"] = (account, req, resp, common) => ListAlliances(account, ((PBAllianceRefreshMessage.PBResponse)resp).allianceData, common);
            accountHandlers["allianceGetRank"] = (account, req, resp, common) => ListAlliances(account, ((PBAllianceGetRankMessage.PBResponse)resp).allianceData, common);
            accountHandlers["allianceSearchName"] = (account, req, resp, common) => SearchAlliance(account, ((PBAllianceSearchNameMessage.PBRequest)req).name, (PBAllianceSearchNameMessage.PBResponse)resp, common);
            accountHandlers["allianceRequestJoin"] = (account, req, resp, common) => RequestJoin(account, ((PBAllianceRequestJoinMessage.PBRequest)req).allianceId, common);
            accountHandlers["allianceGetApplicants"] = (account, req, resp, common) => Applicants(account, (PBAllianceGetApplicantsMessage.PBResponse)resp, common);
            accountHandlers["allianceAllowRequest"] = (account, req, resp, common) => AnswerApplicant(account, ((PBAllianceAllowRequestMessage.PBRequest)req).targetId, true, common);
            accountHandlers["allianceDenyRequest"] = (account, req, resp, common) => AnswerApplicant(account, ((PBAllianceDenyRequestMessage.PBRequest)req).targetId, false, common);
            accountHandlers["allianceDismissMember"] = (account, req, resp, common) => DismissMember(account, ((PBAllianceDismissMemberMessage.PBRequest)req).targetKey, common);
            accountHandlers["alliancePromotion"] = (account, req, resp, common) => Promote(account, ((PBAlliancePromotionMessage.PBRequest)req).targetId, common);
            accountHandlers["allianceChangeAllianceChief"] = (account, req, resp, common) => ChangeChief(account, ((PBAllianceChangeAllianceChiefMessage.PBRequest)req).targetUserId, common);
            accountHandlers["allianceLevelUp"] = (account, req, resp, common) => LevelUpAlliance(account, ((PBAllianceLevelUpMessage.PBRequest)req).level, common);
            accountHandlers["allianceContributeResource"] = (account, req, resp, common) => Contribute(account, (PBAllianceContributeResourceMessage.PBRequest)req, common);
            accountHandlers["allianceUpgradeTech"] = (account, req, resp, common) => ResearchAllianceTech(account, ((PBAllianceUpgradeTechMessage.PBRequest)req).tech, ((PBAllianceUpgradeTechMessage.PBRequest)req).techLevel, common);
            accountHandlers["allianceMemberAchieveTech"] = (account, req, resp, common) => LearnAllianceTech(account, ((PBAllianceMemberAchieveTechMessage.PBRequest)req).techGid, ((PBAllianceMemberAchieveTechMessage.PBRequest)req).techLevel, common);
            accountHandlers["allianceGetMails"] = (account, req, resp, common) => AllianceMails(account, (PBAllianceGetMailsMessage.PBResponse)resp);
            accountHandlers["changeSign"] = (account, req, resp, common) => ChangeSign(account, ((PBChangeSignMessage.PBRequest)req).sign, common);
            accountHandlers["changeIcon"] = (account, req, resp, common) => ChangeIcon(account, ((PBChangeIconMessage.PBRequest)req).gid, common);
            // A sync carries the alliance and the player's alliance fields as a login does, so the
            // changes of the alliance's answers and of other members reach the client.
            Func<Account, object, object, PBCommonResponse, bool> sync = accountHandlers["sync"];
            accountHandlers["sync"] = (account, req, resp, common) =>
            {
                if (!sync(account, req, resp, common)) return false;
                common.alliance = AllianceView(account);
                common.city.allianceSimple = account.city.allianceSimple;
                common.city.userInfo = new PBViewUserSimple { allianceId = account.city.userInfo.allianceId, allianceTitle = account.city.userInfo.allianceTitle, allianceContribution = account.contribution };
                return true;
            };
        }

        // The client replaces its friend, invite and black lists by those of every city it gets
        // (CommonResponseHandle), so each city answer of an account carries them as they are now.
        private void SocialLists(Account account, PBViewUser city)
        {
            if (city == null) return;
            city.friends.Clear();
            city.inviteUsers.Clear();
            city.blackList.Clear();
            account.friendIds.ForEach(id => city.friends.Add(Simple(accountsById[id])));
            account.inviterIds.ForEach(id => city.inviteUsers.Add(Simple(accountsById[id])));
            account.blockedIds.ForEach(id => city.blackList.Add(Simple(accountsById[id])));
        }

        // The lists of the cities kept (a login answers them), after a change of both accounts.
        private void Relist(Account account, Account other)
        {
            SocialLists(account, account.city);
            SocialLists(other, other.city);
        }

        // What other players see of an account.
        private static PBViewUserSimple Simple(Account account)
        {
            PBViewUserSimple info = account.city.userInfo;
            return new PBViewUserSimple { id = (int)account.view.id, name = info.name, level = account.city.level, icon = info.icon, sign = info.sign, allianceId = info.allianceId };
        }

        private Account OtherAccount(Account account, long id, PBCommonResponse common)
        {
            Account other;
            if (!accountsById.TryGetValue(id, out other)) Fail(common, ErrorNoSuchUser);
            else if (other == account) Fail(common, ErrorOwnself);
            else return other;
            return null;
        }

        // Nearby players: the other named accounts that are neither friends nor blocked.
        private bool GetRandomUsers(Account account, PBGetRandomUserMessage.PBResponse response)
        {
            foreach (Account other in accountsById.Values)
            {
                if (other != account && other.city.userInfo.isSetName && !account.friendIds.Contains(other.view.id) && !account.blockedIds.Contains(other.view.id))
                {
                    response.users.Add(Simple(other));
                }
            }
            return true;
        }

        private bool FindUser(string name, PBFindUserMessage.PBResponse response, PBCommonResponse common)
        {
            foreach (Account other in accountsById.Values)
            {
                if (other.city.userInfo.isSetName && other.city.userInfo.name == name)
                {
                    response.user = Simple(other);
                    return true;
                }
            }
            return Fail(common, ErrorNoSuchUser);
        }

        // An invite waits in the other player's requests until that player agrees or rejects.
        private bool InviteFriend(Account account, long friendId, PBCommonResponse common)
        {
            Account other = OtherAccount(account, friendId, common);
            if (other == null) return false;
            if (account.friendIds.Contains(friendId)) return Fail(common, ErrorAlreadyFriend);
            if (account.friendIds.Count >= FriendCapacity) return Fail(common, ErrorFriendListFull);
            if (!other.inviterIds.Contains(account.view.id)) other.inviterIds.Add(account.view.id);
            Relist(account, other);
            common.city = new PBViewUser();
            return true;
        }

        // Agreeing makes both friends (within the capacity of each); either answer drops the invite.
        private bool AnswerInvite(Account account, long inviterId, bool agree, PBCommonResponse common)
        {
            if (!account.inviterIds.Contains(inviterId)) return Fail(common, ErrorNoSuchInvite);
            Account inviter = accountsById[inviterId];
            if (agree)
            {
                if (account.friendIds.Count >= FriendCapacity || inviter.friendIds.Count >= FriendCapacity) return Fail(common, ErrorFriendListFull);
                account.friendIds.Add(inviterId);
                inviter.friendIds.Add(account.view.id);
                inviter.inviterIds.Remove(account.view.id);
            }
            account.inviterIds.Remove(inviterId);
            Relist(account, inviter);
            common.city = new PBViewUser();
            return true;
        }

        private bool DeleteFriend(Account account, long friendId, PBCommonResponse common)
        {
            if (!account.friendIds.Contains(friendId)) return Fail(common, ErrorNotFriend);
            account.friendIds.Remove(friendId);
            accountsById[friendId].friendIds.Remove(account.view.id);
            Relist(account, accountsById[friendId]);
            common.city = new PBViewUser();
            return true;
        }

        // A blocked player stops being a friend and its invite is dropped.
        private bool Block(Account account, long userId, PBCommonResponse common)
        {
            Account other = OtherAccount(account, userId, common);
            if (other == null) return false;
            account.friendIds.Remove(userId);
            other.friendIds.Remove(account.view.id);
            account.inviterIds.Remove(userId);
            if (!account.blockedIds.Contains(userId)) account.blockedIds.Add(userId);
            Relist(account, other);
            common.city = new PBViewUser();
            return true;
        }

        private bool Unblock(Account account, long userId, PBCommonResponse common)
        {
            if (!account.blockedIds.Remove(userId)) return Fail(common, ErrorNotBlocked);
            SocialLists(account, account.city);
            common.city = new PBViewUser();
            return true;
        }

        // A visit answers (a copy of) the visited player's city, its buildings' timers brought to
        // now (the client shows it in place of its own; visiting its own id brings it back); the
        // copy carries the visitor's own friend lists.
        private bool VisitUser(long userId, PBCommonResponse common)
        {
            Account other;
            if (!accountsById.TryGetValue(userId, out other)) return Fail(common, ErrorNoSuchUser);
            other.city.buildings.ForEach(b => Refresh(other, b));
            if (other.city.helpUserInfo == null) other.city.helpUserInfo = new PBViewHelpUserInfo();
            common.city = (PBViewUser)serializer.DeepClone(other.city);
            return true;
        }

        // A help with another player's construction or upgrade (the visit screen offers one a
        // building and helper), within the helps each side has; the answer carries the helped
        // player's counts, which the visit screen shows.
        private bool HelpBuilding(Account account, PBHelpBuildingSpeedMessage.PBRequest request, PBCommonResponse common)
        {
            Account owner = OtherAccount(account, request.targetUserId, common);
            if (owner == null) return false;
            PBViewBuilding building = owner.city.buildings.Find(b => b.key == request.buildingId);
            if (building == null) return Fail(common, ErrorNoSuchBuilding);
            if (building.status != StatusBuilding && building.status != StatusUpgrading) return Fail(common, ErrorNothingToHelp);
            if (building.helpUers.Contains(account.view.id)) return Fail(common, ErrorAlreadyHelped);
            if (account.city.helpUserInfo == null) account.city.helpUserInfo = new PBViewHelpUserInfo();
            if (owner.city.helpUserInfo == null) owner.city.helpUserInfo = new PBViewHelpUserInfo();
            if (account.city.helpUserInfo.helpCount >= HelpsGiven || owner.city.helpUserInfo.beHelpedCount >= HelpsTaken) return Fail(common, ErrorNoHelpsLeft);
            building.helpUers.Add(account.view.id);
            account.city.helpUserInfo.helpCount++;
            owner.city.helpUserInfo.beHelpedCount++;
            DateTime end;
            if (owner.buildingReadyAt.TryGetValue(building.key, out end)) owner.buildingReadyAt[building.key] = end.AddSeconds(-HelpSeconds);
            Refresh(owner, building);
            common.city = new PBViewUser { helpUserInfo = owner.city.helpUserInfo };
            return true;
        }

        private bool ChangeSign(Account account, string sign, PBCommonResponse common)
        {
            account.city.userInfo.sign = sign ?? "";
            common.city = new PBViewUser { userInfo = new PBViewUserSimple { sign = account.city.userInfo.sign } };
            return true;
        }

        // A portrait of the icon table.
        private bool ChangeIcon(Account account, int gid, PBCommonResponse common)
        {
            if (!conf.iconConf.Exists(i => i.gid == gid)) return Fail(common, ErrorNoSuchIcon);
            account.city.userInfo.icon = gid;
            common.city = new PBViewUser { userInfo = new PBViewUserSimple { icon = gid } };
            return true;
        }

        // The account's alliance as the client's alliance screens read it (commonResponse.alliance),
        // and the player's own alliance fields.
        private void AllianceAnswer(Account account, PBCommonResponse common)
        {
            Alliance alliance = account.alliance;
            common.city = new PBViewUser { allianceSimple = alliance?.simple, userInfo = new PBViewUserSimple { allianceId = alliance == null ? 0 : alliance.simple.key, allianceContribution = account.contribution } };
            common.alliance = AllianceView(account);
        }

        // The account's alliance with its members (none for a player in no alliance), the alliances
        // ranked first; a login answers it too.
        private PBViewAlliance AllianceView(Account account)
        {
            RankAlliances();
            Alliance alliance = account.alliance;
            if (alliance == null) return null;
            PBViewAlliance view = new PBViewAlliance { allianceSimple = alliance.simple, gold = alliance.gold, hasMembers = true, tech = new PBViewUserTech() };
            // Every tech of the config, at level 0 until researched or learnt (the science screen
            // asks for the level after the one listed).
            foreach (PBAllianceTechConf tech in conf.allianceTechConfs)
            {
                view.tech.techLevel.Add(new PBViewUserTech.PBViewTechLevel { type = tech.gid, level = Level(account.allianceTechLevels, tech.gid) });
                view.tech.allianceTechLevel.Add(new PBViewUserTech.PBViewTechLevel { type = tech.gid, level = Level(alliance.techLevels, tech.gid) });
            }
            foreach (long id in alliance.memberIds)
            {
                Account member = accountsById[id];
                PBViewUserSimple simple = Simple(member);
                simple.allianceContribution = member.contribution;
                simple.allianceTotalContribution = member.totalContribution;
                simple.allianceTitle = member.city.userInfo.allianceTitle;
                simple.lastLoginTime = member.city.userInfo.lastLoginTime;
                view.members.Add(simple);
            }
            return view;
        }

        // An event of the alliance: its type and the player it names (data key 2), plus the ints
        // the event's text reads (keys 4 on, or from the key given).
        private void AllianceMail(Alliance alliance, int type, Account player, params int[] values)
        {
            AllianceMail(alliance, type, player, 4, values);
        }

        private void AllianceMail(Alliance alliance, int type, Account player, int firstKey, int[] values)
        {
            PBViewMailTransferContent mail = new PBViewMailTransferContent { id = nextAllianceMailId++, transferType = type << 4, sendtime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
            mail.data.Add(new PBViewMailTransferContent.Pair { key = 2, valueString = player.city.userInfo.name });
            for (int i = 0; i < values.Length; i++)
            {
                mail.data.Add(new PBViewMailTransferContent.Pair { key = firstKey + i, valueInt = values[i] });
            }
            alliance.mails.Add(mail);
        }

        private void Join(Account account, Alliance alliance)
        {
            account.alliance = alliance;
            account.contribution = 0;
            account.city.userInfo.allianceTitle = 0;
            alliance.memberIds.Add(account.view.id);
            alliance.simple.count = alliance.memberIds.Count;
            account.city.allianceSimple = alliance.simple;
            account.city.userInfo.allianceId = alliance.simple.key;
            alliances.ForEach(a => a.applicantIds.Remove(account.view.id));
        }

        // A named alliance (a name no other has) of a player in none; its creator is its chief.
        private bool CreateAlliance(Account account, PBAllianceCreateMessage.PBRequest request, PBCommonResponse common)
        {
            string name = (request.name ?? "").Trim();
            if (name.Length == 0) return Fail(common, ErrorAllianceNameEmpty);
            if (alliances.Exists(a => a.simple.allianceName == name)) return Fail(common, ErrorAllianceNameTaken);
            if (account.alliance != null) return Fail(common, ErrorInAlliance);
            Alliance alliance = new Alliance { simple = new PBViewAllianceSimple { key = nextAllianceKey++, allianceName = name, sign = request.sign ?? "", level = 1 } };
            alliance.simple.icons.AddRange(request.icons);
            alliances.Add(alliance);
            Join(account, alliance);
            AllianceAnswer(account, common);
            return true;
        }

        // The alliances ranked; both lists show them all.
        private bool ListAlliances(Account account, List<PBViewAllianceSimple> list, PBCommonResponse common)
        {
            foreach (Alliance alliance in RankAlliances()) list.Add(alliance.simple);
            AllianceAnswer(account, common);
            return true;
        }

        // The alliances ranked by level, then members, each with its rank (1 the best).
        private List<Alliance> RankAlliances()
        {
            List<Alliance> ranked = new List<Alliance>(alliances);
            ranked.Sort((a, b) => a.simple.level != b.simple.level ? b.simple.level - a.simple.level : b.memberIds.Count - a.memberIds.Count);
            for (int i = 0; i < ranked.Count; i++) ranked[i].simple.rank = i + 1;
            return ranked;
        }

        // The first alliance whose name holds the asked part.
        private bool SearchAlliance(Account account, string name, PBAllianceSearchNameMessage.PBResponse response, PBCommonResponse common)
        {
            Alliance found = string.IsNullOrEmpty(name) ? null : alliances.Find(a => a.simple.allianceName.Contains(name));
            if (found == null) return Fail(common, ErrorNoSuchAlliance);
            response.alliance = found.simple;
            AllianceAnswer(account, common);
            return true;
        }

        // An application waits in the alliance's list until a member allows or denies it.
        private bool RequestJoin(Account account, long allianceId, PBCommonResponse common)
        {
            Alliance alliance = alliances.Find(a => a.simple.key == allianceId);
            if (alliance == null) return Fail(common, ErrorNoSuchAlliance);
            if (account.alliance != null) return Fail(common, ErrorInAlliance);
            if (!alliance.applicantIds.Contains(account.view.id)) alliance.applicantIds.Add(account.view.id);
            return true;
        }

        private bool Applicants(Account account, PBAllianceGetApplicantsMessage.PBResponse response, PBCommonResponse common)
        {
            if (account.alliance == null) return Fail(common, ErrorNotInAlliance);
            account.alliance.applicantIds.ForEach(id => response.members.Add(Simple(accountsById[id])));
            return true;
        }

        // An applicant allowed becomes a member (unless another alliance took it meanwhile); either
        // answer is an event of the alliance.
        private bool AnswerApplicant(Account account, long userId, bool allow, PBCommonResponse common)
        {
            Alliance alliance = account.alliance;
            if (alliance == null) return Fail(common, ErrorNotInAlliance);
            if (!alliance.applicantIds.Remove(userId)) return Fail(common, ErrorNoSuchApplicant);
            Account applicant = accountsById[userId];
            if (allow && applicant.alliance != null) return Fail(common, ErrorInAlliance);
            if (allow) Join(applicant, alliance);
            AllianceMail(alliance, allow ? MailJoin : MailDeny, applicant);
            AllianceAnswer(account, common);
            return true;
        }

        // A member leaves by its own id (quit) or is sent away by the chief; the last member's
        // leaving ends the alliance.
        private bool DismissMember(Account account, long userId, PBCommonResponse common)
        {
            Alliance alliance = account.alliance;
            if (alliance == null || !alliance.memberIds.Contains(userId)) return Fail(common, ErrorNotInAlliance);
            if (userId != account.view.id && alliance.memberIds[0] != account.view.id) return Fail(common, ErrorNotChief);
            Account member = accountsById[userId];
            alliance.memberIds.Remove(userId);
            alliance.simple.count = alliance.memberIds.Count;
            member.alliance = null;
            member.city.allianceSimple = null;
            member.city.userInfo.allianceId = 0;
            member.city.userInfo.allianceTitle = 0;
            AllianceMail(alliance, userId == account.view.id ? MailQuit : MailKick, member);
            if (alliance.memberIds.Count == 0) alliances.Remove(alliance);
            AllianceAnswer(account, common);
            return true;
        }

        // Another member of the alliance whose chief the account is (else the failure, and null).
        private Account OtherMember(Account account, long userId, PBCommonResponse common)
        {
            Alliance alliance = account.alliance;
            if (alliance == null) Fail(common, ErrorNotInAlliance);
            else if (alliance.memberIds[0] != account.view.id) Fail(common, ErrorNotChief);
            else if (userId == account.view.id) Fail(common, ErrorOwnself);
            else if (!alliance.memberIds.Contains(userId)) Fail(common, ErrorNotAMember);
            else return accountsById[userId];
            return null;
        }

        // The chief promotes a member once; an event of the alliance.
        private bool Promote(Account account, long userId, PBCommonResponse common)
        {
            Account member = OtherMember(account, userId, common);
            if (member == null) return false;
            if (member.city.userInfo.allianceTitle >= TitlePromoted) return Fail(common, ErrorAlreadyPromoted);
            member.city.userInfo.allianceTitle = TitlePromoted;
            AllianceMail(account.alliance, MailPromotion, member);
            AllianceAnswer(account, common);
            return true;
        }

        // The chief hands the alliance to another member, who comes first in its list (the chief);
        // the event names the old chief (data key 2) and the new one (key 3).
        private bool ChangeChief(Account account, long userId, PBCommonResponse common)
        {
            Account member = OtherMember(account, userId, common);
            if (member == null) return false;
            Alliance alliance = account.alliance;
            alliance.memberIds.Remove(userId);
            alliance.memberIds.Insert(0, userId);
            AllianceMail(alliance, MailChangeChief, account);
            alliance.mails[alliance.mails.Count - 1].data.Add(new PBViewMailTransferContent.Pair { key = 3, valueString = member.city.userInfo.name });
            AllianceAnswer(account, common);
            return true;
        }

        // The chief raises the alliance from the level the client shows (the request's) to the next.
        private bool LevelUpAlliance(Account account, int level, PBCommonResponse common)
        {
            Alliance alliance = account.alliance;
            if (alliance == null) return Fail(common, ErrorNotInAlliance);
            if (alliance.memberIds[0] != account.view.id) return Fail(common, ErrorNotChief);
            if (level != alliance.simple.level) return Fail(common, ErrorAllianceLevelChanged);
            alliance.simple.level++;
            AllianceAnswer(account, common);
            return true;
        }

        // Gold or mojo the player has goes to the alliance's gold and counts as the player's
        // contribution.
        private bool Contribute(Account account, PBAllianceContributeResourceMessage.PBRequest request, PBCommonResponse common)
        {
            Alliance alliance = account.alliance;
            if (alliance == null) return Fail(common, ErrorNotInAlliance);
            if (request.type == GoldType && (request.count <= 0 || account.city.gold < request.count)) return Fail(common, ErrorNotEnoughGold);
            if (request.type == MojoType && (request.count <= 0 || account.city.mojo < request.count)) return Fail(common, ErrorNotEnoughMojo);
            if (request.type != GoldType && request.type != MojoType) return Fail(common, ErrorNotEnoughGold);
            if (request.type == GoldType) account.city.gold -= request.count;
            else account.city.mojo -= request.count;
            alliance.gold += request.count;
            account.contribution += request.count;
            account.totalContribution += request.count;
            account.city.userInfo.allianceContribution = account.contribution;
            AllianceMail(alliance, MailContribution, account, request.type, request.count, request.count);
            AllianceAnswer(account, common);
            common.city.gold = account.city.gold;
            common.city.mojo = account.city.mojo;
            return true;
        }

        // The alliance's events; the client replaces its cached list by them.
        private bool AllianceMails(Account account, PBAllianceGetMailsMessage.PBResponse response)
        {
            if (account.alliance != null) response.mail.AddRange(account.alliance.mails);
            return true;
        }

        private static int Level(Dictionary<int, int> levels, int tech)
        {
            int level;
            return levels.TryGetValue(tech, out level) ? level : 0;
        }

        // The alliance researches the next level of a tech (a level row of its config) for that
        // row's allianceResearchCosts, paid from the alliance's gold.
        private bool ResearchAllianceTech(Account account, int techGid, int techLevel, PBCommonResponse common)
        {
            Alliance alliance = account.alliance;
            if (alliance == null) return Fail(common, ErrorNotInAlliance);
            PBAllianceTechConf tech = conf.allianceTechConfs.Find(t => t.gid == techGid);
            int level = Level(alliance.techLevels, techGid);
            if (tech == null || techLevel != level + 1 || level >= tech.levelConf.Count) return Fail(common, ErrorNoSuchTechLevel);
            int cost = tech.levelConf[level].allianceResearchCosts.Count > 0 ? tech.levelConf[level].allianceResearchCosts[0].count : 0;
            if (alliance.gold < cost) return Fail(common, ErrorNotEnoughGold);
            alliance.gold -= cost;
            alliance.techLevels[techGid] = techLevel;
            AllianceMail(alliance, MailTech, account, 7, new[] { techGid, techLevel });
            AllianceAnswer(account, common);
            return true;
        }

        // A member learns the next level of a tech, up to the level the alliance has researched,
        // for that row's userResearchCosts, paid from the member's contribution.
        private bool LearnAllianceTech(Account account, int techGid, int techLevel, PBCommonResponse common)
        {
            Alliance alliance = account.alliance;
            if (alliance == null) return Fail(common, ErrorNotInAlliance);
            PBAllianceTechConf tech = conf.allianceTechConfs.Find(t => t.gid == techGid);
            int level = Level(account.allianceTechLevels, techGid);
            if (tech == null || techLevel != level + 1 || techLevel > Level(alliance.techLevels, techGid)) return Fail(common, ErrorNoSuchTechLevel);
            int cost = tech.levelConf[level].userResearchCosts.Count > 0 ? tech.levelConf[level].userResearchCosts[0].count : 0;
            if (account.contribution < cost) return Fail(common, ErrorNotEnoughContribution);
            account.contribution -= cost;
            account.city.userInfo.allianceContribution = account.contribution;
            account.allianceTechLevels[techGid] = techLevel;
            AllianceAnswer(account, common);
            return true;
        }
    }
}