/*
 * Fills the player header with the user's level and name from the user data system when the object
 * starts, and again whenever UpdateHeadInfo is called.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

public class HeadInfoWrapper : MonoBehaviour
{
    public GameObject Level;
    public GameObject Name;
    public GameObject Icon;
	// Use this for initialization
    void Start()
    {
        UpdateHeadInfo();
    }
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    
    public void UpdateHeadInfo()
    {
        DataSysUser dataSys = (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser);

        UILabel label = Level.GetComponent<UILabel>();
        // The stored level starts at 0, so it is shown plus one.
        label.text = (dataSys.user.level + 1).ToString();

        label = Name.GetComponent<UILabel>();
        label.text = dataSys.user.userInfo.name;
    }
}
