using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.HttpMsgHandler;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Adventure requests whose reply goes to a callback: HttpInstanceMsgHandler keeps one
    /// callback per request type and calls it with the reply, or with null on failure.
    /// </summary>
    public static class HttpInstanceMsgSender
    {
        /// <summary>
        /// Sweeps a level already won at the given difficulty.
        /// </summary>
        public static void SendSweepRequest(int levelId, int difficulty, HttpInstanceMsgHandler.InstanceSweepHandler handler)
        {
            HttpInstanceMsgHandler.SweepRequestHandler = handler;

            PBInstanceSweepMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBInstanceSweepMessage>();
            msg.request.levelId = levelId;
            msg.request.difficulty = difficulty;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.INSTANCE_SWEEP;
            baseMessage.instanceSweep = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendSweepRequest level: " + levelId + ", difficulty: " + difficulty);
        }

        /// <summary>
        /// Opens the star chest of the given rank in a campaign.
        /// </summary>
        public static void SendStarChestOpenRequest(int instanceId, int rank, HttpInstanceMsgHandler.InstanceChestOpenHandler handler)
        {
            HttpInstanceMsgHandler.OpenStarChestRequestHandler = handler;

            PBStarChestOpenMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBStarChestOpenMessage>();
            msg.request.instanceId = instanceId;
            msg.request.rank = rank;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.STAR_CHEST_OPEN;
            baseMessage.starChestOpen = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendStarChestOpenRequest instance: " + instanceId + ", rank: " + rank);
        }
    }
}
