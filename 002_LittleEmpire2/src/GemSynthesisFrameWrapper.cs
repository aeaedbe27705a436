/*
 * Shows the gem fusion panel: the selected gem's current and next level, the fusion count, and the
 * gem and gold cost. The current gem, selected id and fusion count are statics on
 * GemSynthesisFrame, shared with that frame. RefreshUI looks up the selected gem and sends the
 * work to UpdateCurrentGemSynthesisData. That method caches the per-fusion costs and level
 * configs, which the increase, decrease and colour methods then read. So it must run for a gem
 * before the count buttons give sensible totals.
 */
using System;
using System.Linq;
using UnityEngine;
using proto = com.zenmera.highlordserver.proto;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class GemSynthesisFrameWrapper : MonoBehaviour
{
    public UILabel SynthesisNum;
    public UILabel CostNum;
    public UISprite TargetIcon;
    public UISprite CostIcon;
    public UILabel BeforeName;
    public UILabel AfterName;
    public UILabel BeforeAtt;
    public UILabel AfterAtt;

    public UILabel Gold;

    /// <summary>
    /// Gems and gold used by a single fusion, taken from the current level config; they stay 1
    /// until a gem has been loaded.
    /// </summary>
    private int _gemConsume = 1;
    private int _goldConsume = 1;

    /// <summary>
    /// Static, so the last loaded gem config is shared by every instance and still read by
    /// RefreshUI when the selected gem is no longer owned.
    /// </summary>
    public static proto.config.PBGemConf s_gemConf;
    public static proto.config.PBGemLevelConf s_gemLevelConf;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void RefreshUI()
    {
        // A selected id of 0 skips the lookup and redraws whatever curGem already holds, or clears
        // the panel if it is null.
        if(GemSynthesisFrame.selectedGemId == 0)
        {
            UpdateCurrentGemSynthesisData();
        }
        else
        {
            DataSysUser dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            GemSynthesisFrame.curGem = dataSys.GetGem(GemSynthesisFrame.selectedGemId);

            if(GemSynthesisFrame.curGem != null)
            {
                UpdateCurrentGemSynthesisData();
            }
            else
            {
                SynthesisNum.text = "1";
                CostNum.text = "0 / " + s_gemLevelConf.fusionCount.ToString();
                Gold.text = s_gemLevelConf.fusionCost[0].count.ToString();
                CostNum.color = new Color(1, 0, 0);
                RefreshGoldColor();
            }
        }
    }

    /// <summary>
    /// 合成数量减少
    /// </summary>
    public void ItemNumDecrease()
    {
        if (GemSynthesisFrame.curGem == null)
        {
            return;
        }

        // Keeps the count at 1 or more; at 1 the labels are left as they are.
        if (GemSynthesisFrame.s_synthesisNum <= 1)
        {
            GemSynthesisFrame.s_synthesisNum = 1;
            return;
        }
        else
        {
            GemSynthesisFrame.s_synthesisNum = GemSynthesisFrame.s_synthesisNum - 1;
        }

        SynthesisNum.text = GemSynthesisFrame.s_synthesisNum.ToString();
        // Shows owned gems against the total needed, for example 7 owned with 3 per fusion and a
        // count of 2 gives "7 / 6".
        CostNum.text = GemSynthesisFrame.curGem.count.ToString() + " / " + (GemSynthesisFrame.s_synthesisNum * _gemConsume).ToString();
        Gold.text = (GemSynthesisFrame.s_synthesisNum * _goldConsume).ToString();

        RefreshGoldColor();
    }

    /// <summary>
    /// 合成数量增加
    /// </summary>
    public void ItemNumIncrease()
    {
        if (GemSynthesisFrame.curGem == null)
        {
            return;
        }

        // Blocks a step that would need more gems than are owned: with 7 owned and 3 per fusion,
        // moving from 2 to 3 needs 9, so a toast is shown instead.
        if ((GemSynthesisFrame.s_synthesisNum + 1) * _gemConsume > GemSynthesisFrame.curGem.count)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("gem_synthesis_need_more_gem"));
            return;
        }
        else
        {
            GemSynthesisFrame.s_synthesisNum = GemSynthesisFrame.s_synthesisNum + 1;
        }

        SynthesisNum.text = GemSynthesisFrame.s_synthesisNum.ToString();
        CostNum.text = GemSynthesisFrame.curGem.count.ToString() + " / " + (GemSynthesisFrame.s_synthesisNum * _gemConsume).ToString();
        Gold.text = (GemSynthesisFrame.s_synthesisNum * _goldConsume).ToString();

        RefreshGoldColor();
    }

    private void UpdateCurrentGemSynthesisData()
    {
        if(GemSynthesisFrame.curGem != null)
        {
            // Each load starts the count again at 1.
            GemSynthesisFrame.s_synthesisNum = 1;
            SynthesisNum.text = GemSynthesisFrame.s_synthesisNum.ToString();
            s_gemConf = App.Instance.configMgr.GetGemConf(GemSynthesisFrame.curGem.gid);
            // Levels are indexed from 0, so gem level n reads levels[n] and is shown as "Lv.n+1".
            s_gemLevelConf = s_gemConf.levels[GemSynthesisFrame.curGem.level];
            _gemConsume = s_gemLevelConf.fusionCount;
            _goldConsume = s_gemLevelConf.fusionCost[0].count;

            // Percentage abilities are stored scaled by 100, so 250 is shown as "2.5%".
            BeforeAtt.text = AttributeNameMap.Instance.GetAttrString(s_gemConf.ablility) + " + "
                + (DataSysUser.IsAbilityTypePercentageShow(s_gemConf.ablility) ? (s_gemLevelConf.abilityValue / 100.0f) + "%" : s_gemLevelConf.abilityValue.ToString());
            CostIcon.spriteName = s_gemLevelConf.icon;

            BeforeName.text = App.Instance.TextMgr.GetMutiText(s_gemLevelConf.nameId) + " Lv." + (GemSynthesisFrame.curGem.level + 1);

            // Next-level fields are filled only when another level entry exists; at the last level
            // they are blanked.
            if (GemSynthesisFrame.curGem.level + 1 < s_gemConf.levels.Count)
            {
                proto.config.PBGemLevelConf target = s_gemConf.levels[GemSynthesisFrame.curGem.level + 1];

                AfterAtt.text = AttributeNameMap.Instance.GetAttrString(s_gemConf.ablility) + " + "
                    + (DataSysUser.IsAbilityTypePercentageShow(s_gemConf.ablility) ? (target.abilityValue / 100.0f) + "%" : target.abilityValue.ToString());
                TargetIcon.spriteName = target.icon;

                AfterName.text = App.Instance.TextMgr.GetMutiText(target.nameId) + " Lv." + (GemSynthesisFrame.curGem.level + 2);
            }
            else
            {
                AfterAtt.text = string.Empty;
                TargetIcon.spriteName = string.Empty;
                AfterName.text = string.Empty;
            }

            SynthesisNum.text = "1";
            CostNum.text = GemSynthesisFrame.curGem.count.ToString() + " / " + _gemConsume.ToString();
            Gold.text = _goldConsume.ToString();
            RefreshGemCostColor();
            RefreshGoldColor();
        }
        else
        {
            ClearData();
        }
    }

    private void RefreshGemCostColor()
    {
        // Compares owned gems with the cost of one fusion only, since the count was just reset to
        // 1.
        if (GemSynthesisFrame.curGem.count >= _gemConsume)
        {
            CostNum.color = new Color(0.23137255f, 0.11372549f, 0f);      // (59 / 255, 29 / 255, 0)
        }
        else
        {
            CostNum.color = new Color(1, 0, 0);
        }
    }

    private void RefreshGoldColor()
    {
        DataSysUser dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

        // Checks the gold for the whole count, for example a count of 3 at 500 each needs 1500.
        if (GemSynthesisFrame.s_synthesisNum * _goldConsume > dataSys.user.gold)
        {
            Gold.color = new Color(1.0f, 0.2509804f, 0.0f);      // (255 / 255, 64 / 255, 0)
        }
        else
        {
            Gold.color = Color.white;
        }
    }

    private void ClearData()
    {
        // Resets the count and blanks the cost and attribute fields used when no gem is loaded.
        GemSynthesisFrame.s_synthesisNum = 1;
        SynthesisNum.text = string.Empty;
        CostNum.text = string.Empty;
        CostIcon.spriteName = string.Empty;
        TargetIcon.spriteName = string.Empty;
        BeforeAtt.text = string.Empty;
        AfterAtt.text = string.Empty;
        Gold.text = string.Empty;
    }
}
