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
    public class GameServer
    {
        /// <summary>Error codes the stand-in answers with (the client shows the text "error_" + code).</summary>
        public const int ErrorWrongPassword = 3;
        public const int ErrorUnknownAccount = 5;
        public const int ErrorNotLoggedIn = 1;

        /// <summary>
        /// The password of an account made without one: the one the client keeps for an account it got
        /// from the account screen (a CD key) or as a new user (Http_Login_Sender).
        /// </summary>
        public const string DefaultPassword = "123456";

        class Account
        {
            public PBViewUserAccount view;
            public string password;
            public PBViewUser city;
            public string token;
        }

        private readonly ProtobufSerializer serializer = new ProtobufSerializer();
        private readonly Dictionary<string, Account> accountsByEmail = new Dictionary<string, Account>();
        private readonly Dictionary<long, Account> accountsById = new Dictionary<long, Account>();
        private readonly Dictionary<string, Account> accountsByToken = new Dictionary<string, Account>();
        private readonly Dictionary<string, Func<object, object, PBCommonResponse, bool>> handlers;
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
        }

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
                    common.success = FindByToken(commonRequest, common) != null;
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
            else if (request.password != null && account.password != request.password)
            {
                common.error = ErrorWrongPassword;
                return false;
            }
            response.account = account.view;
            response.userId = account.view.id;
            response.suggestServerIdInt = 1;
            response.servers.Add(new PBViewServer { serverId = 1, name = "local", url = ownAddress });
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
            account.token = Guid.NewGuid().ToString("N");
            accountsByToken[account.token] = account;
            response.token = account.token;
            common.city = account.city;
            common.conf = conf;
            return true;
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
            accountsByEmail[email] = account;
            accountsById[id] = account;
            return account;
        }
    }
}
