/*
 * Drives an equipment gem-inlay screen: it fills one of four equipment list tabs from the item
 * data system, shows the picked equipment's icon, name, level, stars and four gem slots, and opens
 * the gem chooser for a slot. ChooseEquip stores the picked item's id in currTargetID and in the
 * static EquipInlayFrame.viewEquip, which GemInlay later reads, and rebroadcasts the selection to
 * the active tab's grid. After an inlay or removal, OnInlaySuccess or OnUnInlaySuccess first
 * refreshes matching list entries and then redraws the detail panel from the returned equipment.
 * The inlay path also replays the particle effects that Start stopped.
 */
using JsonFx.Json;
using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EquipInlayFrameWapper : MonoBehaviour
{
    #region 装备详细信息面板

    [SerializeField]
    public UISprite Icon;
    [SerializeField]
    public UISprite IconBackGound;
    [SerializeField]
    public UISprite IconBackGoundTex;

    [SerializeField]
    public UILabel Desc;

    [SerializeField]
    public GameObject MainDesc;


    [SerializeField]
    public UILabel EquipName;
    [SerializeField]
    public UILabel Level;

    #endregion


    #region 装备列表

    [SerializeField]
    public InfiniteListPopulator AllListPopulator;
    [SerializeField]
    public InfiniteListPopulator WeaponListPopulator;
    [SerializeField]
    public InfiniteListPopulator ArmorListPopulator;
    [SerializeField]
    public InfiniteListPopulator DecorationListPopulator;
    [SerializeField]
    public UIToggle AllToggle;
    [SerializeField]
    public UIToggle WeaponToggle;
    [SerializeField]
    public UIToggle ArmorToggle;
    [SerializeField]
    public UIToggle DecorationToggle;
    [SerializeField]
    public GameObject TemplateItem;
    [SerializeField]
    public GameObject AllGrid;
    [SerializeField]
    public GameObject ArmorGrid;
    [SerializeField]
    public GameObject WeaponGrid;
    [SerializeField]
    public GameObject DecorationGrid;
    [SerializeField]
    public GameObject Star;
    [SerializeField]
    public GameObject StarParent;

    #endregion



    #region 宝石镶嵌板

    /// <summary>
    /// GemSlots, GemIcons, GemAtts and GemUnloadLabel are parallel arrays indexed by slot location
    /// 0 to 3, the same index RefreshSlot receives.
    /// </summary>
    [SerializeField]
    public GameObject[] GemSlots;
    [SerializeField]
    public GameObject[] GemIcons;
    [SerializeField]
    public UILabel[] GemAtts;
    [SerializeField]
    public UILabel[] GemUnloadLabel;

    #endregion



    //Effect
    public GameObject effect;
    /// <summary>
    /// Filled in Start from every particle system under effect; OnInlaySuccess relies on Start
    /// having run first.
    /// </summary>
    private ParticleSystem[] effectlist;
    /// <summary>
    /// Id of the equipment last picked in ChooseEquip; reset to 0 on enable and disable, and sent
    /// to the active grid by RefreshSelected.
    /// </summary>
    private long currTargetID;


    void Start()
    {
        //effect上挂载的所有特效
        effectlist = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < effectlist.Length; i++)
        {
            // Stopped here so the effects stay idle until OnInlaySuccess restarts them.
            effectlist[i].Stop();
        }
    }
    void OnEnable()
    {
        currTargetID = 0;
    }

    void OnDisable()
    {
        currTargetID = 0;
        // Besides this panel's own id, the static EquipItem.currentEquipId is reset as well, since
        // it is shared state outside this instance.
        EquipItem.currentEquipId = 0;
    }

    //更新装备的信息，存在于信息面板上
    public void UpdateItem(PBViewEquip item)
    {
        // Entries are gathered from all four tabs, not just the visible one, so every tab holding
        // an entry for this equipment gets refreshed.
        List<EquipItem> temp = new List<EquipItem>();

        temp.AddRange(AllGrid.GetAllComponentsInChildren<EquipItem>());
        temp.AddRange(WeaponGrid.GetAllComponentsInChildren<EquipItem>());
        temp.AddRange(ArmorGrid.GetAllComponentsInChildren<EquipItem>());
        temp.AddRange(DecorationGrid.GetAllComponentsInChildren<EquipItem>());


        foreach (EquipItem equipItem in temp)
        {
            // Entries without a gameItem are skipped; a match on Equip.id gets a fresh UIGameItem
            // wrapping the updated equipment.
            if (equipItem.gameItem != null && equipItem.gameItem.Equip.id == item.id)
            {
                equipItem.UpdateItem(new UIGameItem(item, 0));
            }
        }
    }

    #region 镶嵌保存状态

    public void OnInlaySuccess(PBViewEquip item)
    {
        // List entries are refreshed before InitUI redraws the detail panel and gem slots from the
        // same updated data.
        UpdateItem(item);
        InitUI(item);

        //播放成功的镶嵌特效
        for (int i = 0; i < effectlist.Length; i++)
        {
            // Simulate(0) with its default restart rewinds each system, so a second inlay replays
            // the effect from the start instead of continuing a running one.
            effectlist[i].Simulate(0.0f);
            effectlist[i].Play();
        }
        UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_875"));
    }
    //摘除后保存状态
    public void OnUnInlaySuccess(PBViewEquip item)
    {
        UpdateItem(item);
        InitUI(item);
    }

    #endregion

    #region 装备信息绘制

    void RefreshIcon(string icon, string namedId, int quality)
    {
        // Each widget is optional: a null reference just skips its part.
        if (null != Icon)
        {
            Icon.spriteName = icon;
        }


        if (null != IconBackGound)
        {
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(quality);
        }
        if (null != IconBackGoundTex)
        {
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(quality);
        }

        if (null != EquipName)
        {
            Color bgColor = Color.white;
            // Qualities 1 to 5 pick a name color, with 4 and 5 sharing one; any other value keeps
            // Color.white.
            switch (quality)
            {
                case 1:
                    {
                        bgColor = new Color(1.0f, 1.0f, 1.0f);
                    }
                    break;
                case 2:
                    {
                        bgColor = new Color(111.0f / 255, 225.0f / 255.0f, 93.0f / 255);
                    }
                    break;
                case 3:
                    {
                        bgColor = new Color(40.0f / 255, 169.0f / 255.0f, 225.0f / 255);
                    }
                    break;
                case 4:
                case 5:
                    {
                        bgColor = new Color(188.0f / 255, 43.0f / 255.0f, 1f);
                        break;
                    }
            }
            // A null namedId clears the name; otherwise it is a text key resolved through TextMgr.
            EquipName.text = namedId == null ? string.Empty : App.Instance.TextMgr.GetMutiText(namedId);
            EquipName.color = bgColor;
        }
    }

    #endregion


    #region 装备列表

    /// <summary>
    /// 初始化装备列表
    /// </summary>
    public void InitAllTables()
    {
        // Builds the current tab, then passes null to InitUI, which hides the slots, stars and
        // icon background and shows MainDesc instead of a selected item.
        BuildOrShowTargetTable();
        //重新显示装备数据
        InitUI(null);
    }

    /// <summary>
    /// 构建或者显示某一个TAB中的装备列表
    /// </summary>
    public void BuildOrShowTargetTable()
    {
        DataSysItem item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        // The bag list is rebuilt before any list is read, so the tab reflects current bag
        // contents.
        item.ReBuildBagList();
        // The Armor tab shows helmets and armor together; this combined list is built whichever
        // tab is on.
        List<UIGameItem> temp = new List<UIGameItem>();
        temp.AddRange(item.GetHelmetList());
        temp.AddRange(item.GetArmorList());

        // Only the first toggle found on, in All, Weapon, Armor, Decoration order, is rebuilt; if
        // none is on, nothing is built.
        if (AllToggle.value)
        {
            BuildTable(item.GetEquipList(), AllGrid, AllListPopulator);
        }
        else if (WeaponToggle.value)
        {
            BuildTable(item.GetWeaponList(), WeaponGrid, WeaponListPopulator);
        }
        else if (ArmorToggle.value)
        {
            BuildTable(temp, ArmorGrid, ArmorListPopulator);
        }
        else if (DecorationToggle.value)
        {
            BuildTable(item.GetDecorationList(), DecorationGrid, DecorationListPopulator);
        }
    }

    /// <summary>
    /// 将所有的Table打开
    /// </summary>
    public void EnableAllTable()
    {
        // Activates each grid's parent, the object that also carries the tab's UIScrollView, so
        // all four panels become active.
        AllGrid.transform.parent.gameObject.SetActive(true);
        WeaponGrid.transform.parent.gameObject.SetActive(true);
        ArmorGrid.transform.parent.gameObject.SetActive(true);
        DecorationGrid.transform.parent.gameObject.SetActive(true);
    }

    //停用未使用的功能
    private void RealHideFunction()
    {
        if (!AllToggle.value)
            AllToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        if (!WeaponToggle.value)
            WeaponToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        if (!ArmorToggle.value)
            ArmorToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        if (!DecorationToggle.value)
            DecorationToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);

    }

    //隐藏另外的功能来源
    private void HideOtherTable()
    {
        Invoke("RealHideFunction", 0.1f);
    }

    /// <summary>
    /// 构建表格
    /// </summary>
    /// <param name="itemList"></param>
    /// <param name="go"></param>
    private void BuildTable(List<UIGameItem> itemList, GameObject go, InfiniteListPopulator listPopulator)
    {
        // Existing entries under the grid are cleared before InitTableView repopulates it.
        go.transform.DeactivateChildren();
        go.transform.DestroyChildren();

        // Sorts the passed list in place with DefaultComparator.
        itemList.Sort(DefaultComparator);


        // InitTableView takes a non-generic ArrayList, so the typed items are copied into one;
        // currentId stays 0.
        System.Collections.ArrayList datas = new System.Collections.ArrayList();
        int currentId = 0;


        for (int i = 0; i < itemList.Count; i++)
        {
            datas.Add(itemList[i]);
        }

        listPopulator.InitTableView(datas, null, currentId);
        // With fewer than 4 items the scroll view is turned off and its parent snapped back to the
        // origin, so a short list sits at rest and cannot be scrolled; 4 or more turns scrolling
        // back on.
        if (itemList.Count < 4)
        {
            go.transform.parent.GetComponent<UIScrollView>().enabled = false;
            go.transform.parent.transform.localPosition = Vector3.zero;
        }
        else
        {
            go.transform.parent.GetComponent<UIScrollView>().enabled = true;
        }
    }

    #endregion



    //创建默认的比较器
    private int DefaultComparator(UIGameItem item1, UIGameItem item2)
    {
        // Orders descending by Equip.heroId, then Quality, then Equip.level, because a return of 1
        // puts item1 after item2. Example: heroId 0 against 3 gives 1, so the item with heroId 3
        // comes first; equal heroId with quality 4 against 2 gives -1, so item1 stays ahead.
        if (item1.Quality == item2.Quality && item1.Equip.level == item2.Equip.level && item1.Equip.heroId == item2.Equip.heroId)
        {
            return 0;
        }
        else
        {
            return (item1.Equip.heroId < item2.Equip.heroId
                || (item1.Equip.heroId == item2.Equip.heroId && item1.Quality < item2.Quality) || (item1.Equip.heroId == item2.Equip.heroId
                    && item1.Quality == item2.Quality && item1.Equip.level < item2.Equip.level)) ? 1 : -1;
        }
    }

    /// <summary>
    /// 清除表格现有的内容
    /// </summary>
    /// <param name="gameObject"></param>
    private void ClearTableContent(GameObject gameObject)
    {
        Transform[] transform_Child = gameObject.GetComponentsInChildren<Transform>();

        //摧毁每一个子对象
        foreach (Transform child in transform_Child)
        {
            //不能摧毁自己
            if (child.gameObject == gameObject)
            {
                continue;
            }
            GameObject.Destroy(child.gameObject);
        }


        //当组件位置改变后 置顶
        gameObject.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    #region 装备属性面板绘制

    //根据装备状态刷新显示信息
    private void InitUI(PBViewEquip pBViewEquip)
    {
        // Null clears the panel: every slot gets gid -1, which RefreshSlot treats as hidden, and
        // RefreshStar(-1) matches no case, so it only removes the old stars.
        if (pBViewEquip == null)
        {
            RefreshSlot(0, -1, 0);
            RefreshSlot(1, -1, 0);
            RefreshSlot(2, -1, 0);
            RefreshSlot(3, -1, 0);
            Level.text = string.Empty;
            RefreshStar(-1);
            IconBackGound.gameObject.SetActive(false);
            MainDesc.SetActive(true);
        }
        else
        {
            IconBackGound.gameObject.SetActive(true);
            MainDesc.SetActive(false);
            PBEquipConf pBEquipConf = App.Instance.configMgr.GetEquipConf(pBViewEquip.gid);

            RefreshIcon(pBEquipConf.icon, pBEquipConf.nameId, pBEquipConf.quality);
            Desc.text = App.Instance.TextMgr.GetMutiText(pBEquipConf.information);
            // The stored level is zero-based: level 0 shows as Lv.1.
            Level.text = "Lv."+(pBViewEquip.level + 1).ToString();

            RefreshStar(pBEquipConf.quality);

            // Each slot's gid is passed through unchanged, so -1 hides a slot, 0 shows it empty
            // and any other value is looked up as a gem config.
            RefreshSlot(0, pBViewEquip.slot0Gid, pBViewEquip.slot0Level);
            RefreshSlot(1, pBViewEquip.slot1Gid, pBViewEquip.slot1Level);
            RefreshSlot(2, pBViewEquip.slot2Gid, pBViewEquip.slot2Level);
            RefreshSlot(3, pBViewEquip.slot3Gid, pBViewEquip.slot3Level);
        }
    }


    //刷新星星
    private void RefreshStar(int quality)
    {
        // Old stars are removed first so repeated redraws do not stack them.
        Radical.DestroyChildren(StarParent.transform);

        // Qualities 1, 2 and 3 add 2, 3 and 4 stars, and 4 and 5 both add 5; offsets step by 20
        // and center on 0, so quality 2 gives -20, 0 and 20.
        switch (quality)
        {
            case 1:
                {
                    AddStar(new Vector3(-10, 0, 0));
                    AddStar(new Vector3(10, 0, 0));
                }
                break;
            case 2:
                {
                    AddStar(new Vector3(-20, 0, 0));
                    AddStar(new Vector3(0, 0, 0));
                    AddStar(new Vector3(20, 0, 0));
                }
                break;
            case 3:
                {
                    AddStar(new Vector3(-30, 0, 0));
                    AddStar(new Vector3(-10, 0, 0));
                    AddStar(new Vector3(10, 0, 0));
                    AddStar(new Vector3(30, 0, 0));
                }
                break;
            case 4:
            case 5:
                {
                    AddStar(new Vector3(-40, 0, 0));
                    AddStar(new Vector3(-20, 0, 0));
                    AddStar(new Vector3(0, 0, 0));
                    AddStar(new Vector3(20, 0, 0));
                    AddStar(new Vector3(40, 0, 0));
                }
                break;
        }
    }

    //添加星星了
    private void AddStar(Vector3 pos)
    {
        GameObject go = GameObject.Instantiate(Star) as GameObject;
        go.SetActive(true);
        go.transform.parent = StarParent.transform;
        // localScale is reset after parenting because assigning transform.parent keeps the copy's
        // world scale.
        go.transform.localScale = Vector3.one;
        // Only x is scaled, by GameItem.scale times 2; for example, with coe 1 the offset -40
        // becomes -80.
        go.transform.localPosition = new Vector3(pos.x * GameItem.scale* 2, pos.y, pos.z);
    }

    /// <summary>
    /// 刷新指定角标的数据
    /// </summary>
    /// <param name="location"></param>
    public void RefreshSlot(int location, int gid, int level)
    {
        // gid -1 means the slot does not exist: the slot object is hidden and its attribute text
        // and unload label cleared.
        if (gid == -1)//原石无
        {
            GemAtts[location].text = string.Empty;
            GemUnloadLabel[location].gameObject.SetActive(false);

            GemSlots[location].SetActive(false);
        }
        else if (gid == 0)//尚未镶嵌的状态
        {
            // gid 0 is an open slot: it is shown with the unload label, no icon and no attribute
            // text.
            GemSlots[location].SetActive(true);
            GemIcons[location].SetActive(false);
            GemUnloadLabel[location].gameObject.SetActive(true);
            GemAtts[location].text = string.Empty;
        }
        else
        {
            // The slot is shown before the lookups, so if either lookup returns null it stays
            // visible with whatever icon and text it had before.
            GemSlots[location].SetActive(true);

            PBGemConf gemConf = App.Instance.configMgr.GetGemConf(gid);
            if (gemConf == null)
            {
                return;
            }
            // level is used directly as a zero-based index into gemConf.levels.
            PBGemLevelConf levelConf = gemConf.levels[level];
            if (levelConf == null)
            {
                return;
            }
            //不为空 展示
            GemIcons[location].SetActive(true);
            GemIcons[location].GetComponent<UISprite>().spriteName = levelConf.icon;

            GemUnloadLabel[location].gameObject.SetActive(false);
            // Percentage abilities are stored in hundredths, so abilityValue 250 shows as 2.5%;
            // other types print the raw value after the attribute name and " + ".
            GemAtts[location].text = AttributeNameMap.Instance.GetAttrString(gemConf.ablility) + " + " + (DataSysUser.IsAbilityTypePercentageShow(gemConf.ablility) ? (levelConf.abilityValue / 100f).ToString() + "%" : levelConf.abilityValue.ToString());
        }

    }

    #endregion


    #region 宝石镶嵌

    public void GemInlay(int location)
    {
        // Reads the static EquipInlayFrame.viewEquip, which ChooseEquip sets, so an equipment must
        // be chosen before this runs.
        DataSysItem item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        item.ReBuildBagList();
        List<UIGameItem> temp = item.GetGemList();


        // currentGid is the target slot's gem and gidList holds the other three slots' gids; a
        // location outside 0 to 3 leaves currentGid 0 and gidList empty.
        int currentGid = 0;
        List<int> gidList = new List<int>();
        if (location == 0)
        {
            currentGid = EquipInlayFrame.viewEquip.slot0Gid;
            gidList.Add(EquipInlayFrame.viewEquip.slot1Gid);
            gidList.Add(EquipInlayFrame.viewEquip.slot2Gid);
            gidList.Add(EquipInlayFrame.viewEquip.slot3Gid);
        }
        else if (location == 1)
        {
            currentGid = EquipInlayFrame.viewEquip.slot1Gid;
            gidList.Add(EquipInlayFrame.viewEquip.slot0Gid);
            gidList.Add(EquipInlayFrame.viewEquip.slot2Gid);
            gidList.Add(EquipInlayFrame.viewEquip.slot3Gid);
        }
        else if (location == 2)
        {
            currentGid = EquipInlayFrame.viewEquip.slot2Gid;
            gidList.Add(EquipInlayFrame.viewEquip.slot0Gid);
            gidList.Add(EquipInlayFrame.viewEquip.slot1Gid);
            gidList.Add(EquipInlayFrame.viewEquip.slot3Gid);
        }
        else if (location == 3)
        {
            currentGid = EquipInlayFrame.viewEquip.slot3Gid;
            gidList.Add(EquipInlayFrame.viewEquip.slot0Gid);
            gidList.Add(EquipInlayFrame.viewEquip.slot1Gid);
            gidList.Add(EquipInlayFrame.viewEquip.slot2Gid);
        }

        // The chooser opens if some bag gem has a gid not set in another slot, or if the target
        // slot already holds a gem (currentGid above 0). Example: the bag holds only gid 7, slot 1
        // holds 7 and slot 0 is empty, so location 0 finds no other gem and shows the toast.
        if (temp.Count != 0)
        {
            //是否存在其他角标未镶嵌的宝石种类
            bool hasOtherGem = false;
            foreach (UIGameItem gem in temp)
            {
                if (!gidList.Contains(gem.Gem.gid))
                {
                    hasOtherGem = true;
                }
            }
            if (!hasOtherGem && currentGid <= 0)
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("gem_inlay_no_gem"));
                return;
            }
        }

        // With an empty bag the chooser still opens when the target slot already holds a gem.
        if (temp.Count == 0 && currentGid <= 0)//当前没有镶嵌任何宝石且宝石的数量为0
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("gem_inlay_no_gem"));
            return;
        }

        // Static fields carry the equipment, the source frame and the slot index over to
        // GemChooseFrame before it is activated.
        GemChooseFrame.curEquip = EquipInlayFrame.viewEquip;
        GemChooseFrame.filterType = GUIFrameID.EquipInlay;
        GemChooseFrame.selectIndex = location;


        //打开镶嵌选择
        App.Instance.GUIFrameMgr.Active(GUIFrameID.GemChoose);
    }

    #endregion




    #region 回调函数

    public void ChooseEquip(EquipItem equipItem)
    {
        // The id is stored first so RefreshSelected broadcasts the new choice; the equipment is
        // then kept in EquipInlayFrame.viewEquip for GemInlay and drawn by InitUI.
        currTargetID = equipItem.gameItem.Equip.id;
        RefreshSelected();

        //保留此次选中装备的信息
        EquipInlayFrame.viewEquip = equipItem.gameItem.Equip;
        InitUI(equipItem.gameItem.Equip);

    }

    /// <summary>
    /// 刷新ID匹配的探索
    /// </summary>
    public void RefreshSelected()
    {
        // Sends SelectEquip with currTargetID to every object under the active tab's grid;
        // BroadcastMessage calls that method on each component that defines it, and inactive tabs
        // are not told.
        if (AllToggle.value)
        {
            AllGrid.BroadcastMessage("SelectEquip", currTargetID);
        }
        else if (WeaponToggle.value)
        {
            WeaponGrid.BroadcastMessage("SelectEquip", currTargetID);
        }
        else if (ArmorToggle.value)
        {
            ArmorGrid.BroadcastMessage("SelectEquip", currTargetID);
        }
        else if (DecorationToggle.value)
        {
            DecorationGrid.BroadcastMessage("SelectEquip", currTargetID);
        }
    }

    public void CloseUI()
    {
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EquipInlay);
    }

    #endregion
}
