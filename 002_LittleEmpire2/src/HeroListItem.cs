/*
 * Drives one hero row in the hero list. InitHeroItem looks the hero up by id in the warrior data
 * system, then fills the name, level, icon, quality frame and star rows from the hero config. When
 * HeroListFrame is in hero-experience mode, the row also takes experience items. A click uses one
 * item, and holding the press past fPressDuration makes Update use items continuously through
 * UseItem. UseItem adds the experience to the data at once and stores the progress in tf1. Update
 * then plays that progress out on the bar in steps of 0.03 through AddExpBar, which spawns a
 * level-up effect each time the bar wraps.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

public class HeroListItem : MonoBehaviour
{
    /// <summary>
    /// Level-up effect copies still playing; OnTweenFinished removes them oldest first.
    /// </summary>
    private List<GameObject> EffectsAddExp = new List<GameObject>();
    // Released until the player presses the item: None (held) turns into continuous use after fPressDuration.
    private OperationState opState = OperationState.OperationRelease;

    /// <summary>
    /// Toast text queued by UseItem; Update shows it once more than a second of clock time has
    /// built up, then clears it.
    /// </summary>
    private string infoMsg = string.Empty;

    private const float fPressCycle = 1.0f;
    private const float fPressDuration = 0.5f;
    /// <summary>
    /// Fraction of an item added per frame while held, so an item is used about every sixth frame
    /// (0.17 × 6 = 1.02).
    /// </summary>
    private const float fDrawSpeed = 0.17f;
    /// <summary>
    /// Time spent in the held state; reset on each press and release and on entering continuous
    /// use.
    /// </summary>
    private float fTotalTime = 0.0f;
    /// <summary>
    /// Fractional item count carried between frames during continuous use.
    /// </summary>
    private float fTotalTime1 = 0.0f;
    /// <summary>
    /// Smallest drawn bar width in pixels; SetBarWidth never draws narrower.
    /// </summary>
    private const int exBarMinWidth = 10;
    /// <summary>
    /// Items used on this hero since the row was bound in experience mode; sent to HeroListFrame
    /// and shown on the X label.
    /// </summary>
    private int heroUsedCount = 0;
    /// <summary>
    /// Experience one item gives, read from the item config of the selected item.
    /// </summary>
    private int heroExp = 0;
    /// <summary>
    /// Bar width in pixels for one full level; ExpBarWidth is measured against it.
    /// </summary>
    private const int FullHeroexpBarWidth = 145;
    /// <summary>
    /// Kept as a float so the small steps from AddExpBar are not lost before rounding.
    /// </summary>
    private float ExpBarWidth = 0.0f;
    public long ID;    // unique ID for hero.
    public GameObject Name;
    public GameObject Quality;
    public GameObject Level;
    public GameObject StarGrid;
    public GameObject Star;
    public GameObject StarParent;
    public GameObject StarNew;
    public GameObject BattleState;
    public GameObject Inherit;
	public GameObject GoFightLabel;
    public GameObject BackGround;
    public UISprite SeletedTex;
    public GameObject flag;
    public GameObject Icon;
    private string OnClickEventName;
    public GameObject GOLevelUp;
    public GameObject GOExpItem;
    public GameObject GOFullExpFlag;
    public UISprite SpriteBarBg;
    public UISprite SpriteBar;
    public UILabel LabelUsedNumber;
    private float fTotalTimeMsg;
    /// <summary>
    /// Level progress, in whole levels, still to be animated on the bar; 1.0 means one full bar.
    /// </summary>
    private float tf1;
    /// <summary>
    /// Set once the hero reaches full experience; it stops AddExpBar from wrapping into a new level
    /// at the end.
    /// </summary>
    private bool IsFullHeroExp;
    private PBViewHero hero;

    void Start()
    {

    }

    public void InitFunctionName(string name)
    {
        OnClickEventName = name;
    }

    /// <summary>
    /// Passes the id to the battle-state and inherit buttons, where present, before filling the
    /// row.
    /// </summary>
    public void InitHeroItem(long id)
    {
        ID = id;
        if (null != this.BattleState)
        {
            this.BattleState.GetComponent<QuickParamButton>()._long = id;
        }
        if (null != this.Inherit)
        {
            this.Inherit.GetComponent<QuickParamButton>()._long = id;
        }

        InitUIbyHeroID(id);
    }

    /// <summary>
    /// Starting a drag drops continuous use back to the held state, so items stop being used until
    /// the press has lasted fPressDuration again.
    /// </summary>
    void OnDragStart()
    {
        opState = OperationState.OperationNone;
    }

    void OnDragOver()
    {
    }

    private void ClearLevelText()
    {
        Level.GetComponent<UILabel>().text = string.Empty;
    }

    private void InitUIbyHeroID(long id)
    {
        var heroDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        // The hero is cached in this.hero because the experience code reads it later.
        PBViewHero hero = heroDataSys.GetHero(id);
        this.hero = hero;
        InitExpBarSetting(hero);

        PBWarriorConf heroConf = App.Instance.configMgr.GetHeroConf(hero.gid, hero.star);

        // Adds "+star" to the name only when star is non-zero. Level is stored zero-based and
        // shown one higher, so level 4 shows Lv.5.
        Name.GetComponent<UILabel>().text = App.Instance.TextMgr.GetMutiText(heroConf.nameId) + (hero.star == 0 ? string.Empty : "+" + hero.star.ToString());
        Level.GetComponent<UILabel>().text = "Lv." + (hero.level + 1).ToString();
      
        if (null != GoFightLabel)
        {
            // heroState 0 offers Go Fight and any other value offers Call Back; the flag below
            // shows only for state 1.
            this.GoFightLabel.GetComponent<UILabel>().text = hero.heroState == 0 ? "Go Fight" : "Call Back";
        }

        if(null!=this.Icon)
        {         
            this.Icon.GetComponent<UISprite>().spriteName = heroConf.icon;
        }
        UISprite spIconQuality = this.Quality.GetComponent<UISprite>();
        if(null!=spIconQuality)
        {           
            // Qualities 1 and 2 share the green frame; values outside 1 to 5 leave the sprite
            // unchanged.
            switch (heroConf.hero.quality)
            {
                case 1:
                    spIconQuality.spriteName = "card_green";
                    break;
                case 2:
                    spIconQuality.spriteName = "card_green";
                    break;
                case 3:
                    spIconQuality.spriteName = "card_blue";
                    break;
                case 4:
                case 5:
                    spIconQuality.spriteName = "card_purple";
                    break;
            }
        }
        // Quality drives both star displays: SetStars fills a grid and RefreshNewStar places a
        // fixed row.
        SetStars(heroConf.hero.quality);
        RefreshNewStar(heroConf.hero.quality);
        if (null!=this.flag)
        {
            this.flag.SetActive(hero.heroState == 1);
        }
    }

    private void InitExpBarSetting(PBViewHero heroPbinfo)
    {
        if (this.GOExpItem != null)
        {
            // Shown only in hero-experience mode; the rest of the bar setup also runs only then.
            this.GOExpItem.SetActive(HeroListFrame.model == HeroListFrameOpenModel.eHeroExp);
        }
        if (HeroListFrame.model == HeroListFrameOpenModel.eHeroExp)
        {
            // Resets every counter so a reused row carries no item use or pending animation from
            // another hero.
            this.fTotalTime = 0.0f;
            this.fTotalTime1 = 0.0f;
            this.heroUsedCount = 0;
            this.heroExp = 0;
            this.tf1 = 0.0f;
            this.IsFullHeroExp = false;
            // selectedHeroPos is used as the item config id; its exp value is what each item in
            // UseItem adds.
            PBItemConf itemConf = App.Instance.configMgr.GetItemConf(HeroListFrame.instance.selectedHeroPos);
            this.heroExp = itemConf.exp;
            LabelUsedNumber.text = string.Empty;
            SetHeroExp();
        }
     
        var heroDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
    }

    private void SetHeroExp()
    {
        var heroDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        this.GOFullExpFlag.SetActive(heroDataSys.IsHeroFullExp(this.hero));

        int xp = this.hero.xp;
        int nextexp = heroDataSys.GetHeroExpByLv(this.hero.level);
        // Width is the share of the current level already filled: 50 xp of 200 needed gives 0.25 ×
        // 145 = 36.25.
        this.ExpBarWidth = 1.0f * xp / nextexp * HeroListItem.FullHeroexpBarWidth;
        this.SetBarWidth();
    }
    private void SetBarWidth()
    {
        // The bar is hidden when the rounded width is 5 or less, and it is never drawn below 10
        // pixels, so widths of 6 to 9 draw at 10.
        SpriteBar.gameObject.SetActive(Mathf.RoundToInt(ExpBarWidth) > 5);
        if (Mathf.RoundToInt(ExpBarWidth) < exBarMinWidth)
        {
            SpriteBar.width = exBarMinWidth;
        }
        else
        {
            SpriteBar.width = (int)ExpBarWidth;
        }
    }

    private void AddExpBar(float delt)
    {
        // delt is in whole levels, so a step of 0.03 adds 0.03 × 145 = 4.35 pixels.
        this.ExpBarWidth += 1.0f * delt * HeroListItem.FullHeroexpBarWidth;
        // Each pass is one level gained: the width wraps back by a full bar, an effect plays and
        // the label goes up by one. For example, 150 wraps to 5.
        while (this.ExpBarWidth > HeroListItem.FullHeroexpBarWidth)
        {
            this.ExpBarWidth -= HeroListItem.FullHeroexpBarWidth;
            // When the hero is at full experience and the wrap lands on zero, the bar is pinned
            // full instead of restarting, and no level-up effect is spawned.
            if (Mathf.RoundToInt(this.ExpBarWidth) == 0 && this.IsFullHeroExp)
            {
                var heroDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                this.ExpBarWidth = HeroListItem.FullHeroexpBarWidth;
                this.GOFullExpFlag.SetActive(heroDataSys.IsHeroFullExp(this.hero));
                break;
            }
            // Copies the GOLevelUp template under the same parent and position, then replays each
            // of its tweens from the start.
            GameObject effect = Instantiate(GOLevelUp) as GameObject;
            effect.transform.parent = GOLevelUp.transform.parent;
            effect.SetActive(true);
            effect.transform.localPosition = GOLevelUp.transform.localPosition;
            effect.transform.localScale = Vector3.one;
            effect.transform.localRotation = Quaternion.identity;

            this.EffectsAddExp.Add(effect);

            UITweener[] uitweener = effect.GetComponents<UITweener>();
            for (int i = 0; i < uitweener.Length; i++)
            {
                uitweener[i].enabled = true;
                uitweener[i].ResetToBeginning();
                uitweener[i].PlayForward();
            }



            UILabel LabelLevel = Level.GetComponent<UILabel>();
            string currentLevelString = LabelLevel.text;
            // Reads the level back from the label by skipping the three-character "Lv." prefix, so
            // "Lv.7" becomes Lv.8; the label must keep that format.
            int currentLevel = int.Parse(currentLevelString.Substring(3));
            LabelLevel.text = "Lv." + (currentLevel + 1).ToString();

            // A one-shot handler on the first tween; each finish destroys the oldest effect in
            // EffectsAddExp, not necessarily this one.
            EventDelegate.Add(uitweener[0].onFinished, OnTweenFinished, true);  

        }
        SetBarWidth();



    }
    void OnTweenFinished()
    {
        if (this.EffectsAddExp.Count > 0)
        {
            GameObject removeObj = this.EffectsAddExp[0];
            this.EffectsAddExp.RemoveAt(0);
            Destroy(removeObj);
        }
    }

    /// <summary>
    /// Uses up to count items on this hero. Items held back by GetRetainCount are not available,
    /// and when none are left a toast text is queued and nothing else happens.
    /// </summary>
    private void UseItem(int count)// 1, or LongPressCount
    {

        DataSysItem heroItemDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        DataSysWarrior heroDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        int retailCount = HeroListFrame.instance.GetRetainCount();

        int itemCount = heroItemDataSys.GetItemCount(HeroListFrame.instance.selectedHeroPos) - retailCount;
        if (itemCount == 0)
        {
            infoMsg = App.Instance.TextMgr.GetMutiText("text_700");
            return;
        }
        // Never uses more than are left: 3 requested with 2 left uses 2.
        int usedHeroExpPC = Mathf.Min(itemCount, count);
        int i = 0;

        int oldHeroLevel = this.hero.level;
        // Starting point as a fraction of the current level, used to measure how far the bar must
        // advance.
        float oldHeroPercentExp = 1.0f * this.hero.xp / heroDataSys.GetHeroExpByLv(this.hero.level);

        bool IsValid = false;
        for (i = 0; i < usedHeroExpPC; i++)
        {
            if (!heroDataSys.IsHeroFullExp(this.hero))// 可以添加对英雄的经验
            {
                IsValid = true;
                this.heroUsedCount++; ;
                heroDataSys.AddHeroExp(this.hero, this.heroExp);
                if (heroDataSys.IsHeroFullExp(this.hero))
                {
                    this.IsFullHeroExp = true;
                }
                // Adds the progress measured from the state at the start of this call, as levels
                // gained plus the change in fraction. One item taking level 2 at 0.8 to level 3 at
                // 0.1 adds 1 + 0.1 − 0.8 = 0.3.
                this.tf1 += (this.hero.level - oldHeroLevel + 1.0f * this.hero.xp / heroDataSys.GetHeroExpByLv(this.hero.level) - oldHeroPercentExp);
            }
            else
            {
                // An item past full experience is neither applied nor counted; the full flag is
                // set and the matching toast is queued.
                this.IsFullHeroExp = true;
                infoMsg = App.Instance.TextMgr.GetMutiText("text_701");
            }

        }

        if (IsValid)
        {
            if (this.IsFullHeroExp)
            {
                this.GOFullExpFlag.SetActive(this.IsFullHeroExp);

            }
            // When HeroListFrame returns true, continuous use stops because the row moves to the
            // released state.
            if (HeroListFrame.instance.SetHeroAndCount(this.hero.id, this.heroUsedCount))
            {
                this.opState = OperationState.OperationRelease;
            }

            LabelUsedNumber.text = "X" + this.heroUsedCount.ToString();
        }


    }


    /// <summary>
    /// Press handling runs only in hero-experience mode; the bar animation and toasts run in every
    /// mode.
    /// </summary>
    void Update()
    {
        if (HeroListFrame.model == HeroListFrameOpenModel.eHeroExp)
        {
            if (this.opState == OperationState.OperationNone)
            {
                this.fTotalTime += Time.deltaTime;
                if (this.fTotalTime > fPressDuration)
                {
                    this.opState = OperationState.OperationPressed;
                    this.fTotalTime = 0.0f;
                }
            }
            else if (this.opState == OperationState.OperationPressed)
            {
                // Only the whole part of the carry is used and the fraction is kept: 0.17 per
                // frame reaches 1.02 on the sixth frame, which uses one item and keeps 0.02.
                this.fTotalTime1 += fDrawSpeed;
                int timeSpan = Mathf.FloorToInt(this.fTotalTime1);
                this.fTotalTime1 -= timeSpan;
                this.UseItem(timeSpan);
            }
        }

        if (this.tf1 > 0)
        {
            // Plays pending progress at no more than 0.03 levels per frame, then the remainder, so
            // a tf1 of 0.07 plays as 0.03, 0.03 and 0.01.
            if (this.tf1 >= 0.03f)
            {
                this.tf1 -= 0.03f;
                AddExpBar(0.03f);
            }
            else
            {
                AddExpBar(tf1);
                this.tf1 = 0f;
            }
        }
        // The one-second gap, counted on the app clock, limits toasts to about one per second.
        this.fTotalTimeMsg += App.Instance.Clock.ElapsedTimeFloat;
        if (!string.IsNullOrEmpty(this.infoMsg) && this.fTotalTimeMsg > 1.0f)
        {
            this.fTotalTimeMsg = 0f;
            UICommon.ShowToast(this.infoMsg);
            this.infoMsg = string.Empty;
        }

    }
    void OnPress(bool pressed)
    {
        // Pressing starts the hold timer, and releasing ends any continuous use.
        this.opState = pressed ? OperationState.OperationNone : OperationState.OperationRelease;
        this.fTotalTime = 0.0f;
    }
    void OnClick()
    {
        // Clicks are ignored while the network wait frame is up.
        if(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.NetWait))
        {
            return;
        }
        // In experience mode a click uses one item. Otherwise it sends the configured message with
        // the hero id, or nothing if no name was set.
        if (HeroListFrame.model == HeroListFrameOpenModel.eHeroExp)
        {
            this.UseItem(1);

        }
        else
        {
            if (string.IsNullOrEmpty(OnClickEventName))
            {
                return;
            }

            QuickParamMsg msg = new QuickParamMsg(OnClickEventName);
            msg.LongParam = ID;

            App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);

        }


    }

    void Reset()
    {
    }

    /// <summary>
    /// star here is the quality value. Quality 1 to 5 gives 2 to 5 stars centred on zero at 20-unit
    /// spacing; any other value only clears the row.
    /// </summary>
    private void RefreshNewStar(int star)
    {
        if (null == StarParent || null == StarNew)
        {
            return;
        }
        // Removes the stars from an earlier binding before new ones are placed.
        Radical.DestroyChildren(StarParent.transform);
        switch (star)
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

    private void AddStar(Vector3 pos)
    {
        GameObject newStar = Instantiate(StarNew) as GameObject;
        newStar.SetActive(true);
        newStar.transform.parent = StarParent.transform;
        newStar.transform.localScale = Vector3.one;
        // Only x is scaled, by GameItem.scale times 1.5, so the spacing follows that scale.
        newStar.transform.localPosition = new Vector3(pos.x * GameItem.scale * 1.5f, pos.y, pos.z);
    }

    private void SetStars(int star)
    {
        if (null == Star || null == StarGrid)
        {
            return;
        }
        // Makes quality + 1 stars, after the stars of an earlier binding are removed.
        ClearStar();
        for (int i = 0; i < star + 1; i++)
        {
            GameObject newStar = Instantiate(Star) as GameObject;
            newStar.SetActive(true);
            newStar.transform.parent = StarGrid.transform;
            newStar.transform.localPosition = Vector3.zero;
            newStar.transform.localScale = Vector3.one;
        }

        // Asks the grid to lay out the new stars.
        StarGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void ClearStar()
    {
        // The result includes the grid itself and, when it is a child, the template, so both are
        // skipped. Every other child is hidden at once, because Destroy only takes effect at the
        // end of the frame.
        Transform[] ts = StarGrid.GetComponentsInChildren<Transform>();
        foreach (Transform tran in ts)
        {
            if (tran.gameObject == StarGrid || tran.gameObject == Star)
            {
                continue;
            }
            tran.gameObject.SetActive(false);
            GameObject.Destroy(tran.gameObject);
        }


        (StarGrid.transform.parent.GetComponent<UIScrollView>() as UIScrollView).ResetPosition();
    }

    /// <summary>
    /// Refreshes only the fight label, from the current data for ID.
    /// </summary>
    private void UpdateHeroState()
    {
        var heroDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        PBViewHero hero = heroDataSys.GetHero(ID);
        this.GoFightLabel.GetComponent<UILabel>().text = hero.heroState == 0 ? "Go Fight" : "Call Back";
    }


    /// <summary>
    /// Binds the row from a hero id passed as a boxed long, always with the SelectHeroInList click
    /// message.
    /// </summary>
    private void InitiateByData(object data)
    {
        long tmpID = (long)data;
        this.InitHeroItem(tmpID);
        this.InitFunctionName("SelectHeroInList");
        // Turning the object off and on makes Unity run OnDisable and OnEnable on its components
        // again.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
}
