/*
 * Runs the hero altar screen: six sacrifice slots, one reset slot, and two particle effects. Slot
 * clicks open the picker, and a click on the reset slot opens the hero chooser in reset mode.
 * Selections are held in HeroAltarFrame.m_selectedIcons and m_soulCount, keyed by slot index.
 * ManualSelectedAltar redraws the slots from those maps. AutoSelectAltar rebuilds both maps from
 * the player's low-quality heroes and fragments. Each slot is drawn through its LotteryItem by
 * passing it a reward built from the hero's or fragment's gid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using proto = com.zenmera.highlordserver.proto;
using proto_config = com.zenmera.highlordserver.proto.config;
using proto_view = com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.UI.Utils;

public class HeroAltarFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Number of sacrifice slots; it has to match the six slot objects added in Awake, because slot
    /// indices 0 to 5 are used to index allGOHera.
    /// </summary>
    private const int BumpCount = 6;

    public UILabel LabelResetCost;
    public GameObject GOHero0;
    public GameObject GOHero1;
    public GameObject GOHero2;
    public GameObject GOHero3;
    public GameObject GOHero4;
    public GameObject GOHero5;
    public GameObject GOHeroReset;

    public GameObject effect;
    public GameObject effectXianJi;

    private ParticleSystem[] _ptcs;
    private ParticleSystem[] _ptcsFengXian;

    /// <summary>
    /// Slots in display order, so list index i is the slot key used in m_selectedIcons and
    /// m_soulCount.
    /// </summary>
    private List<GameObject> allGOHera = new List<GameObject>();

    void Awake()
    {
        allGOHera.Add(GOHero0);
        allGOHera.Add(GOHero1);
        allGOHera.Add(GOHero2);
        allGOHera.Add(GOHero3);
        allGOHera.Add(GOHero4);
        allGOHera.Add(GOHero5);

        // Every sacrifice slot shares one handler, so the clicked slot does not decide what the
        // picker shows.
        allGOHera.ForEach((a) => { UIEventListener.Get(a).onClick = OnIconClick; return; });
        UIEventListener.Get(GOHeroReset).onClick = OnResetIconClick;
    }

    void Start()
    {
        // Stops every particle system in the effect at start, so the effects play only when
        // PlayEffect or PlayFengXianEffect starts them.
        _ptcs = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < _ptcs.Length; i++)
        {
            _ptcs[i].Stop();
        }

        _ptcsFengXian = effectXianJi.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < _ptcsFengXian.Length; i++)
        {
            _ptcsFengXian[i].Stop();
        }
    }

    private void OnResetIconClick(GameObject go)
    {
        // The reset chooser opens only when some hero qualifies for reset; otherwise a toast is
        // shown.
        if (HeroChooseFrame.Instance.HasSatisfyResetHero())
        {
            HeroChooseFrame.Instance.ChooseType = HeroChooseFrame.RESET_CHOOSE;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroChoose);
        }
        else
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_749"));
        }
    }

    private void OnIconClick(GameObject bt)
    {
        List<proto.view.PBViewHero> heroList = HeroAltarFrame.Instance.GetAltarHeroList();
        List<proto.view.PBViewSoulFragment> soulList = HeroAltarFrame.Instance.GetAltarSoulList();

        // The picker opens only when at least one altar hero or fragment exists.
        if (heroList.Count == 0 && soulList.Count == 0)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_750"));
            return;
        }

        HeroAltarChooseFrame.instance.ShowFrame();
    }
    /// <summary>
    /// 0.15秒后打开秘密商店
    /// </summary>
    private void ShowMysteryShop()
    {
        // Invoke looks the method up by its name string, so renaming LaterShowMysteryShop means
        // changing this string too.
        Invoke("LaterShowMysteryShop", 0.15f);
    }
    /// <summary>
    /// 打开秘密商店
    /// </summary>
    private void LaterShowMysteryShop()
    {
        MysteryShopFrame.mThis.ShowMysteryShopFrame();
    }

    private void SetFrameIconVisible(GameObject go, bool status)
    {
        // Expects each slot to have a child named "spriteFrameIcon"; the same holds for
        // "spritePlus" below.
        go.transform.FindChild("spriteFrameIcon").gameObject.SetActive(status);
    }

    private void SetPlusIconVisible(GameObject go, bool status)
    {
        go.transform.FindChild("spritePlus").gameObject.SetActive(status);
    }


    private void SetSingleItem(int pos, ProtoBuf.IExtensible data, int number)
    {
        GameObject current = allGOHera[pos].gameObject;
        SetPlusIconVisible(current, false);
        SetFrameIconVisible(current, true);
        LotteryItem wrapper = current.GetComponent<LotteryItem>();
        proto_view.PBViewReward reward = new proto_view.PBViewReward();
        // The reward type carries the gid, and only fragments carry a count; a hero reward leaves
        // the count unset.
        if (data is proto_view.PBViewHero)
        {
            reward.type = (data as proto_view.PBViewHero).gid;
        }
        else if (data is proto_view.PBViewSoulFragment)
        {
            reward.type = (data as proto_view.PBViewSoulFragment).gid;
            reward.count = number;
        }
        wrapper.RefreshRewardItem(reward);
        if (data is proto_view.PBViewSoulFragment)
        {
            wrapper.IconSoulFlag.gameObject.SetActive(true);
            wrapper.NumText.text = number.ToString();
        }
        else if (data is proto_view.PBViewHero)
        {
            wrapper.NumText.text = string.Empty;
        }
    }

    private void PlayEffect()
    {
        for (int i = 0; i < _ptcs.Length; i++)
        {
            // Simulate(0) puts each system back to time zero before Play, so the effect restarts
            // from its beginning each time.
            _ptcs[i].Simulate(0);
            _ptcs[i].Play();
        }
    }

    private void PlayFengXianEffect()
    {
        for (int i = 0; i < _ptcsFengXian.Length; i++)
        {
            _ptcsFengXian[i].Simulate(0);
            _ptcsFengXian[i].Play();
        }
    }

    private void SetResetCost(proto_view.PBViewHero hero)
    {
        if(hero == null)
        {
            // With no hero in the reset slot the cost shows 0; otherwise it shows the altar's
            // current reset cost.
            LabelResetCost.text = "0";
        }
        else
        {
            LabelResetCost.text = HeroAltarFrame.Instance.GetResetCost().ToString();
        }
    }

    private void ClearResetHero()
    {
        ResetHeroItem(GOHeroReset);
        SetResetCost(null);
    }

    private void SetResetHero(proto_view.PBViewHero data)
    {
        // Clears the reset slot first, so passing null leaves it empty without a cost update.
        ResetHeroItem(GOHeroReset);

        if (data != null)
        {
            LotteryItem wrapper = GOHeroReset.GetComponent<LotteryItem>();
            proto_view.PBViewReward rewardData = new proto_view.PBViewReward();
            rewardData.type = data.gid;
            wrapper.RefreshRewardItem(rewardData);
            wrapper.NumText.text = string.Empty;
            SetPlusIconVisible(GOHeroReset, false);
            SetFrameIconVisible(GOHeroReset, true);
            SetResetCost(data);
        }
    }

    private void ResetSacrificeUI()
    {
        for (int i = 0; i < BumpCount; i++)
        {
            GameObject child = allGOHera[i];
            ResetHeroItem(child);
            // Sets the icon states again, because ResetHeroItem changes nothing when a slot has no
            // LotteryItem.
            SetPlusIconVisible(child, true);
            SetFrameIconVisible(child, false);
        }
    }

    private void ResetHeroItem(GameObject go)
    {

        LotteryItem wrapper = go.GetComponent<LotteryItem>();
        if (wrapper != null)
        {
            wrapper.ClearItemInfoForAltar();
            wrapper.Icon.color = UIUtils.CavanShine;
            wrapper.Icon.spriteName = "icon_unlock";
            wrapper.IconBackGound.color = UIUtils.CavanShine;
            wrapper.IconBackGound.spriteName = "button_frame";
            SetPlusIconVisible(go, true);
            SetFrameIconVisible(go, false);
        }
    }

    private List<ProtoBuf.IExtensible> GetAutoSelectedList()
    {
        List<ProtoBuf.IExtensible> DataList = new List<ProtoBuf.IExtensible>(); 
        DataSysWarrior DataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        Dictionary<long, proto_view.PBViewHero> heroDic = DataSys.GetHeroDic();
        foreach (proto_view.PBViewHero hero in heroDic.Values)
        {
            proto_config.PBWarriorConf config = App.Instance.configMgr.GetWarriorConf(hero.gid, hero.star);
            // Only untouched heroes qualify: blue quality or lower, zero stars, level 0 and in the
            // normal state.
            if(config.hero.quality <= (int)BattleHeroQuality.BattleHeroQualityBlue && hero.star == 0 && hero.level == 0 && hero.heroState == (int)HeroStatus.Normal)
            {
                DataList.Add(hero);
            }
        }

        Dictionary<int, proto_view.PBViewSoulFragment> soulDic = DataSys.GetSoulDic();
        foreach (proto_view.PBViewSoulFragment soul in soulDic.Values)
        {
            proto_config.PBSoulFragmentConf config = App.Instance.configMgr.GetSoulConf(soul.gid);
            // Fragments are filtered by quality only, so any owned blue-or-lower fragment
            // qualifies whatever its count.
            if (config.quality <= (int)BattleHeroQuality.BattleHeroQualityBlue)
            {
                DataList.Add(soul);
            }
        }

        DataList.Sort(AutoComparison);
        return DataList;
    }

    private int GetQuality(ProtoBuf.IExtensible ipack)
    {
        int quality = -1;
        // Anything that is not a hero is handled as a soul fragment.
        if(ipack is proto_view.PBViewHero)
        {
            proto_view.PBViewHero hero = ipack as proto_view.PBViewHero;
            proto_config.PBWarriorConf config = App.Instance.configMgr.GetWarriorConf(hero.gid, hero.star);
            quality = config.hero.quality;
        }
        else
        {
            proto_view.PBViewSoulFragment soul = ipack as proto_view.PBViewSoulFragment;
            proto_config.PBSoulFragmentConf config = App.Instance.configMgr.GetSoulConf(soul.gid);
            quality = config.quality;
        }
        return quality;
    }

    private int AutoComparison(ProtoBuf.IExtensible left, ProtoBuf.IExtensible right)
    {
        if (left == right)
        {
            return 0;
        }

        int lQuality = GetQuality(left);
        int rQuality = GetQuality(right);

        // Orders by quality from low to high; at equal quality a fragment comes before a hero,
        // because 1 for a hero sorts after 0.
        int lIsHero = left is proto_view.PBViewHero ? 1 : 0;
        int rIsHero = right is proto_view.PBViewHero ? 1 : 0;

        //score low =》score high
        if (lQuality < rQuality)
        {
            return -1;
        }
        else if (lQuality > rQuality)
        {
            return 1;
        }
        else if (lIsHero > rIsHero)
        {
            return 1;
        }
        else if (lIsHero < rIsHero)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public void ManualSelectedAltar()
    {
        ResetSacrificeUI();
        // Each selected slot reads its count at the same key in m_soulCount, so both maps must
        // hold the same keys, all within 0 to 5.
        foreach (KeyValuePair<int, ProtoBuf.IExtensible> pair in HeroAltarFrame.Instance.m_selectedIcons)
        {
            SetSingleItem(pair.Key, pair.Value, HeroAltarFrame.Instance.m_soulCount[pair.Key]);
        }
    }
    

    private void AutoSelectAltar()
    {
        ResetSacrificeUI();
        // Both maps are emptied before filling, so the Add calls below with keys 0 to count-1
        // cannot collide.
        HeroAltarFrame.Instance.m_selectedIcons.Clear();
        HeroAltarFrame.Instance.m_soulCount.Clear();

        List<ProtoBuf.IExtensible> sortedList = GetAutoSelectedList();
        if (sortedList.Count == 0)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_750"));
            return;
        }

        DataSysUser dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        // Fills at most six slots, taking the lowest quality first from the sorted list.
        int count = Mathf.Min(sortedList.Count, BumpCount);
        for (int i = 0; i < count; i++)
        {
            ProtoBuf.IExtensible ipack = sortedList[i];
            if(ipack is proto_view.PBViewHero)
            {
                HeroAltarFrame.Instance.m_selectedIcons.Add(i, ipack);
                // A hero always sacrifices one unit.
                HeroAltarFrame.Instance.m_soulCount.Add(i, 1);
                SetSingleItem(i, sortedList[i], 1);    
            }
            else if(ipack is proto_view.PBViewSoulFragment)
            {
                proto_view.PBViewSoulFragment soul = ipack as proto_view.PBViewSoulFragment;
                // Sacrifices the owned fragment count up to the NEED_SOUL_NUM limit; for example,
                // with a limit of 10 and 4 owned the slot takes 4.
                int sacrifice = Mathf.Min(HeroAltarFrame.NEED_SOUL_NUM, dataSys.GetSoulNumber(soul.gid));
                HeroAltarFrame.Instance.m_selectedIcons.Add(i, ipack);
                HeroAltarFrame.Instance.m_soulCount.Add(i, sacrifice);
                SetSingleItem(i, sortedList[i], sacrifice);  
            }         
        }
    }
}
