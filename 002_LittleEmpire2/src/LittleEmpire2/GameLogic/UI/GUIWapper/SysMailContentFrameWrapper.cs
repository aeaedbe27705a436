/*
 * Puts a system mail's title, text and attachments into its labels and attachment slots, one slot
 * per attachment.
 */
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    /// <summary>
    /// The system mail's screen: its title, text and one AttachmentItem an attachment (the rest
    /// hidden).
    /// </summary>
    public class SysMailContentFrameWrapper : MonoBehaviour
    {
        public UILabel TitleLabel;
        public UILabel ContentLabel;
        public AttachmentItem[] AttachmentItems;

        public void SetData(LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailItem mailItem)
        {
            TitleLabel.text = mailItem.TitleReadOnly;
            ContentLabel.text = mailItem.ContentReadOnly;
            // Slot i is shown and filled only when the mail has an attachment at index i. With
            // four slots and two attachments, slots 0 and 1 are filled and slots 2 and 3 hidden.
            // Attachments past the last slot are not shown.
            for (int i = 0; i < AttachmentItems.Length; i++)
            {
                AttachmentItems[i].gameObject.SetActive(i < mailItem.Attachments.Count);
                if (i < mailItem.Attachments.Count)
                    AttachmentItems[i].SetAttachmentData(mailItem.Attachments[i]);
            }
        }
    }
}
