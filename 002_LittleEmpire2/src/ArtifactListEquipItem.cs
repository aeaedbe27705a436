/*
 * Shows one equipment entry in a scrolling list and turns its checkbox into adding or removing the
 * equipment's id in a shared selection container. PushData takes a row object built by the list
 * controller and passes it to SetData. SetData fills the icon, name, action-button text, absorb
 * experience, wearer and attribute labels from the equipment config and the artifact frame. The
 * toggle is never set directly during a refresh. DelaySetCheck records the wanted state and the
 * next Update applies it. OnItemSelect ignores toggle changes while such a request is pending, so
 * Update's own change does not alter the selection.
 */
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;
using System;
using UnityEngine;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.Base;

public class ArtifactListEquipItem : MonoBehaviour
{

    /// <summary>
    /// Per-row state handed to PushData. IsEarlierUsed is the checked state, and OnItemSelect
    /// writes it back so that the same object shows the same check when pushed again.
    /// </summary>
    public class ArtifactListEquipItemData
    {
        public PBViewEquip Equip;
        public bool IsEarlierUsed;
        /// <summary>
        /// 已装备则不为0
        /// </summary>
        public long HeroID;

        /// <summary>
        /// ArtifactListEquipController passes 0 for heroID in every call it makes here.
        /// </summary>
        public static ArtifactListEquipItemData Make(PBViewEquip equip, bool isEarlierUsed, long heroID = 0) {
            return new ArtifactListEquipItemData {
                Equip = equip,
                IsEarlierUsed = isEarlierUsed,
                HeroID = heroID
            };
        }
    }


    public UILabel NameLabel;
    public UILabel WearerLabel;
    public UILabel[] AttrNameLabels;

    // 被动技能名
    public UILabel PassiveSkillLabel;

    public UILabel EXPLabel;
    public RichIconView IconView;
    public UILabel RightButtonLabel;

    public EnhanceInputSelectionContainter SelectionContainer;
	
	/// <summary>
	/// Quality at or above this value is one of two conditions for the confirm-dialog branch in
	/// OnItemSelect.
	/// </summary>
	public const int HighQualityThreshold = 3;
	/// <summary>
	/// Only fills the number into the limit message; SelectionContainer.IsFull decides whether the
	/// limit is reached.
	/// </summary>
	private const int MaxAbsorbLimit = 6;

    private ArtifactListEquipItemData _sourceData;
    private PBViewEquip _equip;
    /// <summary>
    /// Set表示是否选中实际的ToggleUI组件
    /// disable the OnChange event handler to eliminate the infinite calling
    /// </summary>
    private bool _delaySetChecked;
    /// <summary>
    /// Starts true so that, until the first DelaySetCheck call, the first Update turns the toggle
    /// on.
    /// </summary>
    private bool _delaySetCheckedOn = true;
	
    /// <summary>
    /// Reset to false by every SetData. Together with a quality of at least HighQualityThreshold,
    /// it gates the confirm dialog in OnItemSelect.
    /// </summary>
    private bool _isConfirmResponded;
    private UIToggle _toggle;
    private bool _isEnhanceBtn;
    /// <summary>
    /// Keeps the value from an earlier SetData when a later call resolves heroID to 0.
    /// </summary>
    private long _wearedHeroID;

    void Awake()
    {
        _toggle = GetComponentInChildren<UIToggle>();
    }

    void Start()
    {
    }	

    void Update()
    {
        if (_toggle != null)
        {
            // Applies at most one pending request per frame. Each flag is cleared only after the
            // assignment, so an OnItemSelect raised by that assignment still sees the flag set and
            // leaves the selection untouched.
            if (_delaySetChecked)
            {
                _toggle.value = false;
                _delaySetChecked = false;
            }
            else if (_delaySetCheckedOn)
            {
                _toggle.value = true;
                _delaySetCheckedOn = false;
            }
        }
    }

    private void DelaySetCheck(bool check)
    {
        // Sets exactly one of the two flags: true gives on=true and off=false, while false gives
        // on=false and off=true. A second call before the next Update overwrites the first.
        _delaySetChecked = !(_delaySetCheckedOn = check);
    }

    public void PushData(object obj)
    {
        // Throws InvalidCastException for any other type. The object is kept so that OnItemSelect
        // can write the checked state back into it.
        _sourceData = (ArtifactListEquipItemData)obj;
        SetData(_sourceData.Equip, _sourceData.IsEarlierUsed, _sourceData.HeroID);
    }

    public void SetData(PBViewEquip equip, bool earlierChecked, long heroID)
    {
        _equip = equip;
        var equipConf = App.Instance.configMgr.GetEquipConf(equip.gid);
        IconView.IconSprite.SpriteName = equipConf.icon;
        IconView.SetLevel(equip.level);
        IconView.SetQuality(equip.GetConfQuality());
        
        NameLabel.text = App.Instance.TextMgr.GetMutiText(equipConf.nameId);
        NameLabel.effectColor = equip.GetConfQualityColor();

        // In select mode the button becomes the enhance action. Otherwise it becomes the wear
        // action, and heroID is replaced by the frame's target hero. When RightButtonLabel is null
        // or GetFrame returns null, _isEnhanceBtn keeps its previous value.
        if (RightButtonLabel != null) {
            var artifactFrame = (ArtifactFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Artifact);
            if (artifactFrame != null) {
                _isEnhanceBtn = artifactFrame.SelectMode;
                if (_isEnhanceBtn) {
                    RightButtonLabel.text = App.Instance.TextMgr.GetMutiText("text_325");
                }
                else {
                    heroID = artifactFrame.TargetHeroID;
                    RightButtonLabel.text = App.Instance.TextMgr.GetMutiText("text_349");
                }
            }
        }
        if (heroID != 0) {
            _wearedHeroID = heroID;
        }

        if (EXPLabel != null)
        {
            EXPLabel.text = App.Instance.TextMgr.GetMutiText("extra_exp") + ": " + equipConf.absorbFactor;
        }

        if(WearerLabel != null)
        {
            // Uses the equip's own heroId, not the heroID parameter.
            WearerLabel.text = ArtifactListItem.GetWearerString(equip.heroId);
        }

        PassiveSkillLabel.text = string.Empty;

        var attributes = equip.GetConfArtifactAttr();
        // Fills at most as many labels as exist; attributes beyond the label count are not shown.
        for (int i = 0; i < Mathf.Min(AttrNameLabels.Length, attributes.Count); ++i)
        {
            var attr = attributes[i];
            string attrText = AttributeNameMap.Instance.GetAttrString(attr.attrType);
            AttrNameLabels[i].text = attrText;
            if (string.IsNullOrEmpty(attrText))
            {
                Logger.Log("Warning: empty attribute name. Type GID: " + attr.attrType);
            }
            // The value is initValue + level * attrGrowth, divided by 100 for percentage types.
            // Example: initValue 150, attrGrowth 20 and level 3 give 210, shown as "2.1%" for a
            // percentage type or "210" otherwise.
            AttrNameLabels[i].text = AttributeNameMap.Instance.GetAttrString(attr.attrType) + ": " + (DataSysUser.IsAbilityTypePercentageShow(attr.attrType) ? ((attr.initValue + equip.level * attr.attrGrowth) / 100d).ToString() + "%" : (attr.initValue + equip.level * attr.attrGrowth).ToString());
        }
        // Blanks labels left over from a longer earlier attribute list. It does nothing when the
        // attributes fill or exceed the labels.
        for (int i = attributes.Count; i < AttrNameLabels.Length; ++i)
        {
            AttrNameLabels[i].text = string.Empty;
        }

        _isConfirmResponded = false;
        DelaySetCheck(earlierChecked);  // 设置选中状态，应在文字显示代码之后
    }

    /// <summary>
    /// Dispatches on the mode recorded by the last SetData that found the artifact frame.
    /// </summary>
    public void OnRightBtn()
    {
        if (_isEnhanceBtn)
            OnEnhanceBtn();
        else
            OnWearBtn();
    }

    private void OnWearBtn()
    {
    }

    private void OnEnhanceBtn()
    {
    }

    public void OnItemSelect()
    {
        if (_equip != null)
        {
            // Toggle changes are skipped while a DelaySetCheck request is still waiting for
            // Update.
            if (!_delaySetCheckedOn && !_delaySetChecked)
            {
                if (SelectionContainer != null)
                {
                    if (UIToggle.current.value)
                    {
                        // A full container rejects the check and schedules the toggle back off for
                        // the next Update.
                        if (SelectionContainer.IsFull())
                        {
                            UICommon.ShowMessageBox(
                                string.Format(
                                    App.Instance.TextMgr.GetMutiText("extra_error_artifact_absort_limit"), MaxAbsorbLimit));
                            DelaySetCheck(false);
							
						} else if (_equip.GetConfQuality() >= HighQualityThreshold && _isConfirmResponded) {
							App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
							CommonDialogFrame.instance.message = App.Instance.TextMgr.GetMutiText("extra_artifact_confirm_high_quality_absorb");
							CommonDialogFrame.instance.ShowCancelButton = true;
							// The handler is added to the dialog's event. Confirming adds the id,
							// and cancelling schedules the toggle off.
							CommonDialogFrame.instance.OnDialogConfirm += (bool confirmed) => {
                                if (confirmed)
                                {
                                    SelectionContainer.AddSelectedID(_equip.id);
                                }
                                else
                                {
                                    DelaySetCheck(false);
                                }
                            };
							
						}
                        else
                        {
                            _sourceData.IsEarlierUsed = true;
                            SelectionContainer.AddSelectedID(_equip.id);
                        }
                    }
                    else
                    {
                        // Unchecking always removes the id, with no limit or quality check.
                        _sourceData.IsEarlierUsed = false;
                        SelectionContainer.RemoveSelectedID(_equip.id);
                    }
                }
                else
                {
                    Logger.LogWarning("Missing selection container binding to triggered equip list item.");
                }
            }
        }
        else
        {
            Logger.LogWarning("Null equip of equip list item.");
        }
    }

    public void OnItemIconClick()
    {
    }
}
