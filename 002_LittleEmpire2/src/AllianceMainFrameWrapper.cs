/*
 * Drives an NGUI alliance panel with five toggle-selected tabs: main info, members, science,
 * events and rankings. Each *Check handler acts only while its toggle is on; it reads the user or
 * alliance data system (or the tech config), destroys the earlier "(Clone)" rows under a grid, and
 * instantiates one row per entry from a template. The science tab fills the static
 * haveAllianceItem map from config and user tech data, and it is built only once, because
 * isAskTechInfomation is set afterwards and reset only in Start. RefreshAllianceTech stores the
 * chosen tech id in upgradingScienceKey, and the two request methods read that id to send
 * next-level requests. The ranking tab only sends a request, and RefreshAllianceByRank draws the
 * rows from the reply.
 */
using UnityEngine;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using System.Collections.Generic;

public class AllianceMainFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Tab buttons; each check handler reads the UIToggle on one of these, so a handler does
    /// nothing while its tab is off.
    /// </summary>
    public GameObject ButtonAllianceContent;
    public GameObject ButtonAllianceMember;
    public GameObject ButtonAllianceScience;
    public GameObject ButtonAllianceEvent;
    public GameObject ButtonAllianceRank;

    /// <summary>
    /// The four alliance icon sprites, filled in order from the first four entries of
    /// allianceSimple.icons.
    /// </summary>
    public GameObject Pic0;
    public GameObject Pic1;
    public GameObject Pic2;
    public GameObject Pic3;
    public GameObject InfoName;
    public GameObject InfoLevel;
    public GameObject InfoDesc;
    public GameObject InfoRank;
    public GameObject InfoGold;
    public GameObject InfoPeopleNum;
    public GameObject InfoDonate;

    /// <summary>
    /// Each grid below is paired with a template object that is cloned once per row.
    /// </summary>
    public GameObject MemberGrid;
    public GameObject MemberItem;

    public GameObject ScienceGrid;
    public GameObject ScienceItem;

    public GameObject AllianceLevel;
    public GameObject AllianceGold;
    public GameObject PersonalContribution;

    public GameObject ScienceName;
    public GameObject ScienceDesc;
    public GameObject AllianceLimit;
    public GameObject PersonalContributionCost;
    public GameObject ScienceLevel;
    public GameObject AllianceGoldCost;

    public GameObject EventGrid;
    public GameObject EventItem;

    public GameObject RankingGrid;
    public GameObject RankingItem;

    /// <summary>
    /// Set to true once the science grid is built, so that later science-tab checks return early
    /// instead of rebuilding it; only Start sets it back to false.
    /// </summary>
    bool isAskTechInfomation = false;
    /// <summary>
    /// Tech id chosen in RefreshAllianceTech; 0 means nothing is chosen, and both request methods
    /// do nothing while it is 0.
    /// </summary>
    int upgradingScienceKey = 0;

    /// <summary>
    /// Static, so every instance shares one map keyed by tech config gid; level holds the member's
    /// tech level and count holds the alliance's, with -1 for no reported value.
    /// </summary>
    public static Dictionary<int, AllianceItemData> haveAllianceItem = new Dictionary<int, AllianceItemData>();

    // Use this for initialization
    void Start()
    {
        isAskTechInfomation = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The sprite name is the decimal text of the index, so an icon index of 7 selects sprite "7".
    /// </summary>
    string IndexToIcon(int index)
    {
        return index.ToString();
    }

    //联盟主面板信息
    private void InitAllianceInformation()
    {
        DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        List<int> aiList = dataSysUser.alliance.allianceSimple.icons;
        // With fewer than four icon entries, the four sprites keep whatever they showed before.
        if (aiList.Count >= 4)
        {
            SetAllianceMainIcon(IndexToIcon(aiList[0]),
                IndexToIcon(aiList[1]),
                IndexToIcon(aiList[2]),
                IndexToIcon(aiList[3]));
        }
        SetAllianceMainInfo(dataSysUser.alliance.allianceSimple.allianceName,
            dataSysUser.alliance.allianceSimple.level,
            dataSysUser.alliance.allianceSimple.rank,
            dataSysUser.alliance.gold,
            dataSysUser.alliance.allianceSimple.count,
            dataSysUser.user.userInfo.allianceContribution);
        SetAllianceMainAnnouncement(dataSysUser.alliance.allianceSimple.sign);

        //科技信息另本，稍晚加载(第一直接点击结果的时候将显示延迟，所以在此放入)
        SetAllianceScienceInfo(
            dataSysUser.alliance.allianceSimple.rank,
            dataSysUser.alliance.gold ,
            dataSysUser.user.userInfo.allianceContribution);
    }

    public void SetAllianceMainIcon(string icon1, string icon2, string icon3, string icon4)
    {
        Pic0.GetComponent<UISprite>().spriteName = icon1;
        Pic1.GetComponent<UISprite>().spriteName = icon2;
        Pic2.GetComponent<UISprite>().spriteName = icon3;
        Pic3.GetComponent<UISprite>().spriteName = icon4;
    }

    private void SetAllianceMainInfo(string name,
        int level,
        int rank,
        int gold,
        int count,
        int donate)
    {
        InfoName.GetComponent<UILabel>().text = name;
        InfoLevel.GetComponent<UILabel>().text = level.ToString();
        InfoRank.GetComponent<UILabel>().text = rank.ToString();
        InfoGold.GetComponent<UILabel>().text = gold.ToString();
        InfoPeopleNum.GetComponent<UILabel>().text = count.ToString();
        InfoDonate.GetComponent<UILabel>().text = donate.ToString();
    }

    private void SetAllianceMainAnnouncement(string sign)
    {
        InfoDesc.GetComponent<UILabel>().text = sign;
    }

    //科技信息
    private void SetAllianceScienceInfo(int rank, int gold, int contribution)
    {
        // The label named AllianceLevel is given the rank argument, not a level.
        AllianceLevel.GetComponent<UILabel>().text = rank.ToString();
        AllianceGold.GetComponent<UILabel>().text = gold.ToString();
        PersonalContribution.GetComponent<UILabel>().text = contribution.ToString();
    }

    private void RefreshAllianceScienceInfo(string name, string desc, int limit, int contribution, int level, int gold)
    {
        ScienceName.GetComponent<UILabel>().text = name;
        ScienceDesc.GetComponent<UILabel>().text = desc;
        // A negative limit, such as the -1 count of a tech the alliance has not researched, is
        // shown as "0".
        if (limit < 0)
        {
            AllianceLimit.GetComponent<UILabel>().text = "0";
        }
        else
        {
            AllianceLimit.GetComponent<UILabel>().text = limit.ToString();
        }
        PersonalContributionCost.GetComponent<UILabel>().text = contribution.ToString();
        ScienceLevel.GetComponent<UILabel>().text = level.ToString();
        AllianceGoldCost.GetComponent<UILabel>().text = gold.ToString();
    }

    //添加联盟成员Item
    public void AddMemberItem(PBViewUserSimple userSimple)
    {
        // Each row is cloned from the template and activated. It is parented under the grid with
        // its local position and scale reset, so it does not keep offsets from reparenting.
        // repositionNow makes the UIGrid lay out its children again on its next update.
        GameObject memberObj = UnityEngine.Object.Instantiate(MemberItem) as GameObject;
        memberObj.SetActive(true);

        memberObj.transform.parent = this.MemberGrid.transform;
        memberObj.transform.localPosition = Vector3.zero;
        memberObj.transform.localScale = Vector3.one;

        this.MemberGrid.GetComponent<UIGrid>().repositionNow = true;
        memberObj.GetComponent<AllinceMemberItem>().InitAllianceMember(userSimple);
    }
    private void ClearMemberChildren()
    {
        // Passing true collects inactive children too. Only objects whose name contains "Clone"
        // are destroyed, which leaves the grid itself and any template stored under it in place.
        Transform[] children = this.MemberGrid.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in children)
        {
            if (child.gameObject.name.Contains("Clone"))
            {
                // Destroy takes effect only at the end of the frame, so the row is deactivated
                // first and disappears at once.
                child.gameObject.SetActive(false);
                UnityEngine.Object.DestroyObject(child.gameObject);
            }
        }
    }

    //添加联盟科技Item
    public void AddScienceItem(AllianceItemData itemData)
    {
        GameObject scienceObj = UnityEngine.Object.Instantiate(ScienceItem) as GameObject;
        scienceObj.SetActive(true);

        scienceObj.transform.parent = ScienceGrid.transform;
        scienceObj.transform.localPosition = Vector3.zero;
        scienceObj.transform.localScale = Vector3.one;

        ScienceGrid.GetComponent<UIGrid>().repositionNow = true;

        AllinceScienceItem script = scienceObj.GetComponent<AllinceScienceItem>();
        script.InitScienceItem(itemData);
    }
    private void ClearScienceChildren()
    {
        Transform[] children = ScienceGrid.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in children)
        {
            if (child.gameObject.name.Contains("Clone"))
            {
                child.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }

    //添加联盟记录Item
    public void AddEventItem(PBViewMailTransferContent mail)
    {
        GameObject eventObj = UnityEngine.Object.Instantiate(EventItem) as GameObject;
        eventObj.SetActive(true);

        eventObj.transform.parent = this.EventGrid.transform;
        eventObj.transform.localPosition = Vector3.zero;
        eventObj.transform.localScale = Vector3.one;

        this.EventGrid.GetComponent<UIGrid>().repositionNow = true;
        // SendMessage calls InitEvent by name on the clone's components, so the row's script must
        // define a method with that exact name.
        eventObj.SendMessage("InitEvent", mail);
    }
    private void ClearEventChildren()
    {
        Transform[] children = this.EventGrid.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in children)
        {
            if (child.gameObject.name.Contains("Clone"))
            {
                child.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }

    //添加联盟排行
    public void AddRankingItem(PBViewAllianceSimple alliance)
    {
        GameObject rankingObj = UnityEngine.Object.Instantiate(RankingItem) as GameObject;
        rankingObj.SetActive(true);

        rankingObj.transform.parent = this.RankingGrid.transform;
        rankingObj.transform.localPosition = Vector3.zero;
        rankingObj.transform.localScale = Vector3.one;

        this.RankingGrid.GetComponent<UIGrid>().repositionNow = true;
        rankingObj.SendMessage("InitAllianceItem", alliance);
    }
    private void ClearRankingChildren()
    {
        // This call has no includeInactive argument, so only active clones are collected here.
        Transform[] children = this.RankingGrid.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.gameObject.name.Contains("Clone"))
            {
                child.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Rebuilds the main info labels, icons and the science header values from the current user
    /// data each time the tab is switched on.
    /// </summary>
    public void AllianceContentCheck()
    {
        if (this.ButtonAllianceContent.GetComponent<UIToggle>().value)
        {
            InitAllianceInformation();
        }
    }

    /// <summary>
    /// Clears the old rows and adds one row per alliance member, in list order.
    /// </summary>
    public void AllianceMemberCheck()
    {
        if (this.ButtonAllianceMember.GetComponent<UIToggle>().value)
        {
            ClearMemberChildren();
            DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            foreach (PBViewUserSimple userSimple in dataSysUser.alliance.members)
            {
                AddMemberItem(userSimple);
            }
        }
    }

    public void AllianceScienceCheck()
    {
        // The selection is cleared before the early return, so every science-tab check leaves both
        // request methods doing nothing until a tech is chosen again.
        upgradingScienceKey = 0;

        // Once the grid is built, later checks return here, and RefreshTechInfomaiton updates the
        // existing rows in place.
        if (this.isAskTechInfomation)
        {
            return;
        }
        if (ButtonAllianceScience.GetComponent<UIToggle>().value)
        {
            ClearScienceChildren();
            // The shared map is emptied before it is rebuilt, because Dictionary.Add throws on a
            // key that is already present.
            haveAllianceItem.Clear();

            Dictionary<int, PBAllianceTechConf> dicAT = App.Instance.configMgr.GetAllAllianceTech();
            DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            foreach (PBAllianceTechConf conf in dicAT.Values)
            {
                // One entry is made for each configured tech, with -1 in both fields until user
                // data supplies a value.
                AllianceItemData allianceItem = new AllianceItemData();
                allianceItem.id = conf.gid;
                allianceItem.level = -1;
                allianceItem.count = -1;

                haveAllianceItem.Add(allianceItem.id, allianceItem);
            }
            Logger.Log("*** " + dicAT.Count);

            // Per-member levels go into level; the alliance-wide levels in the next loop go into
            // count.
            foreach (PBViewUserTech.PBViewTechLevel tech in dataSysUser.alliance.tech.techLevel)
            {
                // A server tech type absent from the config has no row and is passed over.
                if (haveAllianceItem.ContainsKey(tech.type))
                {
                    haveAllianceItem[tech.type].level = tech.level;
                    Logger.Log("data.type " + tech.type + " data.level " + tech.level);
                }
                else
                {
                    continue;
                }
            }
            Logger.Log("*** " + dataSysUser.alliance.tech.techLevel.Count);

            foreach (PBViewUserTech.PBViewTechLevel tech in dataSysUser.alliance.tech.allianceTechLevel)
            {
                if (haveAllianceItem.ContainsKey(tech.type))
                {
                    haveAllianceItem[tech.type].count = tech.level;
                    Logger.Log("@@@@@@@@@data.type " + tech.type + " data.level " + tech.level);
                }
                else
                {
                    continue;
                }
            }
            Logger.Log("*** " + dataSysUser.alliance.tech.allianceTechLevel.Count);

            // Rows are added in the map's enumeration order, one per configured tech.
            foreach (AllianceItemData value in haveAllianceItem.Values)
            {
                AddScienceItem(value);
            }

            // The flag is set only after a build that actually happened, so a check while the
            // toggle is off can still lead to a later build.
            isAskTechInfomation = true;
        }
    }

    /////刷新科技信息
    public void RefreshTechInfomaiton()
    {
        // Writes the latest levels and counts into the entries that already exist and then asks
        // each active AllinceScienceItem under the grid to redraw. Tech types not in the map are
        // ignored, and no rows are added or removed.
        DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        foreach (PBViewUserTech.PBViewTechLevel tech in dataSysUser.alliance.tech.techLevel)
        {
            if (haveAllianceItem.ContainsKey(tech.type))
            {
                haveAllianceItem[tech.type].level = tech.level;
            }
        }
        foreach (PBViewUserTech.PBViewTechLevel tech in dataSysUser.alliance.tech.allianceTechLevel)
        {
            if (haveAllianceItem.ContainsKey(tech.type))
            {
                haveAllianceItem[tech.type].count = tech.level;
            }
        }

        AllinceScienceItem[] scriptObjs = this.ScienceGrid.GetComponentsInChildren<AllinceScienceItem>();
        foreach (AllinceScienceItem item in scriptObjs)
        {
            item.UpdateScienceItem();
        }
    }

    //选中联盟科技Item的时候，显示信息
    public void RefreshAllianceTech(int techid)
    {
        // An unknown tech id, or a tech with no config entry, leaves the earlier selection
        // unchanged.
        if (haveAllianceItem.ContainsKey(techid))
        {
            PBAllianceTechConf techDeclear = App.Instance.configMgr.GetAllianceTechConf(techid);
            if (null != techDeclear)
            {
                this.upgradingScienceKey = techid;

                AllianceItemData itemData = haveAllianceItem[techid];
                    int level = 0;
                    // Levels of 0 or the -1 marker both read levelConf[0], so the panel shows
                    // costs for the first level. Example: level -1 gives level 0.
                    if (itemData.level > 0)
                    {
                        level = itemData.level;
                    }
                    // levelConf is indexed directly by level, so a level of 3 reads levelConf[3].
                    // The personal and alliance costs come from the first entry of each cost list,
                    // and the description shows descId as plain number text.
                    PBAllianceTechLevelConf levelConf = techDeclear.levelConf[level];
                    RefreshAllianceScienceInfo(techDeclear.name,
                        levelConf.descId.ToString(),
                        itemData.count,
                        levelConf.userResearchCosts[0].count,
                        level,
                        levelConf.allianceResearchCosts[0].count);
            }
        }
    }

    /// <summary>
    /// Rebuilds the event rows from the alliance mail data each time the tab is switched on.
    /// </summary>
    public void AllianceEventCheck()
    {
        if (ButtonAllianceEvent.GetComponent<UIToggle>().value)
        {
            RefreshAllianceEvent();
        }
    }
    public void AllianceRankCheck()
    {
        if (this.ButtonAllianceRank.GetComponent<UIToggle>().value)
        {
            RefreshAllianceListByRank();
        }
    }
    void RefreshAllianceListByRank()
    {
        // Only sends the request; the list is redrawn by RefreshAllianceByRank once the reply
        // fills DataSysAlliance.DataAllianceByRank.
        HttpAllianceSender.SendGetAllianceListByRank();
    }
    /// <summary>
    /// Reads the static DataSysAlliance.DataAllianceByRank list and redraws one ranking row per
    /// alliance.
    /// </summary>
    void RefreshAllianceByRank()
    {
        this.ClearRankingChildren();
        foreach (PBViewAllianceSimple alliance in DataSysAlliance.DataAllianceByRank)
        {
            AddRankingItem(alliance);
        }
    }

    /// <summary>
    /// One event row is made per mail in dicAllianceMail, in the dictionary's enumeration order.
    /// </summary>
    void RefreshAllianceEvent()
    {
        this.ClearEventChildren();
        DataSysAlliance dataSysAlliance = App.Instance.DataSysMgr.GetDataSys(DataSysID.Alliance) as DataSysAlliance;
        foreach (PBViewMailTransferContent mail in dataSysAlliance.dicAllianceMail.Values)
        {
            AddEventItem(mail);
        }
    }

    /// <summary>
    /// Sends the alliance research request for the chosen tech; without a selection, or with an id
    /// that is no longer in the map, it sends nothing.
    /// </summary>
    void AllianceScienceResearch()
    {
        if (this.upgradingScienceKey == 0)
        {
            return ;
        }
        if (!haveAllianceItem.ContainsKey(this.upgradingScienceKey))
        {
            return ;
        }
        // Asks for the next alliance level: count 2 requests 3; an unresearched -1
        // requests 0.
        HttpAllianceSender.SendPBAllianceUpgradeTechMessage(this.upgradingScienceKey, haveAllianceItem[this.upgradingScienceKey].count + 1);
    }

    /// <summary>
    /// Sends the member upgrade request for the chosen tech, with the same guards as
    /// AllianceScienceResearch.
    /// </summary>
    void AllianceScienceUpgrade()
    {
        if (this.upgradingScienceKey == 0)
        {
            return;
        }
        if (!haveAllianceItem.ContainsKey(this.upgradingScienceKey))
        {
            return;
        }
        // Asks for the member's next personal level from level, in the same way as above.
        HttpAllianceSender.SendPBAllianceMemberAchieveTechMessage(this.upgradingScienceKey, haveAllianceItem[this.upgradingScienceKey].level + 1);
    }


}
