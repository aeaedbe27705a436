/*
 * Builds and queues the arena grab (loot) requests. Each method asks HttpMessageBuilder for a
 * message that already carries the common request header, fills in its own request fields, and
 * wraps it in a PBBaseMessage. The action value on that wrapper must match the payload field that
 * is filled. The wrapper is then handed to HttpMgr, and nothing is returned to the caller.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    using com.zenmera.highlordserver.proto.rpc;
    using com.zenmera.highlordserver.proto.view;
	using LittleEmpire2.Base.NetWork;
	using LittleEmpire2.GameLogic.HttpMsgHandle;

    public class HttpLootListSender
    {
        public static void SendLootListRequest(int fragment)
        {
            // BuildCommonMessage has already created requestMessage.request and, when a session
            // token exists, attached the token and checksums, so only the fragment is filled here.
            PBArenaGrabFindOppsMessage requestMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaGrabFindOppsMessage>();
            requestMessage.request.fragment = fragment;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action._arenaGrabFindOpps;
            baseMessage.arenaGrabFindOpps = requestMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SendLootListRequest : " + fragment);
        }

        public static void SendLootRequest(long opponentID, PBViewLayout layout, int fragment)
        {
            PBArenaGrabFightMessage requestMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaGrabFightMessage>();
            // The fight request carries the chosen opponent, the troop layout and the same
            // fragment value used by the opponent search.
            requestMessage.request.oppId = opponentID;
            requestMessage.request.layout = layout;
            requestMessage.request.fragment = fragment;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action._arenaGrabFight;
            baseMessage.arenaGrabFight = requestMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SendLootRequest : " + opponentID + "  " + fragment);
        }

		public static void SendPBSynthesisArtifactRequest(int equipGid, HttpLootlistHandler.LootSynthesisArtifactHandler _lootSynthesisArtifactHandler)
		{
			// The handler goes into a single static slot before the request is sent, so a second
			// call made before the reply arrives replaces the first handler.
			HttpLootlistHandler.m_onLootSynthesisArtifactHandler_static = _lootSynthesisArtifactHandler;

			PBSynthesisArtifactMessage requestMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBSynthesisArtifactMessage>();
			requestMessage.request.gid = equipGid;
			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._synthesisArtifact;
			baseMessage.synthesisArtifact = requestMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SendPBSynthesisArtifactRequest : " + equipGid);
		}
    }
}
