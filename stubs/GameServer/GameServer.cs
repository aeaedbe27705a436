// Stand-in for the game server (not the real one): keeps accounts and their cities in memory,
// the game config (PBConf) and a new user's city from plain JSON data files, and answers each
// message of a batch by the sub-message the client filled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.zenmera.highlord;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using Newtonsoft.Json;
using ProtoBuf;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        /// <summary>Error codes the stand-in answers with (the client shows the text "error_" + code).</summary>
        public const int ErrorWrongPassword = 3;
        public const int ErrorUnknownAccount = 5;
        public const int ErrorNotLoggedIn = 1;
        public const int ErrorNameEmpty = 6;
        public const int ErrorNameTaken = 7;
        public const int ErrorHeroChosen = 8;
        public const int ErrorNoSuchHero = 9;
        public const int ErrorNoSuchPlace = 10;

        /// <summary>
        /// The password of an account made without one: the one the client keeps for an account it got
        /// from the account screen (a CD key) or as a new user (Http_Login_Sender).
        /// </summary>
        public const string DefaultPassword = "123456";

        partial class Account
        {
            public PBViewUserAccount view;
            public string password;
            public PBViewUser city;
            public string token;
            // The level the client was last told (its login's city, or an answer's), which it reads as
            // a level-up whenever an answer carries one.
            public int toldLevel;
            // When the city's power and stamina were last brought to now.
            public DateTime recoveredAt = DateTime.UtcNow;
        }

        private readonly ProtobufSerializer serializer = new ProtobufSerializer();
        private readonly Dictionary<string, Account> accountsByEmail = new Dictionary<string, Account>();
        private readonly Dictionary<long, Account> accountsById = new Dictionary<long, Account>();
        private readonly Dictionary<string, Account> accountsByToken = new Dictionary<string, Account>();
        private readonly Dictionary<string, Func<object, object, PBCommonResponse, bool>> handlers;
        private readonly Dictionary<string, Func<Account, object, object, PBCommonResponse, bool>> accountHandlers;
        private readonly string dataDir;
        private readonly string ownAddress;
        private readonly PBConf conf;
        private long nextId = 10001;

        public GameServer(string dataDir, string ownAddress)
        {
            this.dataDir = dataDir;
            this.ownAddress = ownAddress;
            conf = JsonConvert.DeserializeObject<PBConf>(File.ReadAllText(Path.Combine(dataDir, "conf.json")));
            handlers = new Dictionary<string, Func<object, object, PBCommonResponse, bool>>
            {
                { "getServerList", (req, resp, common) => GetServerList((PBGetServerListMessage.PBRequest)req, (PBGetServerListMessage.PBResponse)resp, common) },
                { "login", (req, resp, common) => Login((PBLoginMessage.PBRequest)req, (PBLoginMessage.PBResponse)resp, common) },
            };
            // The actions of a logged-in account (found by the request's token).
            accountHandlers = new Dictionary<string, Func<Account, object, object, PBCommonResponse, bool>>
            {
                { "setName", (account, req, resp, common) => SetName(account, (PBSetNameMessage.PBRequest)req, common) },
                { "selectHero", (account, req, resp, common) => SelectHero(account, (PBSelectHeroMessage.PBRequest)req, common) },
                { "sync", (account, req, resp, common) => Sync(account, common) },
                { "heroCanFight", (account, req, resp, common) => HeroCanFight(account, (PBHeroCanFightMessage.PBRequest)req, common) },
            };
            AddBuildingHandlers();
            AddArmyHandlers();
            AddScienceHandlers();
            AddTavernHandlers();
            AddHeroHandlers();
            AddItemHandlers();
            AddAdventureHandlers();
            AddAccountHandlers();
            AddEquipmentHandlers();
            AddSocialHandlers();
            AddArenaHandlers();
            AddMailHandlers();
        }

        // The building actions (Buildings.cs), the army's (Army.cs), science and formations (Science.cs).
        partial void AddBuildingHandlers();

        partial void AddArmyHandlers();

        partial void AddScienceHandlers();

        // The tavern, hero skills and evolving (Tavern.cs); feeding, souls, the altar and visits
        // (Heroes.cs); items and shops (Items.cs); adventure chapters and fights (Adventure.cs);
        // accounts, tasks, the guide and settings (Accounts.cs); equipment, gems and artifacts
        // (Equipment.cs); friends, visits and the alliance (Social.cs).
        partial void AddTavernHandlers();

        partial void AddHeroHandlers();

        partial void AddItemHandlers();

        partial void AddAdventureHandlers();

        partial void AddAccountHandlers();

        partial void AddEquipmentHandlers();

        partial void AddSocialHandlers();

        // The arena (Arena.cs); mails and battle reports (Mail.cs).
        partial void AddArenaHandlers();

        partial void AddMailHandlers();

        // What the account is told in its next answer (Accounts.cs).
        partial void Notify(Account account, PBCommonResponse common);

        public byte[] HandleBatch(byte[] body)
        {
            MemoryStream output = new MemoryStream();
            foreach (PBBaseMessage message in serializer.DeserializeItems<PBBaseMessage>(new MemoryStream(body), PrefixStyle.Base128, 0))
            {
                PBBaseMessage reply = Handle(message);
                serializer.SerializeWithLengthPrefix(output, reply, typeof(PBBaseMessage), PrefixStyle.Base128, 0);
            }
            return output.ToArray();
        }

        public PBBaseMessage Handle(PBBaseMessage message)
        {
            PBBaseMessage reply = new PBBaseMessage();
            reply.action = message.action;
            foreach (PropertyInfo property in typeof(PBBaseMessage).GetProperties())
            {
                object sub = property.PropertyType.IsClass ? property.GetValue(message) : null;
                if (sub == null || property.PropertyType.GetProperty("commonResponse") == null)
                {
                    continue;
                }
                object answer = Activator.CreateInstance(property.PropertyType);
                PBCommonResponse common = new PBCommonResponse();
                Type responseType = property.PropertyType.GetNestedType("PBResponse");
                object response = responseType == null ? null : Activator.CreateInstance(responseType);
                object request = property.PropertyType.GetProperty("request").GetValue(sub);
                PBCommonRequest commonRequest = (PBCommonRequest)property.PropertyType.GetProperty("commonRequest").GetValue(sub);

                Func<object, object, PBCommonResponse, bool> handler;
                if (handlers.TryGetValue(property.Name, out handler))
                {
                    common.success = handler(request, response, common);
                }
                else
                {
                    Account account = FindByToken(commonRequest, common);
                    if (account != null) Recover(account, common);
                    Func<Account, object, object, PBCommonResponse, bool> accountHandler;
                    // An action without a rule here is refused: its function is not open (error_103).
                    common.success = account != null && (accountHandlers.TryGetValue(property.Name, out accountHandler) ? accountHandler(account, request, response, common) : Fail(common, ErrorNotOpen));
                    if (account != null) SocialLists(account, common.city);
                    if (account != null) Notify(account, common);
                    if (account != null) Recover(account, common);
                    if (account != null && common.city != null && common.city.levelSpecified) account.toldLevel = common.city.level;
                }
                property.PropertyType.GetProperty("commonResponse").SetValue(answer, common);
                if (response != null)
                {
                    property.PropertyType.GetProperty("response").SetValue(answer, response);
                }
                property.SetValue(reply, answer);
                Console.WriteLine(message.action + " (" + property.Name + ") -> " + (common.success ? "success" : "error " + common.error));
            }
            return reply;
        }

        private bool GetServerList(PBGetServerListMessage.PBRequest request, PBGetServerListMessage.PBResponse response, PBCommonResponse common)
        {
            Account account;
            if (request.createNew)
            {
                account = CreateAccount("guest" + nextId + "@local", request.password);
            }
            else if (!accountsByEmail.TryGetValue(request.email ?? "", out account))
            {
                account = CreateAccount(request.email, request.password ?? DefaultPassword);
            }
            else if (account.password != (request.password ?? DefaultPassword))
            {
                common.error = ErrorWrongPassword;
                return false;
            }
            response.account = account.view;
            response.userId = account.view.id;
            // The server the account last logged in on (a new account's is the first), which the client keeps as its last.
            response.suggestServerIdInt = account.view.lastServerId;
            // The account's player there by its name (the account view carries it as its last), once it has one.
            if (account.city.userInfo.isSetName) response.userServers.Add(new PBViewUserServerInfo { serverIdInt = account.view.lastServerId, userName = account.view.lastUserName });
            response.servers.Add(new PBViewServer { serverId = 1, name = "local", url = ownAddress });
            response.servers.Add(new PBViewServer { serverId = 2, name = "local 2", url = ownAddress });
            return true;
        }

        private bool Login(PBLoginMessage.PBRequest request, PBLoginMessage.PBResponse response, PBCommonResponse common)
        {
            Account account;
            if (!accountsById.TryGetValue(request.id, out account))
            {
                common.error = ErrorUnknownAccount;
                return false;
            }
            if (account.password != request.password)
            {
                common.error = ErrorWrongPassword;
                return false;
            }
            account.view.lastServerId = request.serverId;
            account.city.userInfo.lastLoginTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            account.toldLevel = account.city.level;
            Recover(account, common);
            account.token = Guid.NewGuid().ToString("N");
            accountsByToken[account.token] = account;
            response.token = account.token;
            // The city as kept, its buildings' timers brought to now.
            account.city.buildings.ForEach(b => Refresh(account, b));
            common.city = account.city;
            common.conf = conf;
            common.alliance = AllianceView(account);
            return true;
        }

        // A name of one or more letters that no other account has; the named player is answered
        // with the arena (its rank and opponents), as the sync is.
        private bool SetName(Account account, PBSetNameMessage.PBRequest request, PBCommonResponse common)
        {
            string name = (request.name ?? "").Trim();
            if (name.Length == 0)
            {
                common.error = ErrorNameEmpty;
                return false;
            }
            foreach (Account other in accountsById.Values)
            {
                if (other != account && other.city.userInfo.name == name)
                {
                    common.error = ErrorNameTaken;
                    return false;
                }
            }
            account.city.userInfo.name = name;
            account.view.lastUserName = name;
            account.city.userInfo.isSetName = true;
            common.city = new PBViewUser { userInfo = new PBViewUserSimple { name = name, isSetName = true } };
            return ArenaOpponents(account, common.city);
        }

        // The first hero, once: the asked hero config, or the first hero of the config for gid 0.
        private bool SelectHero(Account account, PBSelectHeroMessage.PBRequest request, PBCommonResponse common)
        {
            if (account.city.heroes.Count > 0)
            {
                common.error = ErrorHeroChosen;
                return false;
            }
            PBWarriorConf chosen = conf.warriorConf.Find(w => w.category == PBWarriorCategory.hero && (request.gid == 0 || w.gid == request.gid));
            if (chosen == null)
            {
                common.error = ErrorNoSuchHero;
                return false;
            }
            PBViewHero hero = NewHero(chosen);
            account.city.heroes.Add(hero);
            account.city.hasHeroes = true;
            common.create = new PBViewCreate();
            common.create.heroes.Add(hero);
            return true;
        }

        // A hero of the account goes to a place of the battle line (within the player level's
        // battleCount); the hero standing there leaves the line.
        private bool HeroCanFight(Account account, PBHeroCanFightMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewHero hero = account.city.heroes.Find(h => h.id == request.heroId);
            if (hero == null)
            {
                common.error = ErrorNoSuchHero;
                return false;
            }
            PBUserLevelConf level = conf.levelConf.Find(l => l.userLevel == account.city.level);
            if (request.position < 0 || level == null || request.position >= level.battleCount)
            {
                common.error = ErrorNoSuchPlace;
                return false;
            }
            common.update = new PBViewUpdate();
            foreach (PBViewHero standing in account.city.heroes.FindAll(h => h.heroState == 1 && h.pos == request.position && h != hero))
            {
                standing.heroState = 0;
                common.update.heroes.Add(standing);
            }
            hero.heroState = 1;
            hero.pos = request.position;
            common.update.heroes.Add(hero);
            return true;
        }

        // What the account holds now that the client shows all the time: its counters, and its level
        // only when the client was not told it yet.
        private bool Sync(Account account, PBCommonResponse common)
        {
            PBViewUser city = account.city;
            common.city = new PBViewUser { xp = city.xp, gold = city.gold, mojo = city.mojo, power = city.power, stamina = city.stamina };
            if (city.level != account.toldLevel) common.city.level = city.level;
            return true;
        }

        // Power and stamina come back a point each globalConf.powerRecoverTime / staminaRecoverTime
        // seconds up to the player level's energy and stamina, as the client counts them
        // (DataSysUser.Update): the city keeps the seconds left to the next point (0 at the cap), which
        // an answer carrying the account's power or stamina sends along (a visited city carries its own).
        private void Recover(Account account, PBCommonResponse common)
        {
            PBViewUser city = account.city;
            PBUserLevelConf level = conf.levelConf.Find(l => l.userLevel == city.level);
            int seconds = (int)(DateTime.UtcNow - account.recoveredAt).TotalSeconds;
            account.recoveredAt = account.recoveredAt.AddSeconds(seconds);
            int left = city.leftPowerRecoverTime;
            city.power = Recover(city.power, level.energy, conf.globalConf.powerRecoverTime, seconds, ref left);
            city.leftPowerRecoverTime = left;
            left = city.leftStaminaRecoverTime;
            city.stamina = Recover(city.stamina, level.stamina, conf.globalConf.staminaRecoverTime, seconds, ref left);
            city.leftStaminaRecoverTime = left;
            if (common.city == null || common.city == city) return;
            if (common.city.powerSpecified && !common.city.leftPowerRecoverTimeSpecified) common.city.leftPowerRecoverTime = city.leftPowerRecoverTime;
            if (common.city.staminaSpecified && !common.city.leftStaminaRecoverTimeSpecified) common.city.leftStaminaRecoverTime = city.leftStaminaRecoverTime;
        }

        // A value below its cap whose countdown is not running (left 0) starts one; each whole period
        // past gives a point.
        private static int Recover(int value, int cap, int period, int seconds, ref int left)
        {
            if (value < cap && left == 0) left = period + seconds;
            left -= seconds;
            while (value < cap && left <= 0)
            {
                value++;
                left += period;
            }
            if (value >= cap) left = 0;
            return value;
        }

        private Account FindByToken(PBCommonRequest commonRequest, PBCommonResponse common)
        {
            Account account;
            if (commonRequest == null || commonRequest.token == null || !accountsByToken.TryGetValue(commonRequest.token, out account))
            {
                common.error = ErrorNotLoggedIn;
                return null;
            }
            return account;
        }

        private Account CreateAccount(string email, string password)
        {
            Account account = new Account();
            long id = nextId++;
            account.view = new PBViewUserAccount { id = id, email = email, lastServerId = 1 };
            account.password = password;
            account.city = JsonConvert.DeserializeObject<PBViewUser>(File.ReadAllText(Path.Combine(dataDir, "city.json")));
            account.city.userInfo.id = (int)id;
            account.city.userInfo.icon = conf.iconConf[0].gid;
            accountsByEmail[email] = account;
            accountsById[id] = account;
            return account;
        }
    }
}
