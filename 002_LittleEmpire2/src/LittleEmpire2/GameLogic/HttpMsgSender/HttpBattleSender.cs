/*
 * Sends battle requests: army layout, arena PVP fight, and the prepare and fight pairs for
 * adventure instances and raid instances. The prepare methods clear the matching playback in
 * DataSysPlayBackData and record the level ID or raid type in static fields. The fight methods
 * read those fields, Battle3DState.rank and DataSysPlayBackData.CACHE_PlayBackGFormations, so a
 * fight call depends on the prepare call for the same battle having run first. Each request goes
 * into a PBBaseMessage with its action and is sent through HttpMgr.Instance.Request.
 */
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Holds no state; the constructor is empty and all methods are static.
    /// </summary>
    class HttpBattleSender
    {
        public HttpBattleSender()
        {
        }

        /// <summary>
        /// The layout is placed in the request as given, with no validation here.
        /// </summary>
        public static void SendLayoutArmyMessageRequset(PBViewLayout layout)
        {
            PBLayoutArmyMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBLayoutArmyMessage>();
            msg.request.layout = layout; 

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.LAYOUT_ARMY;//布阵
            baseMessage.layoutArmy = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendLayoutArmyMessageRequset");
        }

        //pvp战斗
        public static void SendArenaPVPFightMessageRequset(long oppID,PBViewLayout layout)
        {
            // The opponent ID and the chosen layout go into one request under the ARENA_PVP_FIGHT
            // action.
            PBArenaPVPFightMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaPVPFightMessage>();
            msg.request.oppId = oppID;
            msg.request.layout = layout;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ARENA_PVP_FIGHT;
            baseMessage.arenaPVPFight = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendArenaPVPFightMessageRequset");
        }

        /// <summary>
        /// 挑战副本请求
        /// </summary>
        public static void InstancePrepareRequest(int levelId)
        {
            // Clears the stored adventure playback and records levelId before sending, because
            // InstanceFightRequest later reads the level ID from DataSysPlayBackData.instanceId
            // rather than taking it as a parameter.
            DataSysPlayBackData.AdventureInstancePlayBackData = null;
            DataSysPlayBackData.instanceId = levelId;

            PBInstancePrepareMessage prepareMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBInstancePrepareMessage>();
            prepareMessage.request.levelId = levelId;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.INSTANCE_PREPARE;
            baseMessage.instancePrepare = prepareMessage;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
        }

        /// <summary>
        /// 挑战副本战斗结果请求
        /// </summary>
        public static void InstanceFightRequest(VALRORIO.Data.PlaybackData playback, bool isVictory)
        {
            PBInstanceFightMessage fightMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBInstanceFightMessage>();
            // The level ID comes from the value stored by InstancePrepareRequest, so calling this
            // without a prior prepare sends whatever ID was stored last.
            fightMessage.request.levelId = DataSysPlayBackData.instanceId;
            fightMessage.request.playback = playback;
            // isVictory maps true to PBResultType.win and false to PBResultType.lose.
            fightMessage.request.type = isVictory ? PBResultType.win : PBResultType.lose;
            // Appends the cached hero formations; their count is logged after the request is
            // issued.
            fightMessage.request.heroLayoutData.AddRange(DataSysPlayBackData.CACHE_PlayBackGFormations);
            fightMessage.request.difficulty = (int)(Battle3DState.rank); // 发起挑战请求时选择的难度

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.INSTANCE_FIGHT;
            baseMessage.instanceFight = fightMessage;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("DataSysPlayBackData.CACHE_PlayBackGFormations: "+ DataSysPlayBackData.CACHE_PlayBackGFormations.Count);
        }

        /// <summary>
        /// 挑战团队副本战斗前请求
        /// </summary>
        public static void RaidInstancePrepareRequest(int type, int difficulty)
        {
            // Clears the raid playback and stores type in Battle3DState.raidType for
            // RaidInstanceFightRequest. difficulty is sent only in this request and is not stored
            // here.
            DataSysPlayBackData.RaidInstancePlayBackData = null;
            Battle3DState.raidType = type;
            PBRaidInstancePrepareMessage prepareMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBRaidInstancePrepareMessage>();
            prepareMessage.request.type = type;
            prepareMessage.request.difficulty = difficulty;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.RAID_INSTANCE_PREPARE;
            baseMessage.raidInstancePrepare = prepareMessage;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
        }

        /// <summary>
        /// 挑战团队副本战斗结果请求
        /// </summary>
        public static void RaidInstanceFightRequest(VALRORIO.Data.PlaybackData playback, bool isVictory)
        {
            PBRaidInstanceFightMessage fightMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBRaidInstanceFightMessage>();
            // The raid type comes from the value stored by RaidInstancePrepareRequest.
            fightMessage.request.type = Battle3DState.raidType;
            fightMessage.request.playback = playback;
            // Uses the enum nested in PBRaidInstanceFightMessage, so the result values are VICTORY
            // and DEFEAT rather than the win and lose used for adventure instances.
            fightMessage.request.resultType = isVictory ? PBRaidInstanceFightMessage.PBResultType.VICTORY : PBRaidInstanceFightMessage.PBResultType.DEFEAT;
            // Sends the same cached formation list that InstanceFightRequest uses.
            fightMessage.request.heroLayoutData.AddRange(DataSysPlayBackData.CACHE_PlayBackGFormations);
            // Difficulty is read from Battle3DState.rank, not from the difficulty passed
            // to the prepare request; both must refer to the same raid.
            fightMessage.request.difficulty = (int)Battle3DState.rank;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.RAID_INSTANCE_FIGHT;
            baseMessage.raidInstanceFight = fightMessage;

            // Unlike InstanceFightRequest, no log line follows the send.
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
        }
    }
}
