/*
 * Drives the artifact enhancement panel. It shows a target artifact's stats, lets the player pick
 * other artifacts or equips to feed into it, previews the XP and gold cashback of that pick, and
 * sends the enhance request. SetData stores the target and clears the selection. RefreshSelected
 * rebuilds the slot icons and the preview from selectedIDs and _viewArtifact. The selection is
 * filled by the selection frame through OnItemSelect, or by OnAutoSelect. User-data change events
 * call SetData again when the target's level, wearer or XP changes. The enhance result arrives
 * through the static HttpArtifactHandler.EnhanceCallback, which is set before the request and
 * cleared after one response.
 */
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ArtifactEnhanceFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// OnAutoSelect uses this as its quality ceiling. Because candidates are sorted ascending by
    /// quality, the first candidate above it ends that pass.
    /// </summary>
    private const int BasicArtifactLevel = 2;  // 需要判断quality <= 2
    public UILabel[] EffectLabels;
    public UISprite[] IconSprites;
    public UILabel TitleLabel;
    public UILabel WearerLabel;
    public UILabel PassiveSkillLabel;
    public UILabel InfoLabel;
    public UILabel XPLabel;
    public UILabel CashbackLabel;

    public RichIconView IconView;
    public RichIconView[] SelectedIconViews;
    public UISprite[] SlotSprites;
    public ProgressBarView EXProgressBar;

    public UIButton EnhanceButton;

    public UIAtlas ArtifactAtlas;
    public UIAtlas EquipAtlas;

    public ParticleSystem enhanceParticle;

    private PBViewHeroArtifact _viewArtifact;
    /// <summary>
    /// Holds a mix of artifact ids and equip ids. Position i is drawn in SelectedIconViews[i], so
    /// the count must stay within SelectedIconViews.Length.
    /// </summary>
    private List<long> selectedIDs = new List<long>();
    
    public List<long> SelectedIDs
    {
        // Copies the given ids into the existing list instead of keeping the caller's list, so
        // later edits by the caller do not change the selection.
        set
        {
            selectedIDs.Clear();
            selectedIDs.AddRange(value);
            RefreshSelected();
        }
    }

    /// <summary>
    /// The subscription lasts from Start to OnDestroy, even while the panel is hidden, so
    /// OnDataChange filters out inactive states itself.
    /// </summary>
    void Start()
    {
        RefreshSelected();
        DataSysUser dataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        dataSys.Change += OnDataChange;
    }

    void OnDestroy()
    {
        DataSysUser dataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        dataSys.Change -= OnDataChange;
    }

    /// <summary>
    /// Re-reads the target artifact by id from the fresh user data. It calls SetData only when
    /// level, wearer or XP differ, because SetData also clears the current selection.
    /// </summary>
    void OnDataChange(DataSysUser sys)
    {
        Logger.Log("ArtifactEnhanceFrameWrapper.OnDataChange invoked.");
        if (gameObject.activeInHierarchy)
        {
            PBViewHeroArtifact artifact = sys.GetArtifactByID(_viewArtifact.id);
            if (artifact != null)
            {
                if (artifact.level != _viewArtifact.level
                    || artifact.heroId != _viewArtifact.heroId
                    || artifact.xp != _viewArtifact.xp)
                {
                    SetData(artifact);
                }
            }
        }
    }

    /// <summary>
    /// Each selected id is looked up first as an artifact, then as an equip. Ids found as neither
    /// get a hidden slot. Artifacts add GetAbsorbTotalXP. Equips add their absorbFactor to XP, and
    /// returnGold × enhanceFactor to the cashback.
    /// </summary>
    void RefreshSelected()
    {
        // 计算累计XP
        int totalAbsorbXP = 0;
        int totalSellGold = 0;
        for (int i = 0; i < selectedIDs.Count; i++)
        {
            long sourceId = selectedIDs[i];
            RichIconView iconView = SelectedIconViews[i];
            DataSysUser userDataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            var sourceArtifact = userDataSys.GetArtifactByID(sourceId);
            if (sourceArtifact != null)
            {
                totalAbsorbXP += sourceArtifact.GetAbsorbTotalXP();
                iconView.gameObject.SetActive(true);
                iconView.IconSprite.atlas = ArtifactAtlas;
                iconView.IconSprite.spriteName = sourceArtifact.GetConfIconName();
                iconView.SetLevel(sourceArtifact.level);
                if (iconView.ArtifactFrameObj != null)
                {
                    iconView.ArtifactFrameObj.SetActive(true);
                }
                iconView.SetQuality(sourceArtifact.GetConfQuality());
            } else
            {
                DataSysItem itemDataSys = (DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
                PBViewEquip viewEquip = itemDataSys.GetEquip(sourceId);
                if (viewEquip != null)
                {
                    iconView.gameObject.SetActive(true);
                    iconView.IconSprite.atlas = EquipAtlas;
                    PBEquipConf equipConf = App.Instance.configMgr.GetEquipConf(viewEquip.gid);
                    // The cast drops any fractional part before the value is added to the XP
                    // total.
                    totalAbsorbXP += (int)equipConf.absorbFactor;
                    iconView.IconSprite.spriteName = equipConf.icon;
                    if (iconView.ArtifactFrameObj != null)
                    {
                        iconView.ArtifactFrameObj.SetActive(false);
                    }
                    iconView.SetLevel(viewEquip.level);
                    iconView.SetQuality(viewEquip.GetConfQuality());
                    PBEquipEnhanceConf equipEnhanceConf = App.Instance.configMgr.GetEquipEnhanceConf(equipConf.type, viewEquip.GetConfQuality(), viewEquip.level);
                    if (equipEnhanceConf != null)
                    {
                        Logger.Log("return gold: " + equipEnhanceConf.returnGold + ", equip enhance factor: " + equipConf.enhanceFactor);
                        // The cashback is the enhance config's returnGold scaled by the equip's
                        // enhanceFactor, then truncated. Example: returnGold 200 with
                        // enhanceFactor 0.5 adds 100 gold.
                        totalSellGold += (int)(equipEnhanceConf.returnGold * equipConf.enhanceFactor);
                    } else
                    {
                        Logger.LogWarning("Warning: cannot get equip enhance config of equip type: " + equipConf.type + ", quality: " + viewEquip.GetConfQuality() + ", level: " + viewEquip.level);
                    }
                } else
                {
                    iconView.gameObject.SetActive(false);
                }
            }
        }

        // 清除剩下的
        for (int i = selectedIDs.Count; i < SelectedIconViews.Length; i++)
        {
            SelectedIconViews[i].gameObject.SetActive(false);
        }

        // When the level-up XP is not positive, the progress bar and XP label are left untouched.
        // The cashback label below is still updated.
        int maxXP = _viewArtifact.GetConfLevelUpXp();
        if (maxXP > 0)
        {
            // Builds a cumulative XP figure: the previous level threshold, plus XP already held,
            // plus the absorbed XP. Example: 100 + 30 + 80 = 210; with maxXP 200 the bar fills and
            // the next level is previewed.
            int totalXP = _viewArtifact.GetConfPreviousLevelUpXp() + _viewArtifact.xp + totalAbsorbXP;
            
            if (totalXP >= maxXP)
            {
                EXProgressBar.SetProgress(1.0f, 0);
                // 开始显示下一个级别的属性
                var nextLevelConf = App.Instance.configMgr.GetArtifactLevelConfByTotalXP(_viewArtifact.gid, totalXP);
                // This level-0 config is used only in the log line below.
                var currLevelConf = App.Instance.configMgr.GetArtifactLevelConf(_viewArtifact.gid, 0);
                if (nextLevelConf != null)
                {
                    List<PBArtifactAttrConf> attrConfs = _viewArtifact.GetConfArtifactAttr();
                    for (int i = 0; i < Mathf.Min(EffectLabels.Length, nextLevelConf.attrConfs.Count); i++)
                    {
                        PBArtifactAttrConf attrConf = attrConfs[i];
                        PBArtifactAttrConf nextAttrConf = nextLevelConf.attrConfs[i];
                        // Each row shows the current value plus the gain at the level the total XP
                        // reaches. Example: current extra 40 and target extra 55 give "Name: 40
                        // +15"; with no gain the suffix is omitted.
                        int extraDiff = (int)(nextAttrConf.extra - attrConf.extra);
                        var conf = App.Instance.configMgr.GetAttributeConf(attrConf.attrType);
                        EffectLabels[i].text = App.Instance.TextMgr.GetMutiText(conf.nameId) + ": " + attrConf.extra + 
                            (extraDiff != 0 ? " +" + extraDiff : string.Empty);
                        IconSprites[i].spriteName = conf.icon;
                    }
                    Logger.Log("Level 0 upgrade XP: " + currLevelConf.levelUpXp + 
                        "Target level: " + nextLevelConf.level + ", passive: " + nextLevelConf.passiveSkillGid +
                        ", attrs: " + string.Join(", ", nextLevelConf.attrConfs.Select(x => AttributeNameMap.Instance.GetAttrString(x.attrType) + ":" + x.extra).ToArray()));
                } else
                {
                    Logger.LogWarning("Cannot load target level configuration of artifact.");
                }
            } else
            {
                // Below the threshold, the bar shows progress within the current level section.
                // Example: xp 30, absorb 50 and section XP 100 give 0.8.
                EXProgressBar.SetProgress((float)(_viewArtifact.xp + totalAbsorbXP) / (float)_viewArtifact.GetConfLevelUpSectionXP(), 0);
            }
            XPLabel.text = App.Instance.TextMgr.GetMutiText("text_335") + ": " + totalAbsorbXP;
        }
        CashbackLabel.text = App.Instance.TextMgr.GetMutiText("text_339") + ": " + totalSellGold;
    }

    /// <summary>
    /// A null artifact is stored but no widget is updated.
    /// </summary>
    public void SetData(PBViewHeroArtifact a)
    {
        _viewArtifact = a;
        if (a != null)
        {
            IconView.IconSprite.spriteName = a.GetConfIconName();
            IconView.SetLevel(a.level);
            IconView.SetQuality(a.GetConfQuality());

            TitleLabel.text = App.Instance.TextMgr.GetMutiText(a.GetConfNameID());
            TitleLabel.color = a.GetConfQualityColor();

            if (a.heroId != 0)
            {
                WearerLabel.gameObject.SetActive(true);
                WearerLabel.text = ArtifactListItem.GetWearerString(a.heroId);
            } else
            {
                WearerLabel.gameObject.SetActive(false);
            }
            PassiveSkillLabel.text = a.GetConfPassiveSkillTitleString() + "\n" + a.GetConfPassiveSkillInfoString();
            InfoLabel.text = App.Instance.TextMgr.GetMutiText(a.GetConfInfo());
            List<PBArtifactAttrConf> confs = a.GetConfArtifactAttr();
            // Shows at most EffectLabels.Length attributes. If the artifact has more, the extras
            // are not displayed, and the hiding loop below does not run.
            for (int i = 0; i < Mathf.Min(EffectLabels.Length, confs.Count); i++)
            {
                PBArtifactAttrConf attrConf = confs[i];
                var conf = App.Instance.configMgr.GetAttributeConf(attrConf.attrType);
                EffectLabels[i].gameObject.SetActive(true);
                EffectLabels[i].text = App.Instance.TextMgr.GetMutiText(conf.nameId) + ": " + (int)attrConf.extra;
                IconSprites[i].spriteName = conf.icon;
            }
            for (int i = confs.Count; i < EffectLabels.Length; i++)
            {
                EffectLabels[i].gameObject.SetActive(false);
                EffectLabels[i].text = string.Empty;
            }

            // Shows the stored XP only, then clears the selection so the preview restarts from
            // this artifact.
            EXProgressBar.SetProgress((float)a.xp / (float)a.GetConfLevelUpSectionXP(), 1);
            selectedIDs.Clear();
            RefreshSelected();
        }
    }

    /// <summary>
    /// Called by the selection frame once the player confirms. OnSlotClick registers it.
    /// </summary>
    void OnItemSelect(List<long> ids)
    {
        SelectedIDs = ids;
    }

    /// <summary>
    /// Sorts ascending by quality, then by level, and returns 0 only when both are equal. Example:
    /// quality 1 level 5 against quality 2 level 1 gives -1, so the lower quality comes first.
    /// </summary>
    private static int AutoSelectComparator(PBViewHeroArtifact a, PBViewHeroArtifact b)
    {
        if (a.GetConfQuality() == b.GetConfQuality() && a.level == b.level)
        {
            return 0;
        }
        return (a.GetConfQuality() > b.GetConfQuality()
            || (a.GetConfQuality() == b.GetConfQuality() && a.level > b.level))
            ? 1 : -1;
    }

    /// <summary>
    /// Same ordering as AutoSelectComparator, applied to equips.
    /// </summary>
    private static int AutoSelectEquipComparator(PBViewEquip a, PBViewEquip b)
    {
        if (a.GetConfQuality() == b.GetConfQuality() && a.level == b.level)
        {
            return 0;
        }
        return (a.GetConfQuality() > b.GetConfQuality()
            || (a.GetConfQuality() == b.GetConfQuality() && a.level > b.level))
            ? 1 : -1;
    }

    /// <summary>
    /// Fills at most 6 slots, artifacts first and then equips. Only unworn items at or below
    /// BasicArtifactLevel are used, lowest quality and level first. The target artifact itself is
    /// excluded. The limit of 6 must not exceed SelectedIconViews.Length.
    /// </summary>
    public void OnAutoSelect()
    {
        Logger.Log("On Auto Select triggered.");
        DataSysUser userDataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        List<PBViewHeroArtifact> filteredArtifacts = new List<PBViewHeroArtifact>();
        filteredArtifacts.AddRange(userDataSys.user.artifacts);
        filteredArtifacts.RemoveAll(a => a.id == _viewArtifact.id || a.heroId != 0);
        filteredArtifacts.Sort(AutoSelectComparator);

        selectedIDs.Clear();
        int maxClicked = 0;
        // After the loop, maxClicked equals the number of artifacts added. Example: qualities 1,
        // 1, 2, 3 add three artifacts, stop at index 3, and leave three slots for equips.
        for (; maxClicked < Mathf.Min(filteredArtifacts.Count, 6); maxClicked++)
        {
            Logger.Log("Adding item #" + maxClicked + " into selectedIDs.");
            var artifact = filteredArtifacts[maxClicked];
            if (artifact.GetConfQuality() <= BasicArtifactLevel)
            {
                selectedIDs.Add(artifact.id);
            } else
            {
                break;
            }
        }

        if (maxClicked < 6)
        {
            List<PBViewEquip> filteredEquips = new List<PBViewEquip>();
            filteredEquips.AddRange(userDataSys.user.equips);
            filteredEquips.RemoveAll(e => e.heroId != 0);
            filteredEquips.Sort(AutoSelectEquipComparator);
            // Equips only fill the slots the artifact pass left free, and they stop at the first
            // equip above the quality ceiling.
            for (int i = 0; maxClicked + i < 6 && i < filteredEquips.Count; i++)
            {
                var equip = filteredEquips[i];
                if (equip.GetConfQuality() <= BasicArtifactLevel)
                {
                    selectedIDs.Add(equip.id);
                } else
                {
                    break;
                }
            }
        }

        // Warns when nothing qualifies, but still refreshes so the slots and preview reflect the
        // cleared selection.
        if (selectedIDs.Count == 0)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_625"));
        }
        RefreshSelected();
    }

    public void OnEnhance()
    {
        // The enhance is triggered indirectly. A GUISendUpwardsMsg with this gameObject and the
        // method name OnEnhanceInternal goes through the frame manager's message manager. That
        // method is referenced only by this string, so renaming it breaks the link.
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "OnEnhanceInternal", null));
    }

    /// <summary>
    /// Refuses to run at the highest level or with an empty selection. Otherwise it splits the
    /// selection for the request and remembers whether any equip carries a gem, which chooses the
    /// success toast.
    /// </summary>
    internal void OnEnhanceInternal()
    {
        if (_viewArtifact.IsHighestLevel())
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_209"));
            return;
        }

        if (selectedIDs.Count == 0)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_327"));
            return;
        }

        // 分离出圣遗物和装备
        List<long> equipIDs = new List<long>();
        List<long> artifactIDs = new List<long>();
        DataSysItem itemDataSys = (DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
        bool hasGem = false;
        foreach (long id in selectedIDs)
        {
            PBViewEquip viewEquip = itemDataSys.GetEquip(id);
            if (viewEquip == null)
            {
                // Any id not found as an equip is sent as an artifact id.
                artifactIDs.Add(id);
            } else
            {
                equipIDs.Add(id);
                if (viewEquip.HasAnyGem())
                {
                    hasGem = true;
                }
            }
        }

        // Captured before the request, so the callback can tell whether the target's level
        // changed. The level-up toast appears only if _viewArtifact has been replaced by a copy
        // with a different level, for example through OnDataChange, before the callback runs.
        int heroArtifactLevel = _viewArtifact.level;
        // The callback lives in a static field, so only one pending enhance is tracked. It is
        // cleared after any response, including a null one, and a failed response leaves the
        // selection unchanged.
        HttpArtifactHandler.EnhanceCallback = (msg =>
        {
            if (msg != null)
            {
                if (_viewArtifact != null && heroArtifactLevel != _viewArtifact.level)
                {
                    UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_329"), 
                        App.Instance.TextMgr.GetMutiText(_viewArtifact.GetConfNameID()), _viewArtifact.level + 1));
                }
                else if (hasGem)
                {
                    UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_526"));
                } else
                {
                    UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_876"));
                }
                enhanceParticle.Play();
                selectedIDs.Clear();
                RefreshSelected();
            }
            HttpArtifactHandler.EnhanceCallback = null;
        });
        // Sent only after the callback is installed, so the response always finds it.
        HttpArtifactSender.SendEnhanceRequest(artifactIDs, equipIDs, _viewArtifact.id);
    }

    /// <summary>
    /// Opens the selection frame only when the target can still level up and at least one unworn
    /// artifact or equip exists.
    /// </summary>
    public void OnSlotClick()
    {
        if (!_viewArtifact.IsHighestLevel())
        {
            DataSysUser userDataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            int availableCount = userDataSys.user.artifacts.Where(a => a.heroId == 0).Count()
                + userDataSys.user.equips.Where(e => e.heroId == 0).Count();
            if (availableCount > 0)
            {
                // The frame is activated before it is fetched and configured. It receives the
                // confirm callback and the current selection, and the target's id is blocked so it
                // cannot be chosen.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.ArtifactEnhanceSelection);
                var frame = (ArtifactEnhanceSelectionFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ArtifactEnhanceSelection);
                frame.OnSelectionConfirmed = OnItemSelect;
                frame.SetSelectedIDs(selectedIDs);
                frame.ClearBlockIDs();
                frame.AddBlockID(_viewArtifact.id);
            } else
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_626"));
            }
        } else
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_209"));
        }
    }
}
