/*
 * Sends mail requests. Download, delete, favorite, mark-as-read and get-property each build one
 * PBMailOperationMessage, set its id list and operation type, and log it. Each then parks the
 * caller's callback in the static HttpMailHandler.m_onMailOperationReply and queues the message
 * wrapped by WrapMailOperationRequest. Sending a new mail is the only path that passes its
 * callback to HttpMsg directly. Because the mail-operation callback lives in one shared static
 * slot, a second operation issued before the first reply replaces the earlier callback. Omitting
 * the callback sets that slot to null.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using com.zenmera.highlordserver.proto.rpc;
	using LittleEmpire2.Base.NetWork;
	using LittleEmpire2.GameLogic.Controller;
	using LittleEmpire2.GameLogic.DataSystem;
	using LittleEmpire2.GameLogic.HttpMsgHandle;

	public static class HttpMailSender
	{
		public static void SendMailDownloadRequest(List<long> mailIDList, Action<PBBaseMessage> callback = null)
		{
			var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBMailOperationMessage>();
			// The ids are appended to the list held by the fresh PBRequest that BuildCommonMessage
			// created. An empty mailIDList still sends an operation, just with no ids.
			request.request.ids.AddRange(mailIDList);
			request.request.type = PBMailOperationMessage.Operation._downloadMail;
			DumpMailIDList("Send Download Request w/ IDs: ", mailIDList);
			HttpMailHandler.m_onMailOperationReply = callback;
			HttpMgr.Instance.Request(new HttpMsg(WrapMailOperationRequest(request)));
		}


		public static void SendMailDeleteRequest(List<long> mailIDList, Action<PBBaseMessage> callback = null)
		{
			var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBMailOperationMessage>();
			request.request.ids.AddRange(mailIDList);
			request.request.type = PBMailOperationMessage.Operation._removeMail;
			DumpMailIDList("Send Delete Request w/ IDs: ", mailIDList);
			HttpMailHandler.m_onMailOperationReply = callback;
			HttpMgr.Instance.Request(new HttpMsg(WrapMailOperationRequest(request)));
		}

		public static void SendSetFavoriteRequest(List<long> mailIDList, bool isFavorite, Action<PBBaseMessage> callback = null)
		{
			var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBMailOperationMessage>();
			request.request.ids.AddRange(mailIDList);
			// One method covers both directions: true maps to _addAttention and false to
			// _removeAttention.
			request.request.type = isFavorite ? PBMailOperationMessage.Operation._addAttention : PBMailOperationMessage.Operation._removeAttention;
			DumpMailIDList("Send Set-Favorite(" + isFavorite + ") Request w/ IDs: ", mailIDList);
			HttpMailHandler.m_onMailOperationReply = callback;
			HttpMgr.Instance.Request(new HttpMsg(WrapMailOperationRequest(request)));
		}

		public static void SendMarkAsReadRequest(List<long> mailIDList, Action<PBBaseMessage> callback = null)
		{
			var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBMailOperationMessage>();
			request.request.ids.AddRange(mailIDList);
			request.request.type = PBMailOperationMessage.Operation._markAsRead;
			DumpMailIDList("Send Mark-As-Read Request w/ IDs: ", mailIDList);
			HttpMailHandler.m_onMailOperationReply = callback;
			HttpMgr.Instance.Request(new HttpMsg(WrapMailOperationRequest(request)));
		}


		public static void SendGetPropertyRequest(long id, Action<PBBaseMessage> callback = null)
		{
			var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBMailOperationMessage>();
			// Only a single id is sent, so the log line is written directly instead of through
			// DumpMailIDList.
			request.request.ids.Add(id);
			request.request.type = PBMailOperationMessage.Operation._getProperty;
			Logger.Log("Send Get-Property Request w/ ID: " + id);
			HttpMailHandler.m_onMailOperationReply = callback;
			// Unlike the other mail operations, this one uses the HttpMsg constructor that takes
			// two extra flags, passed as false and true.
			HttpMgr.Instance.Request(new HttpMsg(WrapMailOperationRequest(request), false, true));
		}

		public static void SendMailSendingRequest(long receiverId, string title, string content, Action<PBBaseMessage> callback = null)
		{
			var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBSendMailMessage>();
			request.request.receiverId = receiverId;
			request.request.title = title;
			request.request.content = content;
			var message = new PBBaseMessage { action = PBBaseMessage.Action._sendMail, sendMail = request };
			Logger.Log("Send mail, ID: " + receiverId + ", title: " + title + ", content: " + content);
			// The callback goes to HttpMsg itself rather than to
			// HttpMailHandler.m_onMailOperationReply, so a pending mail-operation callback is left
			// untouched.
			HttpMgr.Instance.Request(new HttpMsg(message, callback));
		}

		static PBBaseMessage WrapMailOperationRequest(PBMailOperationMessage request)
		{
			// Every list-based operation shares the _mailOperation action; the Operation value on
			// the request is what tells them apart.
			return new PBBaseMessage { action = PBBaseMessage.Action._mailOperation, mailOperation = request };
		}

		static void DumpMailIDList(string title, List<long> mailIDList)
		{
			// Produces the title followed by each id and a space, for example ids 5 and 9 give
			// "...IDs: 5 9 ". An empty list logs only the title.
			StringBuilder list = new StringBuilder(title);
			foreach (long id in mailIDList)
			{
				list.Append(id + " ");
			}
			Logger.Log(list);
		}
	}
}
