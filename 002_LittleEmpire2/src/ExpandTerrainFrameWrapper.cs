/*
 * Prepares the terrain-expansion screen for the next city level, cityLevel plus one.
 * SetExpandTerrainDesc looks up the enlarge-instance config for positions 1 to 5 and sends each
 * monster slot an InitMonsterModelItem message. Each message carries flags set by where the
 * position stands relative to the user's enlargeProgress. It then fills the description label from
 * the config at the current progress. Positions 3 to 5 also map to three group objects through
 * SetGroupInfo and GetActiveGroup.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

public class ExpandTerrainFrameWrapper : MonoBehaviour {
    public GameObject NeedLevel;
    public GameObject Desc;

    public GameObject Group1;
    public GameObject Group2;
    public GameObject Group3;

    public GameObject BattleBtn;

    public GameObject MonsterItem1;
    public GameObject MonsterItem2;
    public GameObject MonsterItem3;
    public GameObject MonsterItem4;
    public GameObject MonsterItem5;   
    
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// All groups are hidden first, then only positions 3, 4 and 5 show one; any other value leaves
    /// all three hidden.
    /// </summary>
    void SetGroupInfo(int positionIndex)
    {
        Group1.SetActive(false);
        Group2.SetActive(false);
        Group3.SetActive(false);

        if (positionIndex == 3)
        {
            Group1.SetActive(true);
        }
        else if (positionIndex == 4)
        {
            Group2.SetActive(true);
        }
        else if (positionIndex == 5)
        {
            Group3.SetActive(true);
        }
      
    }

    /// <summary>
    /// Fixed at 5, matching the five MonsterItem fields that GetCurMonsterItem maps.
    /// </summary>
    int GetMaxLevelCount()
    {
        return 5;
    }

    /// <summary>
    /// Maps positions 1 to 5 onto the slot fields and returns null for any other value.
    /// </summary>
    GameObject GetCurMonsterItem(int positionIndex)
    {
        GameObject curItem = null;
        if (positionIndex == 1)
        {
            curItem = MonsterItem1;
        }
        else if (positionIndex == 2)
        {
            curItem = MonsterItem2;
        }
        else if (positionIndex == 3)
        {
            curItem = MonsterItem3;
        }
        else if (positionIndex == 4)
        {
            curItem = MonsterItem4;
        }
        else if (positionIndex == 5)
        {
            curItem = MonsterItem5;
        }
        return curItem;
    }


    /// <summary>
    /// Same position-to-group mapping as SetGroupInfo; returns null outside 3 to 5.
    /// </summary>
    GameObject GetActiveGroup(int positionIndex)
    {
        GameObject curGroup = null;
        if (positionIndex == 3)
        {
            curGroup = Group1;
        }
        else if (positionIndex == 4)
        {
            curGroup = Group2;
        }
        else if (positionIndex == 5)
        {
            curGroup = Group3;
        }
        return curGroup;
    }

    void SetExpandTerrainDesc() {
        int maxLevelCount = GetMaxLevelCount();
        LittleEmpire2.GameLogic.DataSystem.DataSysUser dataUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
        

        for (int i = 1; i <= maxLevelCount; i++)
        {
            com.zenmera.highlordserver.proto.config.PBEnlargeInstanceConf data = App.Instance.configMgr.GetEnlargeInstanceConf(dataUser.user.cityLevel + 1, i);
            GameObject monsterItem = GetCurMonsterItem(i);
            
            MonsterItemInfo modelInfo = new MonsterItemInfo();
            // A missing config still fills the slot, with placeholder values: ModelID -1,
            // LevelNeed 1000 and IsGoToNext true.
            if (data == null) {
                LittleEmpire2.GameLogic.UI.UICommon.ShowMessageBox("PBEnlargeInstanceConf is null");

                modelInfo.IsHero = false;
                modelInfo.ModelID = -1;
                modelInfo.IsGoToNext = true;
                modelInfo.LevelNeed = 1000;
                // RequireReceiver makes Unity log an error if nothing on the slot object handles
                // InitMonsterModelItem.
                monsterItem.SendMessage("InitMonsterModelItem", modelInfo, SendMessageOptions.RequireReceiver);
            } else {
                // With enlargeProgress 3, positions 1 and 2 get IsHero true, position 3 gets both
                // flags false, and positions 4 and 5 get IsGoToNext true.
                if (i < dataUser.user.enlargeProgress) {
                    modelInfo.IsHero = true;
                    modelInfo.ModelID = data.uiMasterId;
                    modelInfo.IsGoToNext = false;
                    modelInfo.LevelNeed =  data.minUserLevel;

                }
                else if (i == dataUser.user.enlargeProgress) {
                    modelInfo.IsHero = false;
                    modelInfo.ModelID = data.uiMasterId;
                    modelInfo.IsGoToNext = false;
                    modelInfo.LevelNeed = data.minUserLevel;
                } else {
                    modelInfo.IsHero = false;
                    modelInfo.ModelID = data.uiMasterId;
                    modelInfo.IsGoToNext = true;
                    modelInfo.LevelNeed = data.minUserLevel;
                }
                
                monsterItem.SendMessage("InitMonsterModelItem", modelInfo, SendMessageOptions.RequireReceiver);
            }


           
        }

        // If no config exists at the current progress, data2 is null and the next lookup throws.
        com.zenmera.highlordserver.proto.config.PBEnlargeInstanceConf data2 = App.Instance.configMgr.GetEnlargeInstanceConf(dataUser.user.cityLevel + 1, dataUser.user.enlargeProgress);

       

        UILabel uiDesc = Desc.GetComponent<UILabel>();
        uiDesc.text = App.Instance.TextMgr.GetMutiText(data2.descriptionId);
   }

}
