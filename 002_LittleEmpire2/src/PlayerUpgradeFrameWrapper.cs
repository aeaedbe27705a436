/*
 * Builds the level-up popup: rows comparing values before and after the level-up, reward icons
 * from the level config, and rows listing functions and buildings that open at the next level.
 * InitUI is the entry point: it destroys the clones from the last call, fetches the level configs
 * around newLevel, runs the three fill methods, then resizes the layout from the row counts they
 * return. Each clone is copied from a hidden prototype, placed under that prototype's parent,
 * activated and registered in arrObjs.
 */
using LittleEmpire2;
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;



public class PlayerUpgradeFrameWrapper : MonoBehaviour
{
    public GameObject RegionUp;
    public GameObject RegionMiddle;
    public GameObject RegionDown;
    public GameObject RegionDownBg;
    public GameObject RaiseItemObject;
    public GameObject RewardItemObject;
    public GameObject UpgradeItemObject;
    public GameObject ScrollViewObject;
    public GameObject CameraObject;
    public UISprite SpriteBg;
    public UISprite SpriteBg2;

    /// <summary>
    /// Holds every row or icon the fill methods create, so that InitUI can destroy them before
    /// refilling.
    /// </summary>
    private List<GameObject> arrObjs = new List<GameObject>();

    /// <summary>
    /// Spacing in local units: itemDw is both the unlock-row pitch and the reward-icon step, and
    /// itemDw2 is the pitch of the before/after rows.
    /// </summary>
    private const int itemDw = 40;
    private const int itemDw2 = 45;
    
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// InitUI passes the current level's config here, so the matches are upgrade entries whose
    /// userLevel is one above it. Level-1 entries mark buildings that become available and higher
    /// levels mark upgrades. A building is added once for each matching entry, and the building
    /// with gId 10000001 is skipped.
    /// </summary>
    private int FillUnlockList(com.zenmera.highlordserver.proto.config.PBUserLevelConf confMin)
    {
        List<string> desList = new List<string>();
        List<string> infoList = new List<string>();

        // An empty or "0" functionId adds no function row; otherwise the id itself is used as the
        // text key.
        if (!string.IsNullOrEmpty(confMin.functionId) && "0" != confMin.functionId)
        {
            desList.Add(App.Instance.TextMgr.GetMutiText("text_681"));
            infoList.Add(App.Instance.TextMgr.GetMutiText(confMin.functionId));
        }

        List<com.zenmera.highlordserver.proto.config.PBBuildingConf> list1 = new List<com.zenmera.highlordserver.proto.config.PBBuildingConf>();
        List<com.zenmera.highlordserver.proto.config.PBBuildingConf> list2 = new List<com.zenmera.highlordserver.proto.config.PBBuildingConf>();
        Dictionary<int, com.zenmera.highlordserver.proto.config.PBBuildingConf> confList = App.Instance.configMgr.GetBuildingConfDic();
        foreach (KeyValuePair<int, com.zenmera.highlordserver.proto.config.PBBuildingConf> confPair in confList)
        {
            com.zenmera.highlordserver.proto.config.PBBuildingConf conf = confPair.Value;
            if (conf.gId == 10000001)
                continue;

            foreach (com.zenmera.highlordserver.proto.config.PBBuildingUpgradeConf upgradeConf in conf.upgradeConf)
            {
                if (upgradeConf.userLevel == confMin.userLevel + 1)
                {
                    if (upgradeConf.level == 1)
                    {
                        list1.Add(conf);
                    }
                    else
                    {
                        list2.Add(conf);
                    }
                }
            }
        }

        // All newly available buildings share one row, joined by " , ".
        if (list1.Count > 0)
        {
            desList.Add(App.Instance.TextMgr.GetMutiText("text_682"));
            string tempStr = list1[0].name;
            for (int i = 1; i < list1.Count; ++i )
                tempStr += " , " + list1[i].name;

            infoList.Add(tempStr);
        }

        // Upgradable buildings are packed three to a row, and only the first row carries the
        // heading while later rows get a blank description. For example, A, B, C, D gives the rows
        // "A , B , C" and "D".
        if (list2.Count > 0)
        {
            string tempString = string.Empty;
            for (int i = 0; i < list2.Count; ++i)
            {
                if (i % 3 == 0)
                {
                    tempString += list2[i].name;
                    if (i == 0)
                    {
                        desList.Add(App.Instance.TextMgr.GetMutiText("text_683"));
                    }
                    else
                    {
                        desList.Add(string.Empty);
                    }

                    if (i == list2.Count - 1)
                    {
                        infoList.Add(tempString);
                    }
                }
                else
                {
                    tempString += " , " + list2[i].name;
                    if (i == list2.Count - 1 || i % 3 == 2)
                    {
                        infoList.Add(tempString);
                        tempString = string.Empty;
                    }
                }
            }

            infoList.Add(tempString);
        }

        // Creates one row for each description, stacked downward by itemDw from y = 0 and shifted
        // 20 units left, pairing descriptions and infos by index. The count returned sizes the
        // lower region in ResetPosition.
        for (int i = 0; i < desList.Count; ++i)
        {
            GameObject clone = Instantiate(UpgradeItemObject) as GameObject;
            clone.SetActive(true);
            clone.transform.parent = UpgradeItemObject.transform.parent;
            clone.transform.localPosition = new Vector3(-20, -i * itemDw, 0.0f);
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.localScale = Vector3.one;
            arrObjs.Add(clone);

            PlayerUpgradeUnlockItem item = clone.GetComponent<PlayerUpgradeUnlockItem>();
            item.InitItem(desList[i], infoList[i]);
        }

        return desList.Count;
    }

    /// <summary>
    /// Centres reward icons on x = 0: one at 0, two at ±40, three at -80/0/80, four at ±40/±120,
    /// five at ±70/±140. An empty list creates nothing, and positions exist only for one to five
    /// rewards.
    /// </summary>
    private void FillRewardList(com.zenmera.highlordserver.proto.config.PBUserLevelConf confCur)
    {
        List<com.zenmera.highlordserver.proto.view.PBViewReward> confList = confCur.levelUpRewards;
        Vector3[] arrPos = null;
        if (confList.Count == 0)
        {
            return;
        }
        else if (confList.Count == 1)
        {
            arrPos = new Vector3[] { new Vector3(0, 0) };
        }
        else if (confList.Count == 2)
        {
            arrPos = new Vector3[] { new Vector3(-itemDw, 0), new Vector3(itemDw, 0) };
        }
		else if (confList.Count == 3)
        {
            arrPos = new Vector3[] { new Vector3(-2 * itemDw, 0), new Vector3(0, 0), new Vector3(2 * itemDw, 0) };
        }
		else if (confList.Count == 4)
        {
            arrPos = new Vector3[] { new Vector3(-itemDw * 3, 0), new Vector3(-itemDw, 0), new Vector3(itemDw, 0), new Vector3(itemDw * 3, 0) };
        }
		else if (confList.Count == 5)
        {
            arrPos = new Vector3[] { new Vector3(-itemDw * 3.5f, 0), new Vector3(-itemDw * 1.75f, 0), new Vector3(0, 0), new Vector3(itemDw * 1.75f, 0), new Vector3(itemDw * 3.5f, 0) };
        }

        for (int i = 0; i < confList.Count; ++i)
        {
            GameObject clone = Instantiate(RewardItemObject) as GameObject;
            clone.SetActive(true);
            clone.transform.parent = RewardItemObject.transform.parent;
            clone.transform.localPosition = arrPos[i];
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.localScale = Vector3.one;
            arrObjs.Add(clone);

            PlayerUpgradeRewardItem item = clone.GetComponent<PlayerUpgradeRewardItem>();
            item.InitItem(confList[i]);
        }
    }

    /// <summary>
    /// Each row pairs a before value with an after value, and rows stack downward by itemDw2.
    /// Stamina, power and wall HP take the user's current value as the after value and subtract the
    /// gain to get the before value, so the user record is expected to already include the
    /// level-up. For example, wallHp 1500 with a gain of 200 shows 1300 to 1500. Battle count
    /// compares the two configs directly.
    /// </summary>
    private int FillRaiseList(com.zenmera.highlordserver.proto.config.PBUserLevelConf confMin, com.zenmera.highlordserver.proto.config.PBUserLevelConf confCur, com.zenmera.highlordserver.proto.config.PBUserLevelConf confNext)
    {
        List<string> desList = new List<string>();
        List<int> infoList = new List<int>();
        List<int> infoList2 = new List<int>();

        LittleEmpire2.GameLogic.DataSystem.DataSysUser dataUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;

        if (confCur.userLevel >= 0)
        {
            desList.Add(App.Instance.TextMgr.GetMutiText("text_676"));
            infoList.Add(confCur.userLevel + 1);
            infoList2.Add(confNext.userLevel + 1);
        }

        if (confCur.rewardStamina > 0)
        {
            desList.Add(App.Instance.TextMgr.GetMutiText("text_677"));
            infoList.Add(dataUser.user.stamina - confCur.rewardStamina);
            infoList2.Add(dataUser.user.stamina);
        }
        if (confCur.rewardPower > 0)
        {
            desList.Add(App.Instance.TextMgr.GetMutiText("text_678"));
            infoList.Add(dataUser.user.power - confCur.rewardPower);
            infoList2.Add(dataUser.user.power);
        }
        if (confNext.battleCount - confCur.battleCount > 0)
        {
            desList.Add(App.Instance.TextMgr.GetMutiText("text_679"));
            infoList.Add(confCur.battleCount);
            infoList2.Add(confNext.battleCount);
        }

		int dt = confNext.wallHp - confCur.wallHp;
        if (dt > 0)
        {
            desList.Add(App.Instance.TextMgr.GetMutiText("text_684"));
            infoList.Add(dataUser.user.wallHp - dt);
            infoList2.Add(dataUser.user.wallHp);
        }

        for (int i = 0; i < desList.Count; ++i)
        {
            GameObject clone = Instantiate(RaiseItemObject) as GameObject;
            clone.SetActive(true);
            clone.transform.parent = RaiseItemObject.transform.parent;
            clone.transform.localPosition = new Vector3(0, -i * itemDw2, 0.0f);
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.localScale = Vector3.one;
            arrObjs.Add(clone);

            PlayerUpgradeRaiseItem item = clone.GetComponent<PlayerUpgradeRaiseItem>();
            item.InitItem(desList[i], infoList[i], infoList2[i]);
        }

        return desList.Count;
    }

    /// <summary>
    /// count1 is the number of before/after rows and count2 the number of unlock rows. Each row
    /// beyond the first pushes the lower regions down by its pitch, and with no unlock rows the
    /// lower region and its background are hidden.
    /// </summary>
    private void ResetPosition(int count1, int count2)
    {
        RegionMiddle.transform.localPosition = new Vector3(0, -22 - (count1 - 1) * itemDw2, 0);
        RegionDown.transform.localPosition = new Vector3(0, -136 - (count1 - 1) * itemDw2, 0);
        RegionDownBg.transform.localPosition = new Vector3(0, -4.2f - (count2 - 1) * itemDw, 0);
        RegionDown.SetActive(count2 > 0);
        RegionDownBg.SetActive(count2 > 0);

        // addDw is the height beyond a one-row layout. Below 120 the popup grows to fit and
        // scrolling is off; otherwise it keeps a fixed height with scrolling on. For example, 2
        // and 1 rows give 45, so the heights are 445/425 and camera y is -22 after integer
        // division; 3 and 2 rows give 130, so the heights are 525/505 and camera y is -60.
        int addDw = (count1 - 1) * itemDw2 + (count2 - 1) * itemDw;
        bool limit = addDw < 120;
        var scrollView = ScrollViewObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
        scrollView.enabled = !limit;

        if (limit)
        {
            SpriteBg.height = 400 + addDw;
            SpriteBg2.height = 380 + addDw;
            CameraObject.transform.localPosition = new Vector3(0, -addDw / 2);
        }
        else
        {
            SpriteBg.height = 525;
            SpriteBg2.height = 505;
            CameraObject.transform.localPosition = new Vector3(0, -60);
        }
    }

    public void InitUI(int newLevel)
    {
        foreach (GameObject item in arrObjs)
            Destroy(item);
        arrObjs.Clear();

        // The raise rows compare confCur with confNext, while rewards and unlocks come from
        // confCur.
        com.zenmera.highlordserver.proto.config.PBUserLevelConf confMin = App.Instance.configMgr.GetUserLevelConf(newLevel - 2);
        com.zenmera.highlordserver.proto.config.PBUserLevelConf confCur = App.Instance.configMgr.GetUserLevelConf(newLevel - 1);
        com.zenmera.highlordserver.proto.config.PBUserLevelConf confNext = App.Instance.configMgr.GetUserLevelConf(newLevel);

        int showCount1 = FillRaiseList(confMin, confCur, confNext);
        FillRewardList(confCur);
        int showCount2 = FillUnlockList(confCur);

        // 修改尺寸
        ResetPosition(showCount1, showCount2);
        InvalidatePanel();
    }

    private void InvalidatePanel()
    {
        // Invoke calls the method by its name after a tiny delay, so SetDirty runs on a later
        // frame, once this frame's clones exist. Renaming InvalidatePanelImpl breaks this call.
        Invoke("InvalidatePanelImpl", 0.001f);
    }

    private void InvalidatePanelImpl()
    {
        ScrollViewObject.GetComponent<UIPanel>().SetDirty();
    }
}
