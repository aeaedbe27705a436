/*
 * Each static method builds one alliance request and sends it over HTTP. The typed message comes
 * from HttpMessageBuilder.Instance.BuildCommonMessage, and its request fields are filled from the
 * method's arguments. It is then placed in a new PBBaseMessage, whose action value names the
 * operation and whose field of the same name holds the message. That envelope is wrapped in an
 * HttpMsg and handed to HttpMgr.Instance.Request, and a log line follows. No method returns a
 * value, and only SendPBAllianceGetMailsMessage reads shared state, from the alliance data system.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.Base.NetWork;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Holds no state: the constructor is empty and every method is static, so callers invoke the
    /// methods on the type without creating an instance.
    /// </summary>
    class HttpAllianceSender
    {

        public HttpAllianceSender()
        {
        }

        /// <summary>
        /// Copies name and sign as given and appends each entry of icons, in order, to the
        /// request's icon list; no length or content checks happen here.
        /// </summary>
        public static void SendAllianceCreateRequset(string name, string sign, List<int> icons)
        {
            // The builder creates the typed message; this method only sets the request fields on
            // it afterwards.
            PBAllianceCreateMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceCreateMessage>();
            msg.request.name = name;
            msg.request.sign = sign;
            msg.request.icons.AddRange(icons);

            // The action and the allianceCreate field are set together; every method in this class
            // pairs an action value with the matching envelope field in the same way.
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_CREATE;
            baseMessage.allianceCreate = msg;

            // Request is called before the log line, so the log records that the send was issued,
            // not that any reply arrived.
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendAllianceCreateRequset");
        }

        /// <summary>
        /// The partial name goes into request.name unchanged, with no trimming, so an empty string
        /// is sent as is.
        /// </summary>
        public static void SendAllianceSearchNameRequset(string partialName)
        {
            PBAllianceSearchNameMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceSearchNameMessage>();
            msg.request.name = partialName;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_SEARCH_NAME;
            baseMessage.allianceSearchName = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendAllianceSearchNameRequset");
        }

        /// <summary>
        /// Carries no arguments; the request body is whatever the builder produced, and only the
        /// ALLIANCE_GET_RANK action distinguishes it.
        /// </summary>
        public static void SendGetAllianceListByRank()
        {
            PBAllianceGetRankMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceGetRankMessage>();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_GET_RANK;
            baseMessage.allianceGetRank = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendGetAllianceListByRank");
        }

        /// <summary>
        /// Also carries no arguments; it differs from the rank request only by using the
        /// ALLIANCE_REFRESH action and the allianceRefresh field.
        /// </summary>
        public static void SendGetAllianceListByRandom()
        {
            PBAllianceRefreshMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceRefreshMessage>();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_REFRESH;
            baseMessage.allianceRefresh = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendGetAllianceListByRandom");
        }

        /// <summary>
        /// The ID goes into request.allianceId and is also written to the log, e.g. 42 logs
        /// "SendPBAllianceRequestJoinMessage , allianceID: 42".
        /// </summary>
        public static void SendPBAllianceRequestJoinMessage(long allianceID)
        {
            PBAllianceRequestJoinMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceRequestJoinMessage>();
            msg.request.allianceId = allianceID;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_REQUEST_JOIN;
            baseMessage.allianceRequestJoin = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceRequestJoinMessage , allianceID: "+allianceID);
        }

        //申请者列表
        public static void SendPBAllianceGetApplicantsMessage()
        {
            // Asks for the applicant list with an empty request body apart from what the builder
            // sets.
            PBAllianceGetApplicantsMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceGetApplicantsMessage>();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_GET_APPLICANTS;
            baseMessage.allianceGetApplicants = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceGetApplicantsMessage");
        }

        /// <summary>
        /// The argument is stored in request.targetId; the allow request below fills the same
        /// field, so the two differ only by action and envelope field.
        /// </summary>
        public static void SendPBAllianceDenyRequestMessage(long allianceID)
        {
            PBAllianceDenyRequestMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceDenyRequestMessage>();
            msg.request.targetId = allianceID;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_DENY_REQUEST;
            baseMessage.allianceDenyRequest = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceDenyRequestMessage");
        }

        /// <summary>
        /// Mirrors the deny request with ALLIANCE_ALLOW_REQUEST, putting the argument into
        /// request.targetId.
        /// </summary>
        public static void SendPBAllianceAllowRequestMessage(long allianceID)
        {
            PBAllianceAllowRequestMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceAllowRequestMessage>();
            msg.request.targetId = allianceID;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_ALLOW_REQUEST;
            baseMessage.allianceAllowRequest = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceAllowRequestMessage");
        }

        /// <summary>
        /// Unlike the other member operations, this request takes the ID in request.targetKey
        /// rather than a targetId field.
        /// </summary>
        public static void SendPBAllianceDismissMemberMessage(long memberUserID)
        {
            PBAllianceDismissMemberMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceDismissMemberMessage>();
            msg.request.targetKey = memberUserID;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_DISMISS_MEMBER;
            baseMessage.allianceDismissMember = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceDismissMemberMessage");
        }

        /// <summary>
        /// The member's ID goes into request.targetId under the ALLIANCE_PROMOTION action.
        /// </summary>
        public static void SendPBAlliancePromotionMessage(long memberUserID)
        {
            PBAlliancePromotionMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAlliancePromotionMessage>();
            msg.request.targetId = memberUserID;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_PROMOTION;
            baseMessage.alliancePromotion= msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAlliancePromotionMessage");
        }

        /// <summary>
        /// The new chief's ID goes into request.targetUserId; no check against the current chief
        /// happens here.
        /// </summary>
        public static void SendPBAllianceChangeAllianceChiefMessage(long newChiefUserID)
        {
            PBAllianceChangeAllianceChiefMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceChangeAllianceChiefMessage>();
            msg.request.targetUserId = newChiefUserID;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_CHANGE_ALLIANCE_CHIEF;
            baseMessage.allianceChangeAllianceChief = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceChangeAllianceChiefMessage");
        }

        /// <summary>
        /// The level argument is sent unchanged, with no comparison to any stored alliance level in
        /// this method.
        /// </summary>
        public static void SendPBAllianceLevelUpMessage(int level)
        {
            PBAllianceLevelUpMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceLevelUpMessage>();
            msg.request.level = level;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_LEVEL_UP;
            baseMessage.allianceLevelUp = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceLevelUpMessage");
        }

        /// <summary>
        /// Sends under the ALLIANCE_CONTRIBUTE_RESOURCE action. type and count go into the request
        /// unchanged; for example, type 2 and count 500 produce request.type = 2 and request.count
        /// = 500, and the log line shows those values.
        /// </summary>
        public static void SendPBAllianceTransferResourceMessage(long userID,int type, int count)
        {
            PBAllianceContributeResourceMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceContributeResourceMessage>();
            msg.request.type = type;
            msg.request.count = count;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_CONTRIBUTE_RESOURCE;
            baseMessage.allianceContributeResource = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceTransferResourceMessage userID "+userID+ " type "+type+ " count "+count);
        }

        /// <summary>
        /// Counterpart of SendPBAllianceRequestJoinMessage, with the same allianceId field but the
        /// ALLIANCE_CANCEL_REQUEST_JOIN action.
        /// </summary>
        public static void SendPBAllianceCancelRequestJoinMessage(long allianceID)
        {
            PBAllianceCancelRequestJoinMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceCancelRequestJoinMessage>();
            msg.request.allianceId = allianceID;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_CANCEL_REQUEST_JOIN;
            baseMessage.allianceCancelRequestJoin = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceCancelRequestJoinMessage");
        }

        /// <summary>
        /// Fetches one alliance by putting the ID into request.allianceId.
        /// </summary>
        public static void SendPBAllianceGetMessage(long allianceID)
        {
            PBAllianceGetMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceGetMessage>();
            msg.request.allianceId = allianceID;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_GET;
            baseMessage.allianceGet = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceGetMessage");
        }

        /// <summary>
        /// The new signature is sent as given in request.signature.
        /// </summary>
        public static void SendPBAllianceUpdateSignatureMessage(string signature)
        {
            PBAllianceUpdateSignatureMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceUpdateSignatureMessage>();
            msg.request.signature = signature;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_UPDATE_SIGNATURE;
            baseMessage.allianceUpdateSignature = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceUpdateSignatureMessage");
        }

        /// <summary>
        /// tech maps to request.tech and level to request.techLevel, and both appear in the log
        /// line.
        /// </summary>
        public static void SendPBAllianceUpgradeTechMessage(int tech,int level)
        {
            PBAllianceUpgradeTechMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceUpgradeTechMessage>();
            msg.request.tech = tech;
            msg.request.techLevel = level;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_UPGRADE_TECH;
            baseMessage.allianceUpgradeTech = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceUpgradeTechMessage "+tech+" level "+level);
        }

        public static void SendPBAllianceGetMailsMessage()
        {
            // The data system is fetched by DataSysID.Alliance and cast with as. If the lookup
            // yields no DataSysAlliance, ds is null and the following call throws before anything
            // is sent.
            DataSysAlliance ds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Alliance) as DataSysAlliance;
            PBAllianceGetMailsMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceGetMailsMessage>();
            // The request carries the md5 value the alliance data system reports for the mails it
            // currently holds.
            msg.request.md5 = ds.GetCurrentMailMd5();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_GET_MAILS;
            baseMessage.allianceGetMails = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceGetMailsMessage");
        }

        // 研究军会科技
        public static void SendPBAllianceMemberAchieveTechMessage(int techGid, int techLevel)
        {
            // techGid maps to request.techGid and techLevel to request.techLevel under the
            // ALLIANCE_MEMBER_ACHIEVE_TECH action.
            PBAllianceMemberAchieveTechMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceMemberAchieveTechMessage>();
            msg.request.techGid = techGid;
            msg.request.techLevel = techLevel;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ALLIANCE_MEMBER_ACHIEVE_TECH;
            baseMessage.allianceMemberAchieveTech = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBAllianceMemberAchieveTechMessage" + techGid + " level " + techLevel);
        }

    }
}
