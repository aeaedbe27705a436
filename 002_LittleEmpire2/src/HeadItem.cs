/*
 * Shows one head icon taken from either an icon config or a hero config. Clicking it closes the
 * ChangeHead frame, stores the remembered gid as the user's icon, sends the change request and
 * refreshes the player info frame.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;

public class HeadItem : MonoBehaviour
{
    /// <summary>
    /// Holds the gid from whichever Init method ran last, and is 0 before either has run.
    /// </summary>
    private int ID;
    public UISprite Icon;
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void InitHeadItemInfo(PBIconConf conf)
    {
        Icon.spriteName = conf.iconId;
        ID = conf.gid;

    }

    void InitHeroHeadItemInfo(PBWarriorConf conf)
    {
        Icon.spriteName = conf.icon;
        ID = conf.gid;
    }

    void OnClick()
    {
        // The frame is closed first, and then the local user data is updated before the request is
        // sent.
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ChangeHead, false);
        DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        dataSysUser.user.userInfo.icon = ID;

        HttpSocialSender.SendChangeHeadIconRequset();

        PlayerInfoFrame.instance.Refresh();
    }

}
