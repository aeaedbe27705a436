/*
 * Fills a task-completion panel for one task: the description label and up to seven reward slots.
 * SetTaskCompleteDesc reads the current tab from TaskListFrame.Instance to choose the ordinary
 * task config (tab 1) or the daily task config (tab 2). It hides every slot, then walks the task's
 * reward list and turns slots back on by position. Slots one and two show only a count, while
 * slots three to seven also get an icon from SetIconType and type styling from the ItemFrames and
 * ItemBackgrounds arrays. The GetReward helpers each read one reward count from the ordinary task
 * config.
 */
using UnityEngine;
using LittleEmpire2;


public class TaskCompleteFrameWrapper : MonoBehaviour 
{
    /// <summary>
    /// Its UILabel receives the task name text; the object must carry a UILabel, or the
    /// GetComponent result is null and setting the text fails.
    /// </summary>
    public GameObject Desc;

    /// <summary>
    /// Slots one and two have no backing sprite. This code only toggles them and writes a count; it
    /// never changes their icon sprites.
    /// </summary>
    public UISprite RewardIcon1;
    public UILabel Reward1;
    public UISprite RewardIcon2;
    public UILabel Reward2;

    /// <summary>
    /// Slots three to seven each have an icon, a count label and a backing sprite Back3 to Back7,
    /// and all three are toggled together.
    /// </summary>
    public UISprite RewardIcon3;
    public UILabel Reward3;
    public UISprite Back3;

    public UISprite RewardIcon4;
    public UILabel Reward4;
    public UISprite Back4;

    public UISprite RewardIcon5;
    public UILabel Reward5;
    public UISprite Back5;

    public UISprite RewardIcon6;
    public UILabel Reward6;
    public UISprite Back6;

    public UISprite RewardIcon7;
    public UILabel Reward7;
    public UISprite Back7;

    /// <summary>
    /// SetIconType switches a sprite between these atlases by reward category. HeadAtlas may be
    /// left unassigned, which turns off the hero branch there.
    /// </summary>
    public UIAtlas ArtifactAtlas;
    public UIAtlas EquipAtlas;
    public UIAtlas CommonAtlas;
    public UIAtlas HeadAtlas;

    /// <summary>
    /// These are parallel arrays indexed by slot number minus three: element 0 styles slot three
    /// and element 4 styles slot seven. A task with seven rewards therefore needs at least five
    /// entries in each.
    /// </summary>
    public ItemFrame[] ItemFrames;
    public ItemBackground[] ItemBackgrounds;

    void Start () 
    {

    }

    /// <summary>
    /// index is used as the config key: it is passed straight to GetTaskConf or GetDailyTaskConf,
    /// depending on the tab. A tab value other than 1 or 2 leaves the panel untouched.
    /// </summary>
    private void SetTaskCompleteDesc(int index)
    {
        // TabIndex is read from the live TaskListFrame instance, so that frame must have been
        // constructed before this runs.
        if (LittleEmpire2.GameLogic.UI.TaskListFrame.Instance.TabIndex == 1)
        {
            var taskInfo = App.Instance.configMgr.GetTaskConf(index);
            UILabel label = Desc.GetComponent<UILabel>();
            label.text = App.Instance.TextMgr.GetMutiText(taskInfo.nameId);
            // All seven slots are hidden before filling, so a task with fewer rewards does not
            // show leftovers. For example, showing a 3-reward task after a 5-reward one would
            // otherwise leave slots four and five with the old task's values.
            RewardIcon1.gameObject.SetActive(false);
            Reward1.gameObject.SetActive(false);
            RewardIcon2.gameObject.SetActive(false);
            Reward2.gameObject.SetActive(false);
            Back3.gameObject.SetActive(false);
            RewardIcon3.gameObject.SetActive(false);
            Reward3.gameObject.SetActive(false);
            Back4.gameObject.SetActive(false);
            RewardIcon4.gameObject.SetActive(false);
            Reward4.gameObject.SetActive(false);
            Back5.gameObject.SetActive(false);
            RewardIcon5.gameObject.SetActive(false);
            Reward5.gameObject.SetActive(false);
            Back6.gameObject.SetActive(false);
            RewardIcon6.gameObject.SetActive(false);
            Reward6.gameObject.SetActive(false);
            Back7.gameObject.SetActive(false);
            RewardIcon7.gameObject.SetActive(false);
            Reward7.gameObject.SetActive(false);
            // i is the 1-based position of a reward in taskInfo.rewards and selects its slot.
            // Rewards after the seventh still advance i but match no branch, so they are never
            // shown.
            int i = 1;
            foreach (var item in taskInfo.rewards)
            {
                if (i == 1)
                {
                    // Slots one and two stay hidden when their count is 0, whereas slots three to
                    // seven are shown even for a zero count.
                    if (item.count != 0)
                    {
                        RewardIcon1.gameObject.SetActive(true);
                        Reward1.gameObject.SetActive(true);
                        Reward1.text = item.count.ToString();
                    }
                }

                if (i == 2)
                {
                    if (item.count != 0)
                    {
                        RewardIcon2.gameObject.SetActive(true);
                        Reward2.gameObject.SetActive(true);
                        Reward2.text = item.count.ToString();
                    }
                }

                if (i == 3)
                {
                    RewardIcon3.gameObject.SetActive(true);
                    Reward3.gameObject.SetActive(true);
                    Back3.gameObject.SetActive(true);
                    // Example: the third reward fills RewardIcon3 and styles ItemFrames[0] and
                    // ItemBackgrounds[0]. Its item.level becomes the gem level index, or the
                    // second argument of the hero config lookup, inside SetIconType.
                    SetIconType(ref RewardIcon3, (GlobalType)item.type, item.level);
                    ItemFrames[0].SetItemType((GlobalType)item.type);
                    ItemBackgrounds[0].SetItemType((GlobalType)item.type);
                    Reward3.text = item.count.ToString();
                }

                if (i == 4)
                {
                    RewardIcon4.gameObject.SetActive(true);
                    Reward4.gameObject.SetActive(true);
                    Back4.gameObject.SetActive(true);
                    SetIconType(ref RewardIcon4, (GlobalType)item.type, item.level);
                    ItemFrames[1].SetItemType((GlobalType)item.type);
                    ItemBackgrounds[1].SetItemType((GlobalType)item.type);
                    Reward4.text = item.count.ToString();
                }

                if (i == 5)
                {
                    RewardIcon5.gameObject.SetActive(true);
                    Reward5.gameObject.SetActive(true);
                    Back5.gameObject.SetActive(true);
                    SetIconType(ref RewardIcon5, (GlobalType)item.type, item.level);
                    ItemFrames[2].SetItemType((GlobalType)item.type);
                    ItemBackgrounds[2].SetItemType((GlobalType)item.type);
                    Reward5.text = item.count.ToString();
                }

                if (i == 6)
                {
                    RewardIcon6.gameObject.SetActive(true);
                    Reward6.gameObject.SetActive(true);
                    Back6.gameObject.SetActive(true);
                    SetIconType(ref RewardIcon6, (GlobalType)item.type, item.level);
                    ItemFrames[3].SetItemType((GlobalType)item.type);
                    ItemBackgrounds[3].SetItemType((GlobalType)item.type);
                    Reward6.text = item.count.ToString();
                }

                if (i == 7)
                {
                    RewardIcon7.gameObject.SetActive(true);
                    Reward7.gameObject.SetActive(true);
                    Back7.gameObject.SetActive(true);
                    SetIconType(ref RewardIcon7, (GlobalType)item.type, item.level);
                    ItemFrames[4].SetItemType((GlobalType)item.type);
                    ItemBackgrounds[4].SetItemType((GlobalType)item.type);
                    Reward7.text = item.count.ToString();
                }

                i++;
                
            }
        }

        // Tab 2 repeats the same slot layout using the daily-task table. Any change to the slot
        // handling in one branch needs the same change in the other.
        if (LittleEmpire2.GameLogic.UI.TaskListFrame.Instance.TabIndex == 2)
        {
            var taskInfo = App.Instance.configMgr.GetDailyTaskConf(index);
            UILabel label = Desc.GetComponent<UILabel>();
            label.text = App.Instance.TextMgr.GetMutiText(taskInfo.nameId);
            RewardIcon1.gameObject.SetActive(false);
            Reward1.gameObject.SetActive(false);
            RewardIcon2.gameObject.SetActive(false);
            Reward2.gameObject.SetActive(false);
            Back3.gameObject.SetActive(false);
            RewardIcon3.gameObject.SetActive(false);
            Reward3.gameObject.SetActive(false);
            Back4.gameObject.SetActive(false);
            RewardIcon4.gameObject.SetActive(false);
            Reward4.gameObject.SetActive(false);
            Back5.gameObject.SetActive(false);
            RewardIcon5.gameObject.SetActive(false);
            Reward5.gameObject.SetActive(false);
            Back6.gameObject.SetActive(false);
            RewardIcon6.gameObject.SetActive(false);
            Reward6.gameObject.SetActive(false);
            Back7.gameObject.SetActive(false);
            RewardIcon7.gameObject.SetActive(false);
            Reward7.gameObject.SetActive(false);
            int i = 1;
            foreach (var item in taskInfo.rewards)
            {
                if (i == 1)
                {
                    if (item.count != 0)
                    {
                        RewardIcon1.gameObject.SetActive(true);
                        Reward1.gameObject.SetActive(true);
                        Reward1.text = item.count.ToString();
                    }
                }

                if (i == 2)
                {
                    if (item.count != 0)
                    {
                        RewardIcon2.gameObject.SetActive(true);
                        Reward2.gameObject.SetActive(true);
                        Reward2.text = item.count.ToString();
                    }
                }

                if (i == 3)
                {
                    RewardIcon3.gameObject.SetActive(true);
                    Reward3.gameObject.SetActive(true);
                    Back3.gameObject.SetActive(true);
                    SetIconType(ref RewardIcon3, (GlobalType)item.type, item.level);
                    ItemFrames[0].SetItemType((GlobalType)item.type);
                    ItemBackgrounds[0].SetItemType((GlobalType)item.type);
                    Reward3.text = item.count.ToString();
                }

                if (i == 4)
                {
                    RewardIcon4.gameObject.SetActive(true);
                    Reward4.gameObject.SetActive(true);
                    Back4.gameObject.SetActive(true);
                    SetIconType(ref RewardIcon4, (GlobalType)item.type, item.level);
                    ItemFrames[1].SetItemType((GlobalType)item.type);
                    ItemBackgrounds[1].SetItemType((GlobalType)item.type);
                    Reward4.text = item.count.ToString();
                }

                if (i == 5)
                {
                    RewardIcon5.gameObject.SetActive(true);
                    Reward5.gameObject.SetActive(true);
                    Back5.gameObject.SetActive(true);
                    SetIconType(ref RewardIcon5, (GlobalType)item.type, item.level);
                    ItemFrames[2].SetItemType((GlobalType)item.type);
                    ItemBackgrounds[2].SetItemType((GlobalType)item.type);
                    Reward5.text = item.count.ToString();
                }

                if (i == 6)
                {
                    RewardIcon6.gameObject.SetActive(true);
                    Reward6.gameObject.SetActive(true);
                    Back6.gameObject.SetActive(true);
                    SetIconType(ref RewardIcon6, (GlobalType)item.type, item.level);
                    ItemFrames[3].SetItemType((GlobalType)item.type);
                    ItemBackgrounds[3].SetItemType((GlobalType)item.type);
                    Reward6.text = item.count.ToString();
                }

                if (i == 7)
                {
                    RewardIcon7.gameObject.SetActive(true);
                    Reward7.gameObject.SetActive(true);
                    Back7.gameObject.SetActive(true);
                    SetIconType(ref RewardIcon7, (GlobalType)item.type, item.level);
                    ItemFrames[4].SetItemType((GlobalType)item.type);
                    ItemBackgrounds[4].SetItemType((GlobalType)item.type);
                    Reward7.text = item.count.ToString();
                }

                i++;

            }
        }
    }

    // 图标:装备、道具、宝石、碎片、英雄
    public void SetIconType(ref UISprite sprite, GlobalType type, int unitArgIndex = 0)
    {
        // Uses the first category test the type passes, in this order: artifact, equip, item, gem,
        // artifact fragment, hero, hero soul, player property; a type matching none is only
        // logged. A null sprite falls back to the UISprite on this GameObject, and because sprite
        // is passed by ref, the caller's variable then holds that component.
        if (sprite == null)
        {
            sprite = GetComponent<UISprite>();
        }
        if (type.IsArtifact())
        {
            // Each config branch uses the type's int value as the config key. When the lookup
            // returns null, a warning is logged and the sprite keeps its previous atlas and sprite
            // name.
            var conf = App.Instance.configMgr.GetArtifactConf((int)type);
            if (conf != null)
            {
                sprite.atlas = ArtifactAtlas;
                sprite.spriteName = conf.icon;
            }
            else
            {
                Logger.LogWarning("[ItemIcon] Failed to load config of artifact type: " + (int)type);
            }
        }
        else if (type.IsEquip())
        {
            var conf = App.Instance.configMgr.GetEquipConf((int)type);
            if (conf != null)
            {
                sprite.atlas = EquipAtlas;
                sprite.spriteName = conf.icon;
            }
            else
            {
                Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
            }
        }
        else if (type.IsItem())
        {
            var conf = App.Instance.configMgr.GetItemConf((int)type);
            if (conf != null)
            {
                sprite.atlas = CommonAtlas;
                sprite.spriteName = conf.icon;
            }
            else
            {
                Logger.LogWarning("[ItemIcon] Failed to load config of item type: " + (int)type);
            }
        }
        else if (type.IsGem())
        {
            var conf = App.Instance.configMgr.GetGemConf((int)type);
            if (conf != null)
            {
                // unitArgIndex selects the gem's entry in conf.levels, so the default 0 uses the
                // first level's icon. A null entry logs both the type and the level. Gem icons
                // come from EquipAtlas, the same atlas as equipment.
                var em = conf.levels[unitArgIndex];
                if (em != null)
                {
                    sprite.atlas = EquipAtlas;
                    sprite.spriteName = em.icon;
                }
                else
                {
                    Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type + ", level: " + unitArgIndex);
                }
            }
            else
            {
                Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type);
            }
        }
        else if (type.IsArtifactFragment())
        {
            var conf = App.Instance.configMgr.GetArtifactFragmentConf((int)type);
            if (conf != null)
            {
                sprite.atlas = ArtifactAtlas;
                sprite.spriteName = conf.icon;
            }
            else
            {
                Logger.LogWarning("[ItemIcon] Failed to load config of artifact fragment type: " + (int)type);
            }
        }
        else if (type.IsHero() && HeadAtlas != null)
        {
            // This branch runs only when HeadAtlas is assigned; otherwise a hero type falls
            // through to the soul and player-property tests below. The atlas is set before the
            // lookup, so an unknown hero leaves HeadAtlas in place with the old sprite name.
            sprite.atlas = HeadAtlas;
            var conf = App.Instance.configMgr.GetWarriorConf((int)type, unitArgIndex);
            if (conf != null)
            {
                sprite.spriteName = conf.icon;
            }
            else
            {
                Logger.Log("Unknown hero type GID: " + (int)type);
            }
        }
        else if (type.IsHeroSoul())
        {
            // A hero soul is drawn with the head icon of the hero it recruits. The soul config
            // supplies recruitHeroId, which is looked up in GetHeroConf with a second argument of
            // 0.
            var conf = App.Instance.configMgr.GetSoulConf((int)type);
            if (conf != null)
            {
                var heroConf = App.Instance.configMgr.GetHeroConf(conf.recruitHeroId, 0);
                if (heroConf != null)
                {
                    sprite.atlas = HeadAtlas;
                    sprite.spriteName = heroConf.icon;
                }
                else
                {
                    Logger.Log("Hero of soul config not found: " + conf.recruitHeroId);
                }
            }
            else
            {
                Logger.Log("Soul conf not found: " + (int)type);
            }
        }
        else if (type.IsPlayerProp())
        {
            // Player properties always use CommonAtlas. Only Gold, Mojo and BindMojo get sprite
            // names, and Mojo and BindMojo share "icon_mojo". Any other player property keeps its
            // previous sprite name on CommonAtlas and is logged.
            sprite.atlas = CommonAtlas;
            if (type == GlobalType.Gold)
            {
                sprite.spriteName = "icon_gold";
            }
            else if (type == GlobalType.Mojo || type == GlobalType.BindMojo)
            {
                sprite.spriteName = "icon_mojo";
            }
            else
            {
                Logger.Log("Unknown player-prop type GID: " + (int)type);
            }
        }
        else
        {
            Logger.Log("Unknown type GID: " + (int)type);
        }

    }

    private string GetRewardIcon(int taskId)
    {
        string icon = string.Empty;
        if (taskId == 98000002)
        {
            icon = string.Empty;
        }
        else if (taskId == 98000006)
        {
            icon = string.Empty;
        }
        return icon;
    }

    /// <summary>
    /// Scans the task's rewards for the first entry whose type equals the constant below and
    /// returns that entry's count, or 0 if none matches. It always reads the ordinary task table,
    /// whatever the current tab is.
    /// </summary>
    private int GetRewardGold(int taskId)
    {
        var taskInfo = App.Instance.configMgr.GetTaskConf(taskId);
        int count = 0;
        foreach (var item in taskInfo.rewards)
        {
            if (item.type == 98000001)
            {
                count = item.count;
                break;
            }
        }
        return count;
    }

    private int GetRewardMojo(int taskId)
    {
        // Uses the same first-match scan as GetRewardGold with a different reward type constant,
        // so a second entry of the same type is never counted.
        var taskInfo = App.Instance.configMgr.GetTaskConf(taskId);
        int count = 0;
        foreach (var item in taskInfo.rewards)
        {
            if (item.type == 98000002)
            {
                count = item.count;
                break;
            }
        }
        return count;
    }

    private int GetRewardXp(int taskId)
    {
        // Uses the same first-match scan again. As with the other two helpers, 0 comes back both
        // when the reward is missing and when its count is 0.
        var taskInfo = App.Instance.configMgr.GetTaskConf(taskId);
        int count = 0;
        foreach (var item in taskInfo.rewards)
        {
            if (item.type == 98000005)
            {
                count = item.count;
                break;
            }
        }
        return count;
    }

	void Update () 
    {
	
	}
}
