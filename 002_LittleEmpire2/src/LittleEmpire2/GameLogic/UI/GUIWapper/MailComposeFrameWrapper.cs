/*
 * Composes a reply to a received mail. SetOriginMailOfReceiver has to run first: it stores the
 * mail and shows its sender as the recipient. OnSendBtn then posts the title and content labels to
 * that sender's id through HttpMailSender, and it calls the caller's callback unless the reply
 * reports failure; a null reply also reaches the callback.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.rpc;
using System;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    public class MailComposeFrameWrapper : MonoBehaviour
    {                
        public UILabel ToLabel;
        public UILabel TitleLabel;
        public UILabel ContentLabel;                

        /// <summary>
        /// Null until SetOriginMailOfReceiver gets a non-null mail; while it is null, OnSendBtn
        /// logs an error and sends nothing.
        /// </summary>
        private MailItem originMail = null;

        void SetOriginMailOfReceiver(MailItem mailItem)
        {
            // A null mail leaves the earlier mail and recipient label as they were.
            if (null == mailItem) {
                Logger.Log("Got null parameter.");                
                return;
            }
            originMail = mailItem;
            ToLabel.text = mailItem.SenderName;
        }

        void OnSendBtn(Action onSuccess)
        {            
            Action onSuccessCB = onSuccess;            
            if (null == originMail) {
                Logger.Log("ERROR: Null mail item in mail compose frame wrapper.");
                return;
            }            
            HttpMailSender.SendMailSendingRequest(originMail.SenderId, TitleLabel.text, ContentLabel.text,
                (PBBaseMessage msg) =>
                {
                    // Runs on any reply; a refused mail (no receiver, no text) shows the server's
                    // error as a message and the frame stays open. Assumes a non-null callback.
                    if (msg != null && !msg.sendMail.commonResponse.success)
                    {
                        UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("error_" + msg.sendMail.commonResponse.error));
                        return;
                    }
                    onSuccessCB();
                });
            Logger.Log("Send button pressed with receiver ID: " + originMail.SenderId);
        }
    }
}
