/*
 * Sets up the member info view for the member chosen in AllianceMemberInfoFrame. InitMemberInfo
 * shows the control panel and hides the Agree button when isMember is true, and does the reverse
 * when it is false. It fills in the name label only when a member is selected.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.view;

public class AllianceMemberInfoWrapper : MonoBehaviour
{
    public GameObject Name;
    public GameObject ControlPanel;
    public GameObject Agree;

	// Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
    void Update()
    {
	
	}

    /// <summary>
    /// When SelectedMember is null, the name label keeps its earlier text, while the panel and
    /// button visibility are still updated.
    /// </summary>
    private void InitMemberInfo(bool isMember)
    {
        ShowControlPanel(isMember);
        this.Agree.SetActive(!isMember);
        if (null != AllianceMemberInfoFrame.SelectedMember)
        {
            this.Name.GetComponent<UILabel>().text = AllianceMemberInfoFrame.SelectedMember.name;
        }
    }

    void ShowControlPanel(bool flag)
    {
        // NGUITools.SetActive switches the panel and its children on or off together.
        NGUITools.SetActive(ControlPanel, flag);
    }
}
