/*
 * Shows one entry in a terrain-expansion monster list. InitMonsterModelItem stores a
 * MonsterItemInfo, shows the required level when the user is below it, and chooses between a plain
 * icon and a warrior head sprite, with or without the win marker. Clicking an ordinary monster
 * entry sends ExpandTerrainBattleMsg, while hero and go-to-next entries ignore clicks.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class MonsterItemInfo
{
    public int ModelID;
    public bool IsHero;
    public bool IsGoToNext;
    
    public int LevelNeed;
}

public class ExpandTerrainMonsterItem : MonoBehaviour
{
    public MonsterItemInfo Info;
    public UISprite Icon;
    public UISprite Head;
    public UISprite Win;
    public UILabel NeedLevel;
    
    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }
    
    void InitMonsterModelItem(MonsterItemInfo info)
    {
        this.Info = info;
        
        DataSysUser userinfo = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        if (userinfo.user.level < info.LevelNeed)
        {
            NeedLevel.gameObject.SetActive(true);
            
            // LevelNeed is compared with the zero-based user level and displayed plus one, so
            // LevelNeed 9 shows 10.
            NeedLevel.text = (info.LevelNeed + 1).ToString();
        }
        else
        {
            NeedLevel.gameObject.SetActive(false);   
        }
        // Hero takes precedence when both IsHero and IsGoToNext are set.
        if (Info.IsHero)
        {
            Icon.gameObject.SetActive(false);
            Head.gameObject.SetActive(true);
            Win.gameObject.SetActive(true);
            PBWarriorConf conf = (PBWarriorConf)App.Instance.configMgr.GetWarriorConf(Info.ModelID, 0);
            Head.spriteName = conf.icon;
        }
        else if (Info.IsGoToNext)
        {
            Icon.gameObject.SetActive(true);
            Head.gameObject.SetActive(false);
            Win.gameObject.SetActive(false);
        }
        else
        {
            Icon.gameObject.SetActive(false);
            Head.gameObject.SetActive(true);
            Win.gameObject.SetActive(false);
            PBWarriorConf conf = (PBWarriorConf)App.Instance.configMgr.GetWarriorConf(Info.ModelID, 0);
            Head.spriteName = conf.icon;
        }
    }
    
    void OnClick()
    {
        if (Info.IsGoToNext || Info.IsHero)
        {
            return;
        }
        
        // The message carries no data about which entry was clicked.
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg("ExpandTerrainBattleMsg"));
    }
}
