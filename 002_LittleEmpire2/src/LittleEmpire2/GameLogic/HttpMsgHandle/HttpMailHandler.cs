/*
 * Turns mail-operation replies into mail items and hands them to MailController. It also notifies
 * an optional one-shot callback. On success each PB mail is logged, converted by MailFactory and
 * delivered as one list. The callback gets the whole base message on success and null on failure,
 * and is cleared after each call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    public static class HttpMailHandler
    {
        /// <summary>
        /// Assigned by the code that sends a mail operation; it is reset to null once a reply,
        /// either success or failure, has been handled.
        /// </summary>
        public static Action<com.zenmera.highlordserver.proto.rpc.PBBaseMessage> m_onMailOperationReply;

        public static void HandleMailOperationResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
            var responseMsg = msg.mailOperation;
            if (responseMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(responseMsg.commonResponse);

                // Either the response or its mail list may be absent. In that case MailController
                // is not called, but the callback still fires.
                if(responseMsg.response != null && responseMsg.response.mail != null)
                {
                    // Keeps the server's order, one item per PB mail.
                    List<BaseItem> downloadedMails = new List<BaseItem>();
                    foreach(var mail in responseMsg.response.mail)
                    {
                        // Builds a per-mail log line and writes "[none]" when the sender is null.
                        StringBuilder sb = new StringBuilder();
                        sb.Append("ID: ").Append(mail.id).Append(", Sender: ");
                        if(mail.sender != null)
                        {
                            sb.Append(mail.sender);
                        }
                        else
                        {
                            sb.Append("[none]");
                        }
                        Logger.Log(sb);

                        downloadedMails.Add(MailFactory.CreateMail(mail));
                    }

                    //send it to MailController to make it work.
                    MailController.Instance.OnDownloadMailResponse(downloadedMails);
                }
                else
                {
                    Logger.Log("Got empty mail operation response.");
                }

                //The push-back anonymous function may need operation information but response.
                if(m_onMailOperationReply != null)
                {
                    m_onMailOperationReply(msg);
                    m_onMailOperationReply = null;
                }
            }
            else
            {
                // Failure only logs here; unlike other handlers, no error dialog is shown.
                Logger.Log("Handle mail operation failure: " + responseMsg.commonResponse.error);

                //If there's an anonymous function hooked up, still notify it.
                if(m_onMailOperationReply != null)
                {
                    m_onMailOperationReply(null);
                    m_onMailOperationReply = null;
                }
            }
        }
    }
}
