/*
 * Fills one mail attachment slot: it shows the count, sets the icon from the attachment's type and
 * level, and toggles the soul marker when that optional object is assigned.
 */
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    public class AttachmentItem : MonoBehaviour
    {
        public UILabel IDLabel;
        public UILabel CountLabel;
        public ItemIcon Icon;
        public GameObject SoulIndicatorObj;

        public void SetAttachmentData(MailItem.AttachmentItem item)
        {
            CountLabel.text = item.Count.ToString();
            // The raw numeric type is cast once, so the icon and the soul check both read the same
            // GlobalType value.
            var myGlobalType = (GlobalType) item.Type;
            Icon.SetIconType(myGlobalType, item.Level);
            if (SoulIndicatorObj != null)
            {
                SoulIndicatorObj.SetActive(myGlobalType.IsHeroSoul());
            }
        }
    }
}
