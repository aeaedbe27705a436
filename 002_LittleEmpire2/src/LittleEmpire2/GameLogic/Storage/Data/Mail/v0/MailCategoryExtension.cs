namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    /// <summary>
    /// Splits the mail categories into the two kinds the mail lists show: mails (system and player
    /// mails) and battle reports (defence and attack reports).
    /// </summary>
    public static class MailCategoryExtension
    {
        public static bool IsMail(this MailCategory category)
        {
            return category == MailCategory.SystemMail || category == MailCategory.PlayerMail;
        }

        public static bool IsReport(this MailCategory category)
        {
            return category == MailCategory.DefenceReport || category == MailCategory.AttackReport;
        }
    }
}
