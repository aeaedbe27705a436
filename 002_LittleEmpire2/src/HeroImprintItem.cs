/*
 * Draws one soul-fragment card. InitImprintItem records the soul id, gives it to the TuPo button,
 * and builds the UI from warrior data and soul config: name, quality stars, count, icon, progress
 * toward recruitCost and the quality frame. isAlreadyHave is set only when no owned hero has the
 * recruit hero's gid and the count reaches recruitCost. Clicks do nothing until InitFunctionName
 * sets a message name. Without an ImprintNum label, a click sends that name with the id only when
 * isAlreadyHave. With the label, each click lowers the selected count by one, wraps it back to the
 * full count, and sends how many are taken. Optional widgets are null-checked, so one component
 * serves several layouts.
 */
using System;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;



public class HeroImprintItem : MonoBehaviour 
{

    /// <summary>
    /// The soul id passed to InitImprintItem. It is sent as IntParam in every click message.
    /// </summary>
    public int ID;

    public GameObject Name;
    public GameObject Quality;
    public GameObject StarGrid;
    public GameObject Star;
    public GameObject StarParent;
    public GameObject StarNew;
    public GameObject ImprintNum;
    public GameObject NeedNum;//需要多少碎片
    public GameObject TuPo;
    public GameObject Icon;
    public GameObject SoulToHero;
    public GameObject AlreadyHaveHero;
    public UILabel numOnBar;
    public UISprite SeletedTex;
    public ProgressBarView ProgressBar;
    /// <summary>
    /// The message name used for click messages. An empty name turns clicks into no-ops.
    /// </summary>
    string funcName;
    /// <summary>
    /// totalCount is the owned fragment count. selectedCount starts equal to it and is lowered by
    /// clicks.
    /// </summary>
    int totalCount;
    int selectedCount;
    /// <summary>
    /// This is true when the fragments are enough to recruit a hero that the user does not yet own.
    /// </summary>
    bool isAlreadyHave = false;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitFunctionName(string str)
    {
        funcName = str;
    }

    public void InitImprintItem(int cmd)
    {
        ID = cmd;
        if (null != TuPo)
        {
            // The break-through button carries the same soul id as this card.
            TuPo.GetComponent<QuickParamButton>()._int = cmd;
        }
        InitUIbysoulID(cmd);
    }

    void InitUIbysoulID(int cmd)
    {
        DataSysWarrior dataSysWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        // The owned heroes are reduced to a list of distinct gids, because several owned heroes
        // can share one gid.
        Dictionary<long, PBViewHero> dic = dataSysWarrior.GetHeroDic();
        List<int> haveHeroList = new List<int>();
        foreach(long key in dic.Keys)
        {
            if(!haveHeroList.Contains(dic[key].gid))
            {
                haveHeroList.Add(dic[key].gid);
            }
        }

        // The soul is fetched by the given id, and its gid picks the config.
        PBViewSoulFragment soulInfo = dataSysWarrior.GetSoul(cmd);
        PBSoulFragmentConf soulConf = App.Instance.configMgr.GetSoulConf(soulInfo.gid);

        Name.GetComponent<UILabel>().text = App.Instance.TextMgr.GetMutiText(soulConf.nameId);
        // The config quality gives quality + 1 stars. For example, quality 2 gives 3 stars.
        SetStars(soulConf.quality);
        if (null != ImprintNum)
        {
            ImprintNum.GetComponent<UILabel>().text = soulInfo.count.ToString();
        }
        Icon.GetComponent<UISprite>().spriteName = soulConf.icon;

        totalCount = soulInfo.count;
        // Both conditions are needed: the recruit hero is not owned and the count is at least
        // recruitCost.
        if (!haveHeroList.Contains(soulConf.recruitHeroId) && soulInfo.count >= soulConf.recruitCost)
        {
            isAlreadyHave = true;
        }
        else
        {
            isAlreadyHave = false;
        }
        int max = soulConf.recruitCost;
        // This is the fill fraction for the progress bar. For example, 30 / 50 gives 0.6, while 80
        // / 50 gives 1.6, which is clamped to 1 when shown.
        float scale = (float)totalCount / (float)max;
        //化灵界面
        if (null != numOnBar)
        {
            // There are three states. A recruitable card shows a ready text and the recruit
            // widget. An owned hero hides the bar and shows only the count. Anything else shows
            // "count / cost" with the bar.
            if (isAlreadyHave)//如果灵魂足够可合成
            {
                numOnBar.GetComponent<UILabel>().text = App.Instance.TextMgr.GetMutiText("text_521");
                if (null != ProgressBar)
                {
                    ProgressBar.gameObject.SetActive(true);
                    ProgressBar.SetProgress(scale < 1 ? scale : 1, 0);
                }
                AlreadyHaveHero.SetActive(false);
                SoulToHero.SetActive(true);
            }
            else//不可合成
            {
                if (haveHeroList.Contains(soulConf.recruitHeroId))
                {
                    numOnBar.GetComponent<UILabel>().text = totalCount.ToString();
                    if (null != ProgressBar)
                    {
                        ProgressBar.gameObject.SetActive(false);
                    }
                    AlreadyHaveHero.SetActive(true);
                }
                else
                {
                    numOnBar.GetComponent<UILabel>().text = totalCount.ToString()+" / "+max.ToString();
                    if (null != ProgressBar)
                    {
                        ProgressBar.gameObject.SetActive(true);
                        ProgressBar.SetProgress(scale < 1 ? scale : 1, 0);
                    }
                    AlreadyHaveHero.SetActive(false);
                }
                SoulToHero.SetActive(false);
            }
        }

        // The selection starts full, meaning nothing is taken yet.
        selectedCount = totalCount;
        UISprite qualitySprite = Quality.GetComponent<UISprite>();
        

        // Normal and Green share card_green, and Purple and Orange share card_purple. Any other
        // quality leaves the sprite unchanged.
        if (null != qualitySprite)
        {
            switch (soulConf.quality)
            {
                case (int)BattleHeroQuality.BattleHeroQualityNormal:
                    qualitySprite.spriteName = "card_green";
                    break;
                case (int)BattleHeroQuality.BattleHeroQualityGreen:
                    qualitySprite.spriteName = "card_green";
                    break;
                case (int)BattleHeroQuality.BattleHeroQualityBlue:
                    qualitySprite.spriteName = "card_blue";
                    break;
                case (int)BattleHeroQuality.BattleHeroQualityPurple:
                case (int)BattleHeroQuality.BattleHeroQualityOrange:
                    qualitySprite.spriteName = "card_purple";
                    break;
            }
        }
    }

    void OnClick()
    {
        if (string.IsNullOrEmpty(funcName))
        {
            return;
        }
        // Cards without a count label act as recruit buttons, and they respond only when
        // recruiting is possible.
        if (null == ImprintNum)
        {
            if (isAlreadyHave)
            {
                QuickParamMsg msg = new QuickParamMsg(funcName);
                msg.IntParam = ID;
                App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
            }
            return;
        }
        // Each click lowers the count by one and wraps to the full count after 0. For example,
        // with a total of 3 the clicks give 2, 1, 0, 3, 2.
        if (selectedCount > 0)
        {
            selectedCount--;
        }
        else
        {
            selectedCount = totalCount;
        }
        // The selection marker is shown only when all fragments are taken.
        if (selectedCount == 0)
        {
            SeletedTex.enabled = true;
        }
        else
        {
            SeletedTex.enabled = false;
        }
        ImprintNum.GetComponent<UILabel>().text = selectedCount.ToString();

        QuickParamMsg msg2 = new QuickParamMsg(funcName);
        msg2.IntParam = ID;
        // The amount taken, which is the total minus what remains. For example, with a total of 3
        // and 1 remaining this is 2.
        msg2.LongParam = totalCount - selectedCount;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg2);
    }


    /// <summary>
    /// Hides the template and adds `index` active copies under the grid, then asks the grid to lay
    /// them out.
    /// </summary>
    void AddStar(int index)
    {
        Star.SetActive(false);
        for (int i = 0; i < index; ++i)
        {
            GameObject gameObjectNum = UnityEngine.Object.Instantiate(Star) as GameObject;
            gameObjectNum.SetActive(true);
            gameObjectNum.transform.parent = StarGrid.transform;
            gameObjectNum.transform.localPosition = Vector3.zero;
            gameObjectNum.transform.localScale = Vector3.one;
        }
        StarGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Returns the selection to the full count and updates the label to match.
    /// </summary>
    void Reset()
    {
        selectedCount = totalCount;
        ImprintNum.GetComponent<UILabel>().text = selectedCount.ToString();
    }

    /// <summary>
    /// Old stars are removed first, and then cmd + 1 stars are placed 20 apart and centred on 0.
    /// For example, cmd 2 gives x = -20, 0 and 20. Both 4 and 5 give five stars, and any other
    /// value leaves none.
    /// </summary>
    void RefreshNewStar(int cmd)
    {
        if (null == StarParent || null == StarNew)
        {
            return;
        }
        Radical.DestroyChildren(StarParent.transform);
        switch (cmd)
        {
            case 1:
                AddStar(new Vector3(-10, 0, 0));
                AddStar(new Vector3(10, 0, 0));
                break;
            case 2:
                AddStar(new Vector3(-20, 0, 0));
                AddStar(new Vector3(0, 0, 0));
                AddStar(new Vector3(20, 0, 0));
                break;
            case 3:
                AddStar(new Vector3(-30, 0, 0));
                AddStar(new Vector3(-10, 0, 0));
                AddStar(new Vector3(10, 0, 0));
                AddStar(new Vector3(30, 0, 0));
                break;
            case 4:
            case 5:
                AddStar(new Vector3(-40, 0, 0));
                AddStar(new Vector3(-20, 0, 0));
                AddStar(new Vector3(0, 0, 0));
                AddStar(new Vector3(20, 0, 0));
                AddStar(new Vector3(40, 0, 0));
                break;
        }

    }

    void AddStar(Vector3 cmd)
    {
        GameObject gameObjectNum = UnityEngine.Object.Instantiate(StarNew) as GameObject;
        gameObjectNum.SetActive(true);
        gameObjectNum.transform.parent = StarParent.transform;
        gameObjectNum.transform.localScale = Vector3.one;
        // Positions are spaced 20 apart around the center, then scaled by GameItem.scale × 1.5.
        gameObjectNum.transform.localPosition = new Vector3(cmd.x * GameItem.scale *1.5f, cmd.y, cmd.z);
    }


    /// <summary>
    /// The copies are added to whatever the grid already contains. Nothing is done if either the
    /// template or the grid is missing.
    /// </summary>
    void SetStars(int star)
    {
        if (null == Star || null == StarGrid)
        {
            return;
        }
        for (int i = 0; i < star+1; ++i)
        {
            GameObject gameObjectNum = UnityEngine.Object.Instantiate(Star) as GameObject;
            gameObjectNum.SetActive(true);
            gameObjectNum.transform.parent = StarGrid.transform;
            gameObjectNum.transform.localPosition = Vector3.zero;
            gameObjectNum.transform.localScale = Vector3.one;
        }
        StarGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    void ClearStar()
    {
        // GetComponentsInChildren also returns the grid's own transform, which is why the grid and
        // the template are skipped below.
        Transform[] list = StarGrid.GetComponentsInChildren<Transform>();
        foreach (Transform trans in list)
        {
            if (trans.gameObject == StarGrid || trans.gameObject == Star)
            {
                continue;
            }
            trans.gameObject.SetActive(false);
            GameObject.Destroy(trans.gameObject);
        }
        // The grid's parent is assumed to hold a UIScrollView, which is scrolled back after the
        // stars are removed.
        StarGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
}
