/*
 * Displays one alliance member's name, level, current and total contribution, and last login time,
 * and opens the member info frame for that member on click. InitAllianceMember keeps the record so
 * that OnClick can hand it to AllianceMemberInfoFrame through static fields.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.view;

using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2;
using System;
using LittleEmpire2.Base.Util;

public class AllinceMemberItem : MonoBehaviour {

    public GameObject Name;
    public GameObject Level;
    public GameObject NowContribution;
    public GameObject TotalContribution;
    public GameObject LastLoginTime;

    private PBViewUserSimple m_member;


    // Use this for initialization
    void Start() 
    {
	
    }
	
    // Update is called once per frame
    void Update() 
    {	
    }

    public void SetName(string name)
    {
        Name.GetComponent<UILabel>().text = name.ToString();
    }
    public void SetLevel(int level)
    {
        Level.GetComponent<UILabel>().text = level.ToString();
    }
    public void SetNowContribution(int contrib)
    {
        NowContribution.GetComponent<UILabel>().text = contrib.ToString();
    }
    public void SetTotalContribution(int totalContrib)
    {
        TotalContribution.GetComponent<UILabel>().text = totalContrib.ToString();
    }
    public void SetTime(string time)
    {
        LastLoginTime.GetComponent<UILabel>().text = time.ToString();
    }

    /// <summary>
    /// Call this before any click, since OnClick passes the stored m_member, which is null until
    /// then.
    /// </summary>
    public void InitAllianceMember(PBViewUserSimple item)
    {
        m_member = item;
        SetName(m_member.name);
        SetLevel(m_member.level);
        SetNowContribution(m_member.allianceContribution);
        SetTotalContribution(m_member.allianceTotalContribution);
        // lastLoginTime goes through integer division by 1000 before conversion, so 2999 becomes
        // 2.
        DateTime dt = SysUtil.ServerLongToDateTime(m_member.lastLoginTime / 1000);
        SetTime(dt.ToString());
    }

     //查看成员信息
    private void OnClick()
    {       
        // Both static fields are set before Active so the frame reads this member and the mode
        // flag when it opens.
        AllianceMemberInfoFrame.SelectedMember = m_member;
        // false marks the user as a member, so frame 504 shows the member view.
        AllianceMemberInfoFrame.IsApplyMode = false;
        App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceMemberInfo);
    }


}
