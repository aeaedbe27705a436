/*
 * Represents one regular mail: its sender, title, content, send time and attachments, on top of
 * the id and flags kept by BaseItem. The read-only title and content properties use stored text
 * unless a multi-text id is set and the type is arena rank reward. In that case they build
 * localized text, with the content filled from ContentMultiTextParams. Attachments are value-type
 * records that convert back into view reward messages.
 */
using System;
using System.Collections.Generic;

using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    public class MailItem : BaseItem, IUpgradable
    {
        /// <summary>
        /// Sets string and list fields so that readers never see null. SenderIcon is left at 0,
        /// while SenderId defaults to -1.
        /// </summary>
        public MailItem(long id, long flags) : base(id, flags)
        {
            SenderId = -1;
            SenderName = string.Empty;
            Title = string.Empty;
            SendTime = new DateTime();
            Content = string.Empty;
            ContentMultiTextParams = new List<string>();
            Attachments = new List<AttachmentItem>();
        }

        /// <summary>
        /// An empty mail with Id 0 and no flags set.
        /// </summary>
        public MailItem() : this(0, 0) { }

        /// <summary>
        /// Sender's name
        /// </summary>
        private string senderName;
        public string SenderName
        {
            get { return senderName; }
            set { senderName = value; }
        }

        /// <summary>
        /// Sender's id
        /// </summary>
        private long senderId;
        public long SenderId
        {
            get { return senderId; }
            set { senderId = value; }
        }

        /// <summary>
        /// Sender's icon id
        /// </summary>
        private int senderIcon;
        public int SenderIcon
        {
            get { return senderIcon; }
            set { senderIcon = value; }
        }

        /// <summary>
        /// Title text
        /// </summary>
        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Parameter list for content multiple text.
        /// Currently used for arena rank reward.
        /// </summary>
        private List<string> contentMultiTextParams;
        public List<string> ContentMultiTextParams
        {
            get { return contentMultiTextParams; }
            set { contentMultiTextParams = value; }
        }

        /// <summary>
        /// Read-only item title, if TitleMultiTextId is not empty, use multi-text.
        /// </summary>
        public string TitleReadOnly
        {
            get 
            {
                // Falls back to the stored title. The fixed localized title replaces it only when
                // both a title multi-text id is present and the type is arena rank reward; other
                // types keep the stored title.
                var ret = title;
                if (!string.IsNullOrEmpty(TitleMultiTextId))
                {
                    var multiText = App.Instance.TextMgr.GetMutiText(TitleMultiTextId);
                    switch(Type)
                    {
                        case MailType.ArenaRankReward:
                            ret = App.Instance.TextMgr.GetMutiText("text_690");
                            break;
                    }
                }
                return ret; 
            }
        }

        /// <summary>
        /// Mail send time
        /// </summary>
        private DateTime sendTime;
        public DateTime SendTime
        {
            get { return sendTime; }
            set { sendTime = value; }
        }

        /// <summary>
        /// Mail content
        /// </summary>
        private string content;
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// Read-only item content, if ContentMultiTextId is not empty, use it.
        /// </summary>
        public string ContentReadOnly
        {
            get
            {
                // Stored content is returned unless a content multi-text id is set and the type is
                // arena rank reward.
                var ret = content;
                if (!string.IsNullOrEmpty(ContentMultiTextId))
                {
                    var multiText = App.Instance.TextMgr.GetMutiText(ContentMultiTextId);
                    switch(Type)
                    {
                        case MailType.ArenaRankReward:
                            multiText = App.Instance.TextMgr.GetMutiText("text_691");
                            // Needs at least two entries in ContentMultiTextParams. MailFactory
                            // supplies them for arena rank reward mail, in format order.
                            ret =string.Format(multiText, ContentMultiTextParams[0],ContentMultiTextParams[1]);
                            break;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Attachments received.
        /// </summary>
        private List<AttachmentItem> attachments;
        public List<AttachmentItem> Attachments
        {
            get { return attachments; }
            set { attachments = value; }
        }

        public bool HasAttachment
        {
            // Attachments is set in the constructor, so this reads the count without a null check,
            // unless the setter replaced it.
            get { return Attachments.Count > 0; }
        }

        public bool IsRead
        {
            // Bit 0 of Flags marks a mail as read. For example, Flags 5 (binary 101) is read and
            // Flags 4 is not.
            get { return (Flags & 0x01) > 0; }
        }

        public void InitFromPreviousVersion(object collection)
        {
            
        }

        public override string ToString()
        {
            return string.Format("[MailItem] id: {0}, sender: {1}, title: {2}", Id, senderName, title);
        }

        /// <summary>
        /// A struct, so entries read out of Attachments are copies; changing a copy's fields does
        /// not change the stored entry.
        /// </summary>
        public struct AttachmentItem
        {
            public int Type;
            public int Count;
            public int Level;

            /// <summary>
            /// Builds a view reward from the three fields, reversing the mapping done in
            /// MailFactory.
            /// </summary>
            public PBViewReward ToViewReward()
            {
                return new PBViewReward()
                {
                    type = Type,
                    count = Count,
                    level = Level
                };
            }
        }
    }
}
