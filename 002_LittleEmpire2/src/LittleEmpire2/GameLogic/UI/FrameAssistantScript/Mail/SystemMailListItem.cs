/*
 * Displays one MailItem as a row and opens its content frame when clicked. SetData stores the mail
 * and sets the icons, labels and row background from its read, attachment and favorite flags.
 * Clicking an unread mail asks the server to mark it read. The reply fires MailController's change
 * event, which the list controllers answer by rebuilding their rows.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.rpc;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    public class SystemMailListItem : MonoBehaviour
    {
        public UISprite MainIcon;
        public UISprite AttachmentIcon;
        public UISprite FavoriteIcon;
        public UILabel SenderLabel;
        public UILabel TitleLabel;
        public UILabel DateTimeLabel;

        MailItem m_Data;

        /// <summary>
        /// Reads m_Data, so it is only valid after SetData has run.
        /// </summary>
        public bool IsSystemMail { get { return m_Data.Category == MailCategory.SystemMail; } }

        void Start()
        {

        }

        public void SetData(MailItem data)
        {
            m_Data = data;

            UISprite bkgIcon = MainIcon.GetComponent<UISprite>();
            bkgIcon.spriteName = data.IsRead ? "icon_mail_read" : "icon_mail_unread";
            bkgIcon.MarkAsChanged();

            // For player mail, the sender's avatar replaces the read or unread icon when the
            // config returns a name for it. Otherwise the read-state icon stays.
            if (!IsSystemMail)
            {
                string iconName = App.Instance.configMgr.GetAvatarIconName(data.SenderIcon);
                if (iconName != null)
                {
                    MainIcon.spriteName = iconName;
                }
            }

            AttachmentIcon.gameObject.SetActive(data.HasAttachment);
            FavoriteIcon.gameObject.SetActive(data.IsFavorite);
            TitleLabel.text = data.Title;
            SenderLabel.text = data.SenderName;
            DateTimeLabel.text = data.SendTime.ToStandardDateTimeString();
            UISprite mySprite = GetComponent<UISprite>();
            // The row background also reflects read state. MarkAsChanged makes NGUI rebuild the
            // sprite with the new name.
            mySprite.spriteName = data.IsRead ? "panel_Press" : "panel_selected";
            mySprite.MarkAsChanged();
        }

        // Update is called once per frame
        void Update()
        {
        }

        void OnClick()
        {
            // The request takes a list of ids. Here the list holds only this mail's Id.
            List<long> archives = new List<long>();
            archives.Add(m_Data.Id);

            // The content frame opens at once and does not wait for the mark-as-read reply.
            if (!m_Data.IsRead)
            {
                HttpMailSender.SendMarkAsReadRequest(archives,
                                delegate(PBBaseMessage msg)
                                {
                                    MailController.Instance.TriggerChangeEvent();
                                }
                            );
            }

            if (this.IsSystemMail)
            {
                // Open mail content.
                Logger.Log("Initiating SysMailContentFrame.");
                // The frame is activated first and given the mail afterwards.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.SysMailContent);
                SysMailContentFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.SysMailContent) as SysMailContentFrame;
                frame.mailItem = m_Data;
            }
            else
            {
                Logger.Log("Initiating PlayerMailContentFrame.");
                App.Instance.GUIFrameMgr.Active(GUIFrameID.PlayerMailContent);
                PlayerMailContentFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.PlayerMailContent) as PlayerMailContentFrame;
                frame.curMailItem = m_Data;
            }
        }
    }
}
