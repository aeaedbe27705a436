using UnityEngine;

using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;

using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;

/// <summary>
/// Row for one alliance applicant; m_joinUser stays null until InitAllianceApplyItem has run.
/// </summary>
public class AllianceApplyItem : MonoBehaviour 
{
 
	public GameObject Pic;
	public GameObject Name;
	public GameObject Location;
	public GameObject State;
	public GameObject Level;
    public int ID;

    /// <summary>
    /// 联盟成员的信息
    /// </summary>
    private PBViewUserSimple m_joinUser;

	// Use this for initialization
	void Start() 
	{
		
	}
	
	// Update is called once per frame
	void Update() 
	{
		
	}
	
	//投放数据
	private void InitAllianceApplyItem(PBViewUserSimple item)
	{
        m_joinUser = item;

        Name.GetComponent<UILabel>().text = m_joinUser.name;
        Level.GetComponent<UILabel>().text = m_joinUser.level.ToString();
        Location.GetComponent<UILabel>().text = m_joinUser.address;

	}

    //查看成员信息
    private void OnClick()
	{
        // Static fields are read by frame 504; true marks the user as an applicant rather than a
        // member.
        AllianceMemberInfoFrame.SelectedMember = m_joinUser;
        AllianceMemberInfoFrame.IsApplyMode = true;
        App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceMemberInfo);
	}

    //拒绝申请
    public void DenyApply()
    {
        // Requires m_joinUser to be set first, since its id is sent.
        HttpAllianceSender.SendPBAllianceDenyRequestMessage(m_joinUser.id);
    }

}
