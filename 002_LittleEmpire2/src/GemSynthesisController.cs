/*
 * Runs a gem-fusion panel for one gem stack. SetGem reads the gem's level config and shows the
 * current and next level's name, attribute value and icon, plus the gems needed and gold cost per
 * fusion. Given null, it hides the panel. The increase and decrease handlers change synthesisNum,
 * the number of fusions, within what the stack allows, and recolor the gold total.
 * HandleGemSynthesis checks user level, max level, gem count and gold. It then opens
 * ShopCountFrame to pick an amount when two or more fusions are possible, and otherwise sends the
 * request to GemFrame directly.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Sound;
using LittleEmpire2;

public class GemSynthesisController:MonoBehaviour
{    
    public UILabel SynthesisNumLabel;
    public UILabel CostNumLabel;
    public UISprite TargetIcon;
    public UISprite CostIcon;
    public UILabel BeforeNameLabel;
    public UILabel AfterNameLabel;
    public UILabel BeforeAttLabel;
    public UILabel AfterAttLabel;
    public UILabel BeforeAttNumberLabel;
    public UILabel AfterAttNumberLabel;
    public UILabel GoldLabel;
    
    /// <summary>
    /// Both are replaced on every SetGem with a non-null gem.
    /// </summary>
    public PBGemConf conf;
    public PBGemLevelConf curLevelConf;
    
    private PBViewGem gem;
    public PBViewGem Gem
    {
        get
        {
            return gem;
        }
    }
    
    /// <summary>
    /// Gems consumed per fusion and gold per fusion at the current level, cached by SetGem. Both
    /// start at 1 until a gem is set.
    /// </summary>
    int fusionCount = 1;
    int fusionCost = 1;
    
    /// <summary>
    /// Number of fusions chosen. SetGem resets it to 1, and the decrease handler keeps it at 1 or
    /// more.
    /// </summary>
    public int synthesisNum = 1;

    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }
    public void ClearUI()
    {
        GoldLabel.text = string.Empty;
        AfterAttLabel.text = string.Empty;
        AfterAttNumberLabel.text = string.Empty;
        TargetIcon.spriteName = string.Empty;
        AfterNameLabel.text = string.Empty;
        SynthesisNumLabel.text = string.Empty;
        CostNumLabel.text = string.Empty;
        BeforeNameLabel.text = string.Empty;
        BeforeAttLabel.text = string.Empty;
        BeforeAttNumberLabel.text = string.Empty;
        CostIcon.spriteName = string.Empty;
    }
    
    public void SetGem(PBViewGem gem) 
    {
        this.gem = gem;
        ClearUI();
        
        if (null != this.gem)
        {
            gameObject.SetActive(true);
            synthesisNum = 1;
            SynthesisNumLabel.text = "x" + synthesisNum.ToString();
            
            conf = (PBGemConf)App.Instance.configMgr.GetGemConf(this.gem.gid);
            if (null == conf)
            {
                Logger.Log("conf is null, gid" + this.gem.gid);
            }
            
            // levels is indexed by the zero-based gem level, so a level-0 gem uses the first
            // entry.
            curLevelConf = conf.levels[this.gem.level];
            fusionCount = curLevelConf.fusionCount;
            // Only the first fusionCost entry is used, as the gold price of one fusion.
            fusionCost = curLevelConf.fusionCost[0].count;
            
            BeforeAttLabel.text = AttributeNameMap.Instance.GetAttrString(conf.ablility);
            // Percentage-type abilities are stored in hundredths, so 250 shows 2.5%.
            BeforeAttNumberLabel.text = DataSysUser.IsAbilityTypePercentageShow(conf.ablility) ? (curLevelConf.abilityValue / 100.0f).ToString() + "%" : curLevelConf.abilityValue.ToString();
            CostIcon.spriteName = curLevelConf.icon;
            BeforeNameLabel.text = App.Instance.TextMgr.GetMutiText(curLevelConf.nameId) + " Lv." + (this.gem.level + 1).ToString();
            
            // A next level exists only while level + 1 is a valid index. With 3 configured levels,
            // a gem at level 2 has none, and the After fields stay empty.
            if(this.gem.level + 1 < conf.levels.Count)
            {
                PBGemLevelConf nextLevelConf = conf.levels[this.gem.level + 1];
                AfterAttLabel.text = AttributeNameMap.Instance.GetAttrString(conf.ablility);
                AfterAttNumberLabel.text = DataSysUser.IsAbilityTypePercentageShow(conf.ablility) ? (nextLevelConf.abilityValue / 100.0f).ToString() + "%" : nextLevelConf.abilityValue.ToString();
                TargetIcon.spriteName = nextLevelConf.icon;
                AfterNameLabel.text = App.Instance.TextMgr.GetMutiText(nextLevelConf.nameId) + " Lv." + (this.gem.level + 2).ToString();
            }
            else
            {
                AfterAttLabel.text = string.Empty;
                AfterAttNumberLabel.text = string.Empty;
                TargetIcon.spriteName = string.Empty;
                AfterNameLabel.text = string.Empty;
            }
            
            
            CostNumLabel.text ="x" + fusionCount.ToString();
            GoldLabel.text = fusionCost.ToString();
            
            RefreshGemCostColor();
            RefreshGoldColor();
        }
        else 
        {
            gameObject.SetActive(false);
        }
    }
    
    public void ItemNumDecrease()
    {
        if (null == gem)
        {
            return;
        }
        
        // Stops at one fusion and never goes below it.
        if (synthesisNum <= 1)
        {
            synthesisNum = 1;
            return;
        }
        
        synthesisNum--;
        SynthesisNumLabel.text = synthesisNum.ToString();
        CostNumLabel.text = gem.count.ToString() + " / " + (synthesisNum*fusionCount);
        GoldLabel.text = (synthesisNum * fusionCost).ToString();
        
        RefreshGoldColor();
    }
    
    public void ItemNumIncrease()
    {
        if (null == gem)
        {
            return;
        }
        
        // The increase is allowed while the total gems needed still fit in the stack. With
        // fusionCount 3 and 7 gems, going from 1 to 2 passes (6 ≤ 7), but going to 3 is refused (9
        // > 7).
        if ((synthesisNum+1) * fusionCount > gem.count)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("gem_synthesis_need_more_gem"));
            return;
        }
        
        synthesisNum++;
        SynthesisNumLabel.text = " x " + synthesisNum.ToString();
        CostNumLabel.text = " x " + (synthesisNum * fusionCount).ToString();
        GoldLabel.text = (synthesisNum * fusionCost).ToString();
        
        RefreshGoldColor();
    }
    
    /// <summary>
    /// Called only from SetGem while synthesisNum is 1, so it compares the stack with the gems
    /// needed for one fusion.
    /// </summary>
    private void RefreshGemCostColor()
    {
        if (gem.count >= fusionCount)
        {
            CostNumLabel.color = new Color(1.0f, 1.0f, 1.0f);
        }
        else 
        {
            CostNumLabel.color = new Color(1.0f, 0, 0);
        }
    }

    /// <summary>
    /// Compares the gold for all chosen fusions, synthesisNum * fusionCost, with the user's current
    /// gold.
    /// </summary>
    private void RefreshGoldColor()
    {
        DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        
        if (synthesisNum*fusionCost > user.user.gold)
        {
            GoldLabel.color = new Color(255.0f / 255.0f, 64.0f / 255.0f, 0.0f / 255.0f);
        }
        else
        {
            GoldLabel.color = Color.white;
        }
    }
    
    /// <summary>
    /// Debounce flag, set by HandleGemSynthesis and cleared 0.2 seconds later by the Invoke of
    /// CloseIgnore by name.
    /// </summary>
    bool bClosed;
    void CloseIgnore()
    {
        bClosed = false;
    }
    
    public void HandleGemSynthesis()
    {
        if (bClosed)
        {
            return;
        }
        bClosed = true;
        Invoke("CloseIgnore", 0.2f);
        
        DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        
        // The config is fetched again here instead of using the cached conf field.
        PBGemConf conf = (PBGemConf)App.Instance.configMgr.GetGemConf(this.gem.gid);
        PBGemLevelConf fromConfLevel = conf.levels[this.gem.level];
        
        if (user.user.level < fromConfLevel.userLevel)
        {
            // The required user level is zero-based and shown plus one.
            UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_317"), (fromConfLevel.userLevel + 1).ToString()));
            return;
        }
        
        if (this.gem.level+1 >= conf.levels.Count)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("gem_synthesis_max_level"));
            return;
        }
        
        if (this.gem.count < fromConfLevel.fusionCount)
        {
            UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_214"),fromConfLevel.fusionCount.ToString()));
            return;
        }
        
        // The gold check covers synthesisNum fusions, using the first cost entry.
        if (synthesisNum*fromConfLevel.fusionCost[0].count > user.user.gold)
        {
            ShopFrame.Instance.DealInsufficientGold(App.Instance.TextMgr.GetMutiText("text_210"));
            return;
        }
        
        // With gems for at least two fusions, the amount is chosen in ShopCountFrame. For example,
        // fusionCount 3 and 10 gems give a maximum of 10 / 3 = 3 fusions.
        if (this.gem.count >= fromConfLevel.fusionCount * 2)
        {
            ShopCountFrame.Instance.BuyType = ShopCountFrame.BUY_TYPE_OTHER;
            ShopCountFrame.Instance.OnConfirm = new ShopCountFrame.CallbackTwoInt(OnConfirmGemSynthesis);
            ShopCountFrame.Instance.OnCountChange = new ShopCountFrame.CallbackOneInt(OnNumberChange);
            
            int max = this.gem.count / fromConfLevel.fusionCount;
            // ExtraParam carries the gem level alongside the gid that is given to
            // ShowShopCountFrame.
            ShopCountFrame.Instance.ExtraParam = this.gem.level;
            ShopCountFrame.Instance.ShowShopCountFrame(this.gem.gid, max);
            // Sets the displayed total cost as for an amount of 1.
            OnNumberChange(1);
        }
        else 
        {
            // Sends the gid, the level, the total gems consumed and the fusion count. With
            // synthesisNum 1 and fusionCount 3, that is 3 gems for 1 fusion.
            GemFrame.instance.SendGemSynthesisMsg(this.gem.gid, this.gem.level, synthesisNum * fromConfLevel.fusionCount, synthesisNum);
        }
    }
    
    /// <summary>
    /// Callback from ShopCountFrame when the amount changes. It recomputes the total gold as amount
    /// times the first cost entry of the current level.
    /// </summary>
    void OnNumberChange(int amount)
    {
        PBGemConf conf = (PBGemConf)App.Instance.configMgr.GetGemConf(this.gem.gid);
        PBGemLevelConf fromConfLevel = conf.levels[this.gem.level];
        
        int cost = amount * fromConfLevel.fusionCost[0].count;
        
        ShopCountFrameWrapper shopCountFrameWrapper = ShopCountFrame.Instance.RootObject.GetComponent<ShopCountFrameWrapper>();
        shopCountFrameWrapper.SetTotalCost(cost);
    }
    
    /// <summary>
    /// Confirm callback. The gold total passed back by the frame is checked against the user's gold
    /// again, because HandleGemSynthesis checked gold for synthesisNum fusions, not for the chosen
    /// amount.
    /// </summary>
    void OnConfirmGemSynthesis(int amount,int gold)
    {
        PBGemConf conf = (PBGemConf)App.Instance.configMgr.GetGemConf(this.gem.gid);
        PBGemLevelConf fromConfLevel = conf.levels[this.gem.level];
        
        DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        
        if (gold > user.user.gold)
        {
            ShopFrame.Instance.DealInsufficientGold(App.Instance.TextMgr.GetMutiText("text_210"));
            return;
        }
        
        GemFrame.instance.SendGemSynthesisMsg(this.gem.gid, this.gem.level, amount * fromConfLevel.fusionCount, amount);
    }
}
