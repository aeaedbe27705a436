/*
 * Fills the mail-reading panel's title, sender and content labels from one mail item, and logs
 * each time that happens.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    public class PlayerMailContentFrameWrapper : MonoBehaviour
    {
        public UILabel TitleLabel;
        public UILabel SenderLabel;
        public UILabel ContentLabel;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Keeps no state of its own, so calling it again just overwrites the three labels with the
        /// new mail's fields.
        /// </summary>
        public void SetData(LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailItem mailItem)
        {
            Logger.Log("PlayerMailContentFrameWrapper.SetData(...) invoked.");
            TitleLabel.text = mailItem.Title;
            SenderLabel.text = mailItem.SenderName;
            ContentLabel.text = mailItem.Content;
        }
    }
}
