/*
 * Drives the system mail detail view. The mail to show and whether it was opened from the
 * favorites list are set on the public fields before activation, and Active hands the mail to the
 * UI wrapper. Four button messages are bound by hash: close, remove (through a confirm dialog),
 * mark as favorite and claim attachments. Each server action goes through HttpMailSender and, on a
 * non-null response, calls MailController's change event so mail lists can refresh.
 */
using System.Collections.Generic;
using System.Linq;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class SysMailContentFrame : GUIFrame
    {
        /// <summary>
        /// Every handler reads this without a null check, so it must be set whenever a button can
        /// fire; Active only skips SetData when it is null.
        /// </summary>
        public MailItem mailItem;
        /// <summary>
        /// When true, removal unfavorites the mail instead of deleting it, even if IsFavorite is
        /// false.
        /// </summary>
        public bool fromFavorites;

        public SysMailContentFrame(int msgLevel) : base(msgLevel)
        {
            isLogicFrame = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnSMUICloseBtn"), OnUICloseBtn);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnSMUIRemoveBtn"), OnUIRemoveBtn);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnSMUIFavoriteBtn"), OnUIFavoriteBtn);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnSMUIGetAttachmentBtn"), OnUIGetAttachmentBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnSMUICloseBtn"), OnUICloseBtn);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnSMUIRemoveBtn"), OnUIRemoveBtn);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnSMUIFavoriteBtn"), OnUIFavoriteBtn);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnSMUIGetAttachmentBtn"), OnUIGetAttachmentBtn);
            // Base teardown runs after this frame's handlers are removed, the reverse of the
            // registration order.
            base.UnRegisterHandlers(msgMgr);
        }

        public override void Active()
        {
            base.Active();
            if (mailItem != null)
            {
                CallWapperFunction("SetData", mailItem);
            }
        }

        private void OnUICloseBtn(GUIMsg guiMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(FrameID, false);
        }

        private void OnUIRemoveBtn(GUIMsg guiMsg)
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
            CommonDialogFrame.instance.message = App.Instance.TextMgr.GetMutiText("text_621");
            CommonDialogFrame.instance.ConfirmText = App.Instance.TextMgr.GetMutiText("text_13");
            CommonDialogFrame.instance.ShowCancelButton = true;
            // The dialog reports its answer through this event, and OnConfirmRemoval closes the
            // dialog itself.
            CommonDialogFrame.instance.OnDialogConfirm += OnConfirmRemoval;
        }

        private void OnConfirmRemoval(bool confirm)
        {
            // OnSMUIRemoveBtn
            if (confirm)
            {
                Logger.Log("Mail removal confirmed.");
                var list = new List<long>(); list.Add(mailItem.Id);

                // Favorited mail, or mail opened from favorites, is taken off the favorites list
                // by a set-favorite false request rather than deleted.
                if (mailItem.IsFavorite || fromFavorites)
                {
                    HttpMailSender.SendSetFavoriteRequest(list, false, pbBaseMessage =>
                    {
                        if (pbBaseMessage != null)
                        {
                            Logger.Log("Mail #" + mailItem.Id + " remove response callback invoked.");
                            MailController.Instance.TriggerChangeEvent();
                        }
                        // The content frame closes whether or not a response arrived; only the
                        // change event depends on a non-null reply.
                        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SysMailContent, false);
                    });
                }
                else
                {
                    HttpMailSender.SendMailDeleteRequest(list, pbBaseMessage =>
                    {
                        if (pbBaseMessage != null)
                        {
                            Logger.Log("Mail #" + mailItem.Id + " remove response callback invoked.");
                            MailController.Instance.TriggerChangeEvent();
                        }
                        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SysMailContent, false);
                    });
                }
            }
            else
            {
                Logger.Log("Mail removal canceled.");
            }

            // Runs right after the request is sent, so the dialog is gone before the server
            // replies.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
        }

        /// <summary>
        /// Only mail that is not yet a favorite is marked; pressing the button on a favorite does
        /// nothing.
        /// </summary>
        private void OnUIFavoriteBtn(GUIMsg guiMsg)
        {
            // OnSMUIFavoriteBtn
            if (!mailItem.IsFavorite)
                OnConfirmFavorite(true);
        }

        /// <summary>
        /// Sends the inverse of IsFavorite, which from the button path is always true; on success
        /// it refreshes mail lists, shows a toast and asks the wrapper to redraw.
        /// </summary>
        private void OnConfirmFavorite(bool confirm)
        {
            // OnSMUIFavoriteBtn
            if (confirm)
            {
                HttpMailSender.SendSetFavoriteRequest(
                    new List<long>() {mailItem.Id},
                    !mailItem.IsFavorite,
                    pbBaseMessage =>
                    {
                        if (pbBaseMessage != null)
                        {
                            Logger.Log("Mail #" + mailItem.Id + " set favorite response callback invoked.");
                            MailController.Instance.TriggerChangeEvent();
                            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_870"));
                            CallWapperFunction("RefreshUI", null);
                        }
                    }
                    );
            }
            else
            {
                Logger.Log("Mail set/unset favorite canceled.");
            }

            // Closes the common dialog on every call, whether or not one was opened.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
        }

        private void OnUIGetAttachmentBtn(GUIMsg guiMsg)
        {
            // Mail without attachments only gets a toast; no request is sent.
            if (mailItem.HasAttachment)
            {
                HttpMailSender.SendGetPropertyRequest(mailItem.Id, pbBaseMessage =>
                {
                    if (pbBaseMessage != null)
                    {
                        // Closes the mail view first, then fills the reward frame's list from the
                        // mail's attachments before activating it, so the rewards are in place
                        // when that frame opens.
                        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.SysMailContent, false);

                        MailController.Instance.TriggerChangeEvent();
                        ReceiveRewardFrame receiveRewardFrame = (ReceiveRewardFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ReceiveReward);
                        receiveRewardFrame.m_rewards = mailItem.Attachments.Select(item => item.ToViewReward()).ToList();
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.ReceiveReward);
                    }
                });
            }
            else
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_646"));
        }
    }
}
