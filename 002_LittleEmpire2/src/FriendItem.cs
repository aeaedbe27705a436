/*
 * One row in a social list that can hold a friend, a nearby player, an invite entry or a blacklist
 * entry. Each Init method stores its info object in its own field, writes the user's id into
 * IdLabel and sets UserType to the matching code. OnClick then sends the message class for that
 * code, carrying the stored info. An Init method sets only its own info field, so the other fields
 * keep whatever they held before.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class FriendItem : MonoBehaviour
{
    public GameObject IdLabel;
    
    public int UserType; /// 0:FriendInfo, 1:AroundPlayer, 2:InviteUser, 3:BlackList
    public FriendInfo FInfo;
    public AroundPlayerInfo AInfo;
    public InviteUserInfo IInfo;
    public BlackListInfo BInfo;
    
    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }
    
    void InitFriendItem(FriendInfo info)
    {
        FInfo = info;
        
        // IdLabel is a GameObject, so the UILabel is fetched with GetComponent on every init.
        UILabel label = IdLabel.GetComponent<UILabel>();
        label.text = info.User.id.ToString();
        
        UserType = 0;
    }
    
    void InitAroundPlayerItem(AroundPlayerInfo info)
    {
        AInfo = info;
        
        UILabel label = IdLabel.GetComponent<UILabel>();
        label.text = info.User.id.ToString();
        
        UserType = 1;
    }
    
    /// <summary>
    /// Every kind of entry reads the ID from User.
    /// </summary>
    void InitInviteUserItem(InviteUserInfo info)
    {
        IInfo = info;
        
        UILabel label = IdLabel.GetComponent<UILabel>();
        label.text = info.User.id.ToString();
        
        UserType = 2;
    }
    
    void InitBlackListItem(BlackListInfo info)
    {
        BInfo = info;
        
        UILabel label = IdLabel.GetComponent<UILabel>();
        label.text = info.User.id.ToString();
        
        UserType = 3;
    }
    
    /// <summary>
    /// Codes outside 0 to 3 send nothing. Each branch reads only the info field that its matching
    /// Init method filled.
    /// </summary>
    void OnClick()
    {
        if (0 == UserType)
        {
            FriendInfoMsg msg = new FriendInfoMsg("FriendInfoMsg");
            msg.friendinfo = FInfo;
            
            App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
        }
        else if (1 == UserType)
        {
            AroundPlayerInfoMsg msg = new AroundPlayerInfoMsg("AroundPlayerInfoMsg");
            msg.itemaroundplayerinfo = AInfo;
            
            App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
        }
        else if (2 == UserType)
        {
            InviteUserInfoMsg msg = new InviteUserInfoMsg("InviteUserInfoMsg");
            msg.invitePlayerInfo = IInfo;
            
            App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
        }
        else if (3 == UserType)
        {
            BlackListInfoMsg msg = new BlackListInfoMsg("BlackListInfoMsg");
            msg.blackListInfo = BInfo;

            App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
        }
    }
}
