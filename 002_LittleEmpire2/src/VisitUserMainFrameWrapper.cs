/*
 * Shows the user's level, name and help counters, rewriting the labels every frame from the user
 * data system. Start caches the user and friends data systems, which Update then reads. Start also
 * activates the hero, interaction and fight buttons when UserinfoTyep is 0, 1 or 2.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;

public class VisitUserMainFrameWrapper : MonoBehaviour 
{
    public GameObject UserLevel;
    public GameObject Name;
    public GameObject Exp;
    public GameObject Title;
    public GameObject HelpCount;
    public GameObject BeHelpedCount;
    public GameObject BtnHero;
    public GameObject BtnInteration;
    public GameObject BtnFight;

    private DataSysUser m_userDataSystem;
    private DataSysFriends m_DataSysFriends;
	// Use this for initialization
	void Start () 
    {
        m_userDataSystem = (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser);
        m_DataSysFriends = (App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends);

        if (m_DataSysFriends.UserinfoTyep == 0)
        {
            BtnHero.SetActive(true); 
            BtnInteration.SetActive(true);
            BtnFight.SetActive(true);
            
        }
        else if (m_DataSysFriends.UserinfoTyep == 1)
        {
            BtnHero.SetActive(true);
            BtnInteration.SetActive(true); 
            BtnFight.SetActive(true);
        }
        else if (m_DataSysFriends.UserinfoTyep == 2)
        {
            BtnHero.SetActive(true);
            BtnInteration.SetActive(true);
            BtnFight.SetActive(true);
        }
        else
        {
            
        }


	}
	
	// Update is called once per frame
	void Update () 
    {
        UILabel label = UserLevel.GetComponent<UILabel>();
        // The stored level is shown plus one; for example, a stored level of 4 displays as "5".
        label.text = (m_userDataSystem.user.level + 1).ToString(); //UserLevel                                                                                                                                                                             

        label = Name.GetComponent<UILabel>();
        label.text = m_userDataSystem.user.userInfo.name.ToString(); //Name


        label = HelpCount.GetComponent<UILabel>();
        // The "/10" and "/30" denominators here and below are fixed text, not read from data.
        label.text = m_userDataSystem.user.helpUserInfo.helpCount.ToString() + "/10"; //request

        label = BeHelpedCount.GetComponent<UILabel>();
        label.text = m_userDataSystem.user.helpUserInfo.beHelpedCount.ToString() + "/30"; //response

	}
}
