/*
 * Builds the sacrifice picker for the hero altar: one cloned item per altar hero and per soul
 * fragment, each sorted by its own order. Every clone is stored in dicItems against its data
 * object, so the selection pass can match items to HeroAltarFrame.m_selectedIcons by value.
 * InitFrame runs the steps in order: destroy the old clones, build heroes, build souls, mark the
 * selection, then show the selected count. Marking has to come after building, because it only
 * reaches items already in dicItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using proto = com.zenmera.highlordserver.proto;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class HeroAltarChooseFrameWrapper : MonoBehaviour
{
    public UILabel LabelChooseNumber;
    public UIGrid GridHero;
    public UIGrid GridSoul;
    public GameObject GOHero;
    public GameObject GOSoul;

    /// <summary>
    /// Maps each hero or fragment data object to its cloned item; Add throws if the same object is
    /// added twice, which is why the map is cleared before a rebuild.
    /// </summary>
    private Dictionary<ProtoBuf.IExtensible, GameObject> dicItems = new Dictionary<ProtoBuf.IExtensible, GameObject>();

    private static Action<GameObject> OnItemBack;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ClearAllItems()
    {
        // Copies the values to a list before destroying the items, then empties the map so stale
        // entries are not marked or destroyed again.
        dicItems.Values.ToList().ForEach((a) => { 
            Destroy(a);
            return; 
        });
        dicItems.Clear();
    }


    private void InitHeroList()
    {
        List<proto.view.PBViewHero> heroList = HeroAltarFrame.Instance.GetAltarHeroList();

        //custom comparison
        heroList.Sort(DefaultHeroComparison);
        for (int i = 0; i < heroList.Count; i++)
        {

            proto.view.PBViewHero data = heroList[i];
            // Clones the inactive template next to itself, so the copy lands in the same grid and
            // takes its local transform from ResetLocalTRS.
            GameObject item = GameObject.Instantiate(GOHero) as GameObject;
            item.SetActive(true);
            item.transform.parent = GOHero.transform.parent;
            item.transform.ResetLocalTRS();

            dicItems.Add(data, item);
            HeroChooseItem wrapper = item.GetComponent<HeroChooseItem>();
            wrapper.type = HeroChooseItem.ImageTypeAltarCloud;
            wrapper.InitHeroChooseItem(data);
        }
        // Asks the grid to lay out the new children and moves the parent scroll view back to its
        // start; the grid's parent must carry a UIScrollView.
        GridHero.repositionNow = true;

        UIScrollView scrollView = GridHero.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// 默认英雄排序，品质高 -》星级低 -》gid大
    /// </summary>
    private int DefaultHeroComparison(proto.view.PBViewHero left, proto.view.PBViewHero right)
    {
        // Both configs are fetched before the equality test, so even comparing an item with itself
        // does two lookups.
        proto.config.PBWarriorConf _leftWarriorConf = App.Instance.configMgr.GetWarriorConf(left.gid, left.level);
        proto.config.PBWarriorConf _rightWarriorConf = App.Instance.configMgr.GetWarriorConf(right.gid, right.level);

        if (left == right)
        {
            return 0;
        }

        // Returning 1 puts left after right, so higher quality comes first, then fewer stars, then
        // the larger gid; for example quality 3 sorts ahead of quality 2.
        if (_leftWarriorConf.hero.quality < _rightWarriorConf.hero.quality ||
            (_leftWarriorConf.hero.quality == _rightWarriorConf.hero.quality && left.star > right.star) ||
            (_leftWarriorConf.hero.quality == _rightWarriorConf.hero.quality && left.star == right.star && left.gid < right.gid))
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// 默认碎片排序，品质低 -》碎片多 -》gid大
    /// </summary>
    private int DefaultSoulComparison(proto.view.PBViewSoulFragment left, proto.view.PBViewSoulFragment right)
    {
        proto.config.PBSoulFragmentConf _leftSoulFragmentConf = App.Instance.configMgr.GetSoulConf(left.gid);
        proto.config.PBSoulFragmentConf _rightSoulFragmentConf = App.Instance.configMgr.GetSoulConf(right.gid);

        if (left == right)
        {
            return 0;
        }

        // Returning 1 puts left after right, so lower quality comes first, then the larger stack,
        // then the larger gid.
        if (_leftSoulFragmentConf.quality > _rightSoulFragmentConf.quality ||
            (_leftSoulFragmentConf.quality == _rightSoulFragmentConf.quality && left.count < right.count) ||
            (_leftSoulFragmentConf.quality == _rightSoulFragmentConf.quality && left.count == right.count && left.gid < right.gid))
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    private void InitSoulList()
    {
        List<proto.view.PBViewSoulFragment> fragmentData = HeroAltarFrame.Instance.GetAltarSoulList();

        //custom comparison
        fragmentData.Sort(DefaultSoulComparison);

        for (int i = 0; i < fragmentData.Count; i++)
        {

            proto.view.PBViewSoulFragment data = fragmentData[i];
            GameObject item = GameObject.Instantiate(GOSoul) as GameObject;
            item.SetActive(true);
            item.transform.parent = GOSoul.transform.parent;
            item.transform.ResetLocalTRS();

            dicItems.Add(data, item);
            HeroChooseItem wrapper = item.GetComponent<HeroChooseItem>();
            wrapper.type = HeroChooseItem.ImageTypeAltarMaterial;
            wrapper.InitHeroChooseItem(fragmentData[i]);
            // Soul items also show their owned count for the fragment gid.
            wrapper.SoulNumberSet(data.gid, data.count);
        }

        GridSoul.repositionNow = true;

        UIScrollView scrollView = GridSoul.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
    }

    private void SetSelected()
    {
        Dictionary<int, ProtoBuf.IExtensible> sacrifice = HeroAltarFrame.Instance.m_selectedIcons;
        foreach (KeyValuePair<ProtoBuf.IExtensible, GameObject> pair in dicItems)
        {
            ProtoBuf.IExtensible data = pair.Key;
            GameObject item = pair.Value;
            HeroChooseItem wrapper = item.GetComponent<HeroChooseItem>();
            // Marks an item as selected when its data object is any value in the altar's slot map,
            // whatever slot it occupies.
            wrapper.SetSelected(sacrifice.ContainsValue(data));
        }
    }

    private void SetSelectedNumber()
    {
        int number = HeroAltarFrame.Instance.m_selectedIcons.Count;
        // Shown as selected over needed, for example "3/6".
        LabelChooseNumber.text = number.ToString() + "/" + HeroAltarFrame.s_needNum;
    }

    private void InitFrame()
    {
        ClearAllItems();
        InitHeroList();
        InitSoulList();
        SetSelected();
        SetSelectedNumber();
    }
}
