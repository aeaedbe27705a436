/*
 * Shows one row that holds either a MailItem or a battle ReportItem, and opens the matching frame
 * when clicked. Each SetData overload stores one kind and clears the other, so IsMail tells which
 * kind is present. RefreshUI then fills the widgets. Clicking an unread entry sends a mark-as-read
 * request, and the reply fires MailController's change event. The itemType field, set by the
 * owning list, is passed on to the opened frame as fromFavorites.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;

public class MailListItem : MonoBehaviour
{
    public enum ItemType
    {
        NotInFavoriteFolder,
        InFavoriteFolder,
    }

    /// <summary>
    /// Defaults to outside the favorite folder, so opened frames get fromFavorites false unless the
    /// owning list sets InFavoriteFolder.
    /// </summary>
    public ItemType itemType = ItemType.NotInFavoriteFolder;
    public UISprite MailIcon;
    public UISprite AttachmentIcon;
    public UISprite StarIcon;
    public UISprite AvatarIcon;
    public UILabel TitleLabel;
    public UILabel FromTextLabel;
    public UILabel FromLabel;
    public UILabel VictoryLabel;
    public UILabel LoseLabel;
    public UILabel DateTimeLabel;

    MailItem m_Data = null;
    ReportItem m_ReportData = null;

    /// <summary>
    /// True whenever no report is set, which includes before any SetData call.
    /// </summary>
    public bool IsMail { get { return (m_ReportData == null); } }

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void SetData(MailItem data)
    {
        m_Data = data;
        m_ReportData = null;
        RefreshUI();
    }

    public void SetData(ReportItem data)
    {
        m_ReportData = data;
        m_Data = null;
        RefreshUI();
    }

    public void RefreshUI()
    {
        // Nothing is drawn until one of the SetData overloads has run.
        if (m_Data == null && m_ReportData == null)
        {
            Logger.LogWarning("Refresh mail list item with null data.");
            return;
        }

        if (this.IsMail)
        {
            // icon_email_4 marks read entries and icon_email_2 unread ones. Reports use the same
            // pair.
            MailIcon.spriteName = m_Data.IsRead ? "icon_email_4" : "icon_email_2";
            AttachmentIcon.gameObject.SetActive(m_Data.Attachments.Count > 0);
            StarIcon.gameObject.SetActive(m_Data.IsFavorite);
            TitleLabel.text = m_Data.TitleReadOnly;
            FromTextLabel.gameObject.SetActive(true);
            // A SenderId of -1 shows the localized text text_499 instead of a sender name.
            FromLabel.text = (m_Data.SenderId == -1) ? App.Instance.TextMgr.GetMutiText("text_499") : m_Data.SenderName;
            DateTimeLabel.text = m_Data.SendTime.ToStandardDateTimeString();
            VictoryLabel.gameObject.SetActive(false);
            LoseLabel.gameObject.SetActive(false);
        }
        else
        {
            TitleLabel.text = m_ReportData.playerFragmentName;
            StarIcon.gameObject.SetActive(m_ReportData.IsFavorite);
            MailIcon.spriteName = !m_ReportData.isUnread ? "icon_email_4" : "icon_email_2";
            AttachmentIcon.gameObject.SetActive(false);
            FromTextLabel.gameObject.SetActive(false);
            FromLabel.text = string.Empty;
            DateTimeLabel.text = m_ReportData.sendTime.ToStandardDateTimeString();
            // Exactly one of the Victory and Lose labels is shown, chosen by isAttackingWin.
            VictoryLabel.gameObject.SetActive(m_ReportData.isAttackingWin);
            LoseLabel.gameObject.SetActive(!m_ReportData.isAttackingWin);
        }
    }

    void OnClick()
    {
        if (this.IsMail)
        {
            OnMailClick();
            return;
        }

        OnReportClick();
    }

    private void OnMailClick()
    {
        if (!m_Data.IsRead)
        {
            List<long> archives = new List<long>();
            archives.Add(m_Data.Id);
            HttpMailSender.SendMarkAsReadRequest(archives, delegate(PBBaseMessage msg)
                {
                    MailController.Instance.TriggerChangeEvent();
                });
        }

        // Only system mail opens a content frame here. Other categories are only marked read.
        if (m_Data.Category == MailCategory.SystemMail)
        {
			// The frame is filled before Active is called, so its data is already set when it
			// becomes active.
			SysMailContentFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.SysMailContent) as SysMailContentFrame;
            frame.mailItem = m_Data;
            frame.fromFavorites = (itemType == ItemType.InFavoriteFolder);
			App.Instance.GUIFrameMgr.Active(GUIFrameID.SysMailContent);
            if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null)
            {
                // If the newbie guide's arrow points at this system-mail row path, the click
                // advances the guide one step.
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "Tab0:SystemMail/Grid/MailItem(Clone)")
                {
                    App.Instance.NewbieGuideMgr.NextStep();
                }
            }
        }
    }

    private void OnReportClick()
    {
        if (m_ReportData.isUnread)
        {
            List<long> archives = new List<long>() { m_ReportData.Id };
            HttpMailSender.SendMarkAsReadRequest(archives,
                                        delegate(PBBaseMessage msg)
                                        {
                                            MailController.Instance.TriggerChangeEvent();
                                        });
        }

        // Uses the same order as for mail: the battle report frame is filled first, then
        // activated.
        BattleReportFrame reportFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleReport) as BattleReportFrame;
        reportFrame.ri = m_ReportData;
        reportFrame.fromFavorites = (itemType == ItemType.InFavoriteFolder);
        App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleReport);
    }
}
