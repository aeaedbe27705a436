/*
 * A popup that shows one mail item and acts on it. Active hands curMailItem to the wrapper.
 * Remove, block and favorite each open the shared common dialog and subscribe a confirm method to
 * it. That method sends the HTTP request, and its response callback either refreshes mail
 * listeners through MailController or shows a follow-up dialog. Reply and social hand the sender
 * on to the compose and interaction frames.
 */
using System.Collections.Generic;

using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.rpc;

using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class PlayerMailContentFrame : GUIFrame
    {
        /// <summary>
        /// The button handlers read this item after Active, so it has to be set before the frame is
        /// shown.
        /// </summary>
        public MailItem curMailItem;

        private static DialogEventHandler onConfirmRemovalHandler;

        public PlayerMailContentFrame(int id) : base(id)
        {
            IsPopup = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnUICloseBtn"), OnUICloseBtn);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnUIRemoveBtn"), OnUIRemoveBtn);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnUIFavoriteBtn"), OnUIFavoriteBtn);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnUIReplyBtn"), OnUIReplyBtn);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnUIBlockBtn"), OnUIBlockBtn);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OnUISocialBtn"), OnUISocialBtn);
        }

        /// <summary>
        /// Here the handlers are removed before the base call, whereas RegisterHandlers calls the
        /// base first.
        /// </summary>
        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnUICloseBtn"), OnUICloseBtn);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnUIRemoveBtn"), OnUIRemoveBtn);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnUIFavoriteBtn"), OnUIFavoriteBtn);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnUIReplyBtn"), OnUIReplyBtn);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnUIBlockBtn"), OnUIBlockBtn);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnUISocialBtn"), OnUISocialBtn);
            base.UnRegisterHandlers(msgMgr);
        }

        public override void Active()
        {
            base.Active();
            // A null item skips SetData, so the frame opens without passing new content to the
            // wrapper.
            if (curMailItem != null)
            {
                CallWapperFunction("SetData", curMailItem);
            }
        }

        public void OnUICloseBtn(GUIMsg handler)
        {
            App.Instance.GUIFrameMgr.DeActive(FrameID);
        }

        public void OnUIRemoveBtn(GUIMsg handler)
        {
            // The common dialog is activated first and then configured: its message is set, Cancel
            // is hidden and OnConfirmRemoval is subscribed to receive the confirm result.
            App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
            CommonDialogFrame.instance.message = App.Instance.TextMgr.GetMutiText("text_508");
            CommonDialogFrame.instance.ShowCancelButton = false;
            CommonDialogFrame.instance.OnDialogConfirm += OnConfirmRemoval;
        }

        public void OnUIBlockBtn(GUIMsg handler)
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
            CommonDialogFrame.instance.message = App.Instance.TextMgr.GetMutiText("text_509");
            CommonDialogFrame.instance.ShowCancelButton = false;
            CommonDialogFrame.instance.OnDialogConfirm += OnConfirmBlock;
        }

        public void OnUISocialBtn(GUIMsg handler)
        {
            // The interaction frame is activated first and then given the sender's id and name;
            // its type field keeps whatever value it already had.
            App.Instance.GUIFrameMgr.Active(GUIFrameID.PlayerInteraction);
            PlayerInteractionFrame frame = (PlayerInteractionFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.PlayerInteraction);
            frame.userId = curMailItem.SenderId;
            frame.userName = curMailItem.SenderName;
        }

        /// <summary>
        /// On confirm, sends a delete request for this single mail id. The callback refreshes mail
        /// listeners only when a response message arrives, but closes this content frame either
        /// way, and the dialog is closed at the end of both the confirm and cancel paths.
        /// </summary>
        void OnConfirmRemoval(bool result)
        {
            if (result)
            {
                Logger.Log("Mail removal confirmed.");
                HttpMailSender.SendMailDeleteRequest(
                    new List<long> { curMailItem.Id },
                    (PBBaseMessage msg) =>
                    {
                        if (msg != null)
                        {
                            Logger.Log("Mail #" + curMailItem.Id + " remove response callback invoked.");
                            MailController.Instance.TriggerChangeEvent();
                        }
                        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.PlayerMailContent);
                        return;
                    });
            }
            else
            {
                Logger.Log("Mail removal canceled.");
            }
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog);
        }

        /// <summary>
        /// On confirm, sends a blacklist request for the sender, and a non-null response reopens
        /// the common dialog with a notice whose OK closes it. The DeActive at the end of this
        /// method runs whether result is true or false.
        /// </summary>
        void OnConfirmBlock(bool result)
        {
            if (result)
            {
                HttpSocialSender.SendAddBlackListRequset(curMailItem.SenderId, (PBBaseMessage msg) =>
                {
                    if (msg != null)
                    {
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
                        CommonDialogFrame.instance.message = curMailItem.SenderName + " has been blocked.";
                        CommonDialogFrame.instance.ShowCancelButton = false;
                        CommonDialogFrame.instance.OnDialogConfirm += (bool okResult) =>
                        {
                            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog);
                        };
                    }
                    return;
                });
            }
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog);
        }

        public void OnUIFavoriteBtn(GUIMsg handler)
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
            // The prompt follows the current favorite state, and OnConfirmFavorite sends its
            // negation, so one button toggles: a favorite item is sent false and any other item
            // true.
            if (curMailItem.IsFavorite)
            {
                CommonDialogFrame.instance.message = "Are you sure to remove it from favorite list?";
            }
            else
            {
                CommonDialogFrame.instance.message = App.Instance.TextMgr.GetMutiText("text_507");
            }
            CommonDialogFrame.instance.OnDialogConfirm += OnConfirmFavorite;

        }
        void OnConfirmFavorite(bool result)
        {
            if (result)
            {
                HttpMailSender.SendSetFavoriteRequest(
                    new List<long> { curMailItem.Id },
                    !curMailItem.IsFavorite,
                    (PBBaseMessage msg) =>
                    {
                        if (msg != null)
                        {
                            Logger.Log("Mail #" + curMailItem.Id + " set favorite response callback invoked.");
                            MailController.Instance.TriggerChangeEvent();
                        }
                        return;
                    });
            }
            else
            {
                Logger.Log("Mail set/unset favorite canceled.");
            }
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog);
        }

        public void OnUIReplyBtn(GUIMsg handler)
        {
            // This frame closes before compose opens, and the whole current item is then passed as
            // originMail.
            App.Instance.GUIFrameMgr.DeActive(FrameID);
            App.Instance.GUIFrameMgr.Active(GUIFrameID.MailCompose);
            var dialogFrame = (MailComposeFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.MailCompose);
            Logger.Log("Setting Mail Item: " + curMailItem.SenderName);
            dialogFrame.originMail = curMailItem;
        }
    }
}
