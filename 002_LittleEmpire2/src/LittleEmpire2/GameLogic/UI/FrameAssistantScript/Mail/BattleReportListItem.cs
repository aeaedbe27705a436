/*
 * Renders one battle report row: the defender's level, name and alliance, a win or loss icon, the
 * local date and time, and favourite and friend markers. SetData stores the report, hands it to
 * the optional detail button, then fills the labels.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    public class BattleReportListItem : MonoBehaviour
    {
        private const string LossIcon = "icon_failure";
        private const string WinIcon = "icon_win";
        public UISprite MainIcon;
        public UISprite FavoriteIcon;
        public UISprite FriendshipIcon;
        public UILabel LevelLabel;
        public UILabel NameLabel;
        public UILabel AllianceLabel;
        public UILabel LocationLabel;
        public UISprite ResultIcon;
        public UILabel ScoreLabel;
        public UILabel DateTimeLabel;
        public UISprite DetailButton;
        /// <summary>
        /// Set only by SetData. RefreshData reads it without a null check, so RefreshData must run
        /// after SetData.
        /// </summary>
        private ReportItem mReportItem;

        void Start()
        {

        }

        private void RefreshData()
        {
            LevelLabel.text = mReportItem.defenseUserLevel.ToString();
            NameLabel.text = mReportItem.defenseUserName;
            AllianceLabel.text = mReportItem.defenseAllianceNick;
            // The icon reflects whether the attacker won. MarkAsChanged flags the sprite so NGUI
            // redraws it with the new name.
            ResultIcon.spriteName = mReportItem.isAttackingWin ? WinIcon : LossIcon;
            ResultIcon.MarkAsChanged();
            // The stored time is converted to local time and formatted with the current culture's
            // short date and short time, joined by a space.
            DateTimeLabel.text = mReportItem.Time.ToLocalTime().ToShortDateString() + " " + mReportItem.Time.ToLocalTime().ToShortTimeString();
            FavoriteIcon.gameObject.SetActive(mReportItem.IsFavorite);
            FriendshipIcon.gameObject.SetActive(mReportItem.IsFriend);
        }

        public void SetData(ReportItem data)
        {
            mReportItem = data;
            // The detail button is optional. When it is present, it gets the same report, so
            // clicking it opens this row's battle.
            if (DetailButton != null)
            {
                var detailButton = DetailButton.GetComponent<BattleReportDetailButton>();
                detailButton.Item = data;
            }
            RefreshData();
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
