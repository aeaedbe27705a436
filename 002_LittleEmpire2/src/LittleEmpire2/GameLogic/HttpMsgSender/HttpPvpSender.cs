/*
 * Queues PvP requests for the top ranking, a final-match fight and finding an opponent. Each one
 * is built with HttpMessageBuilder.BuildCommonMessage, wrapped in a PBBaseMessage whose action
 * matches the filled payload field, and handed to HttpMgr.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    using com.zenmera.highlordserver.proto.rpc;
    using com.zenmera.highlordserver.proto.view;
	using LittleEmpire2.Base.NetWork;
	using LittleEmpire2.GameLogic.DataSystem;

    class HttpPvpSender
    {
		/// <summary>
		/// Sends the GetPVPRegionRank.
		/// </summary>
		public static void SendGetPVPRegionRankRequset()
		{

		}
		/// <summary>
		/// Sends the GetPVPTopRank.
		/// </summary>
		public static void SendGetPVPTopRankRequset()
		{
			Logger.Log("SendGetPVPTopRankRequset");
			// The top-rank request has no fields of its own; the common header, with its token and
			// checksums, is its whole content.
			PBGetPVPTopRankMessage reqMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetPVPTopRankMessage>();

			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._getPVPTopRank;
			baseMessage.getPVPTopRank = reqMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
		}
		/// <summary>
		/// Sends the ArenaPVPFight for final match.
		/// </summary>
		/// <param name="oppId">The opp id.</param>
		public static void SendArenaPVPFightRequset(long oppId)
		{
			Logger.Log("SendArenaPVPFightRequsetSendArenaPVPFightRequset");
			PBArenaPVPFightMessage reqMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaPVPFightMessage>();
			// The opponent id is the only request field set for the fight; everything else comes
			// from the common header.
			reqMessage.request.oppId = oppId;

			PBBaseMessage baseMessage = new PBBaseMessage();
			// The action value and the filled payload field are set together here and have to
			// agree.
			baseMessage.action = PBBaseMessage.Action._arenaPVPFight;
			baseMessage.arenaPVPFight = reqMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
		}
		
		/// <summary>
		/// Sends the ArenaPVPExercise.
		/// </summary>
		/// <param name="oppId">The opp id.</param>
		public static void SendArenaPVPExerciseRequset(long oppId)
		{

		}
		/// <summary>
		/// Sends the FindPVPOpponent request.
		/// </summary>
		public static void SendFindPVPOpponentRequset()
		{
			Logger.Log("SendFindPVPOpponentRequsetSendFindPVPOpponentRequset");
			// Like the top-rank call, this request sends only the common header and no request
			// fields.
			PBFindPVPOpponentMessage reqMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBFindPVPOpponentMessage>();
			
			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._findPVPOpponent;
			baseMessage.findPVPOpponent = reqMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
		}
		/// <summary>
		/// Sends the SpyUserHero for final match.
		/// </summary>
		/// <param name="oppId">The opp id.</param>
		public static void SendSpyUserHeroRequset(long oppId)
		{

		}
    }
}
