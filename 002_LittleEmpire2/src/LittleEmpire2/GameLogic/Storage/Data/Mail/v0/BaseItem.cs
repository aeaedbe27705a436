using System;

namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    /// <summary>
    /// What every stored mail and report shares: the server's mail id and status flags, which
    /// together make one entry of the mail list checksum, plus category, type and time. The server
    /// summary list builds bare BaseItems from (id, flags) pairs to compare with the local ones.
    /// </summary>
    public class BaseItem
    {
        /// <summary>
        /// Bit 0 of the flags marks the mail as read, bit 1 as kept in the favourites.
        /// </summary>
        private const long READ_FLAG = 0x01;
        private const long FAVORITE_FLAG = 0x02;

        /// <summary>
        /// Text id for the localized title (TitleMultiTextId); reports format it.
        /// </summary>
        protected string _localizationKey;

        public BaseItem(long id, long flags)
        {
            Id = id;
            Flags = flags;
            Time = new DateTime();
            TitleMultiTextId = string.Empty;
            ContentMultiTextId = string.Empty;
        }

        private long id;
        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        private long flags;
        public long Flags
        {
            get { return flags; }
            set { flags = value; }
        }

        private MailCategory category;
        public MailCategory Category
        {
            get { return category; }
            set { category = value; }
        }

        private MailType type;
        public MailType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// When the mail was sent, in local time.
        /// </summary>
        private DateTime time;
        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// Text ids used instead of the plain title and content when not empty.
        /// </summary>
        public string TitleMultiTextId
        {
            get { return _localizationKey; }
            set { _localizationKey = value; }
        }

        private string contentMultiTextId;
        public string ContentMultiTextId
        {
            get { return contentMultiTextId; }
            set { contentMultiTextId = value; }
        }

        public bool IsFavorite
        {
            get { return (Flags & FAVORITE_FLAG) != 0; }
        }

        public bool isUnread
        {
            get { return (Flags & READ_FLAG) == 0; }
        }

        public override string ToString()
        {
            return string.Format("[BaseItem] id: {0}, flags: {1}", Id, Flags);
        }
    }
}
