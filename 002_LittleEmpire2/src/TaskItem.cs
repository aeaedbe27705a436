/*
 * Fills one row of a task list from a TaskInfo that is either a main task or a daily task, reading
 * the matching config through App.Instance.configMgr and localised text through TextMgr.
 * InitTaskItemID sets the title, description, main icon, link button and progress. It then calls
 * UpdateOtherRewards to lay out up to seven reward slots, and finally applies the finished state,
 * which overrides the progress and link choices made before it. SetIconType picks an atlas and
 * sprite name for a GlobalType and serves both the main icon and reward slots 3 to 7. The stored
 * Info is what OnClick, and the TaskLinkClk component pointing at this row, pass on in their
 * messages.
 */
using UnityEngine;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

public class TaskItem : MonoBehaviour
{
    /// <summary>
    /// Set only by InitTaskItemID and null until the row has been filled; OnClick and TaskLinkClk
    /// send whatever it holds.
    /// </summary>
    public TaskInfo Info;

    /// <summary>
    /// Holds a UILabel that is fetched with GetComponent on every fill instead of being referenced
    /// directly.
    /// </summary>
    public GameObject nameLabel;

    public UILabel Desc;

    public UISprite Icon;

    /// <summary>
    /// MainItemBackground and MainItemFrame are given the same GlobalType as the main Icon.
    /// </summary>
    public ItemBackground MainItemBackground;

    public ItemFrame MainItemFrame;

    public GameObject BtnLink;

    /// <summary>
    /// Element k styles reward slot k + 3, so ItemFrames and ItemBackgrounds each need at least
    /// five elements, covering slots 3 to 7.
    /// </summary>
    public ItemFrame[] ItemFrames;

    public ItemBackground[] ItemBackgrounds;

    public UILabel Progress;

    /// <summary>
    /// Slots 1 and 2 show only a fixed icon and a count; their sprites are never changed here.
    /// </summary>
    public UISprite RewardIcon1;
    public UILabel Reward1;

    public UISprite RewardIcon2;
    public UILabel Reward2;

    /// <summary>
    /// Slots 3 to 7 each have a backing sprite that can be shifted sideways, an icon set by
    /// SetIconType, a count label, and a soul marker that SetIconType shows only for hero souls.
    /// </summary>
    public UISprite Back3;
    public UISprite RewardIcon3;
    public UILabel Reward3;
    public UISprite IconSoul3;

    public UISprite Back4;
    public UISprite RewardIcon4;
    public UILabel Reward4;
    public UISprite IconSoul4;

    public UISprite Back5;
    public UISprite RewardIcon5;
    public UILabel Reward5;
    public UISprite IconSoul5;

    public UISprite Back6;
    public UISprite RewardIcon6;
    public UILabel Reward6;
    public UISprite IconSoul6;

    public UISprite Back7;
    public UISprite RewardIcon7;
    public UILabel Reward7;
    /// <summary>
    /// IconSoul7 is also passed as the soul marker for the main Icon in InitTaskItemID.
    /// </summary>
    public UISprite IconSoul7;

    /// <summary>
    /// Shown only when the task status is 1.
    /// </summary>
    public GameObject Complete;

    /// <summary>
    /// Tinted for finished tasks and reset to white for status 0.
    /// </summary>
    public UISprite Back;

    /// <summary>
    /// SetIconType chooses among these atlases: artifacts and fragments use ArtifactAtlas,
    /// equipment and gems EquipAtlas, items and player properties CommonAtlas, heroes and hero
    /// souls HeadAtlas.
    /// </summary>
    public UIAtlas ArtifactAtlas;
    
    public UIAtlas EquipAtlas;
    
    public UIAtlas CommonAtlas;

    /// <summary>
    /// May be left unassigned; a hero type then skips the hero branch of SetIconType.
    /// </summary>
    public UIAtlas HeadAtlas;

    // Use this for initialization
    void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    /// <summary>
    /// Untyped entry point. The object must be a TaskInfo or the cast throws InvalidCastException;
    /// a null passes the cast but fails on the first field access in InitTaskItemID.
    /// </summary>
    private void InitiateByData(System.Object rObject)
    {
        TaskInfo info = (TaskInfo)rObject;

        InitTaskItemID(info);
    }

    /// <summary>
    /// Handles the two task types in separate blocks that follow the same sequence. A type that is
    /// neither leaves every widget as the previous fill left it, with only Info replaced.
    /// </summary>
    private void InitTaskItemID(TaskInfo rInfo)
    {
        Info = rInfo;

        if (Info.type == TaskType.MainTask)
        {
            // Config is looked up by the task's gid; the cast assumes GetTaskConf returns a
            // PBTaskConf.
            var taskInfo = (com.zenmera.highlordserver.proto.config.PBTaskConf)App.Instance.configMgr.GetTaskConf((int)rInfo.mainTask.taskGid);

            UILabel Label = nameLabel.GetComponent<UILabel>();
            Label.text = App.Instance.TextMgr.GetMutiText(taskInfo.nameId);

            Desc.text = App.Instance.TextMgr.GetMutiText(taskInfo.targetDescId);

            // The config stores the icon as a string. int.Parse throws FormatException if it is
            // not an integer, and that happens before any reward slot is updated.
            int icon = int.Parse(taskInfo.icon);

            // The main icon shares IconSoul7 with reward slot 7. If slot 7 shows a reward,
            // UpdateOtherRewards later decides the marker's final visibility.
            SetIconType(ref Icon, ref IconSoul7, (GlobalType)icon);

            MainItemFrame.SetItemType((GlobalType)icon);

            MainItemBackground.SetItemType((GlobalType)icon);

            // A taskLink of 0 means there is no link target, so the link button is hidden.
            if (taskInfo.taskLink == 0)
            {
                BtnLink.SetActive(false);
            }
            else
            {
                BtnLink.SetActive(true);
            }

            // Progress needs both a recorded finish count and a target condition. Only the first
            // entry of each list is used, so a finish count of 3 and a target of 10 read "3/10".
            if (rInfo.mainTask.finishDatas != null && rInfo.mainTask.finishDatas.Count > 0 && taskInfo.conditionList != null && taskInfo.conditionList.Count > 0)
            {
                Progress.gameObject.SetActive(true);

                Progress.text = rInfo.mainTask.finishDatas[0].finishCount.ToString() + "/" + taskInfo.conditionList[0].targetCount.ToString();
            }
            else
            {
                Progress.gameObject.SetActive(false);
            }

            // Runs before the status check, so a finished task can still hide Progress and BtnLink
            // afterwards.
            UpdateOtherRewards(rInfo);

            // Status 0 clears any finished look left by an earlier fill. A status other than 0 or
            // 1 leaves Complete and the tint as they were.
            if (Info.mainTask.status == 0)
            {
                Complete.SetActive(false);

                Back.color = Color.white;
            }
            else if (Info.mainTask.status == 1)
            {
                // Overrides the progress and link choices made above; moving this block earlier
                // would let those steps turn them back on.
                Progress.gameObject.SetActive(false);
                BtnLink.SetActive(false);
                Complete.SetActive(true);

                // Pale yellow tint, RGB 253, 238, 173 out of 255, marking a finished row.
                Back.color = new Color(253 / 255f, 238 / 255f, 173 / 255f);
            }
        }

        if (Info.type == TaskType.DailyTask)
        {
            // Daily tasks use their own config type, whose fields differ: targetDesc and taskIcon
            // in place of targetDescId and icon.
            var taskInfo = (com.zenmera.highlordserver.proto.config.PBDailyTaskConf)App.Instance.configMgr.GetDailyTaskConf((int)rInfo.dailyTask.taskGid);

            UILabel Label = nameLabel.GetComponent<UILabel>();
            Label.text = App.Instance.TextMgr.GetMutiText(taskInfo.nameId);

            Desc.text = App.Instance.TextMgr.GetMutiText(taskInfo.targetDesc);

            int icon = int.Parse(taskInfo.taskIcon);

            SetIconType(ref Icon, ref IconSoul7, (GlobalType)icon);

            MainItemFrame.SetItemType((GlobalType)icon);

            MainItemBackground.SetItemType((GlobalType)icon);

            if (taskInfo.taskLink == 0)
            {
                BtnLink.SetActive(false);
            }
            else
            {
                BtnLink.SetActive(true);
            }

            // A daily task has a single condition and a single finishCount instead of lists.
            if (taskInfo.condition != null)
            {
                Progress.gameObject.SetActive(true);

                Progress.text = rInfo.dailyTask.finishCount.ToString() + "/" + taskInfo.condition.targetCount.ToString();
            }
            else
            {
                Progress.gameObject.SetActive(false);
            }

            UpdateOtherRewards(rInfo);

            // Same status handling as the main task branch, with the same override of Progress and
            // BtnLink.
            if (Info.dailyTask.status == 0)
            {
                Complete.SetActive(false);

                Back.color = Color.white;
            }
            else if (Info.dailyTask.status == 1)
            {
                Progress.gameObject.SetActive(false);
                BtnLink.SetActive(false);
                Complete.SetActive(true);

                Back.color = new Color(253 / 255f, 238/255f, 173 / 255f);
            }
        }
    }

    /// <summary>
    /// NGUI calls this when the row is clicked. The message carries the current Info, which is null
    /// if the row was never filled.
    /// </summary>
    void OnClick()
    {
        TaskDetailMsg rMsg = new TaskDetailMsg("TaskDetailMsg");
        rMsg.TaskInfo = Info;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(rMsg);
    }

    /// <summary>
    /// Hides every reward widget and restores the typed slots' base positions. It then walks the
    /// config's reward list by position: entry 1 goes to slot 1, entry 2 to slot 2, and entries 3
    /// to 7 to the typed slots, while later entries are counted but not shown. A zero count keeps
    /// its slot hidden.
    /// </summary>
    private void UpdateOtherRewards(TaskInfo rInfo)
    {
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
        // Must run before any shift is applied, both so the first call records unshifted positions
        // and so each fill starts from them.
        ResetBackPositions();

        if (rInfo.type == TaskType.MainTask)
        {
            var taskInfo = App.Instance.configMgr.GetTaskConf((int)rInfo.mainTask.taskGid);
            // i is the 1-based position in the reward list; changeX collects the leftward shift
            // applied to the typed slots.
            int i = 1;
            float changeX = 0;
            // The rewards list is iterated directly and must not be null, because foreach on null
            // throws.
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
                    else
                    {
                        // Each hidden amount-only slot moves the typed slots 100 units left.
                        // Counts 0, 5, 10 give changeX = -100, so Back3 sits 100 left of its base
                        // x; counts 0, 0, 10 give -200.
                        changeX -= 100;
                    }
                }

                // This is a separate if rather than an else-if after the slot 1 test, but i holds
                // one value per pass, so only one branch runs either way.
                if (i == 2)
                {
                    if (item.count != 0)
                    {
                        RewardIcon2.gameObject.SetActive(true);
                        Reward2.gameObject.SetActive(true);
                        Reward2.text = item.count.ToString();
                    }
                    else
                    {
                        changeX -= 100;
                    }
                }

                // A zero-count typed slot stays hidden and adds nothing to changeX, so later typed
                // slots keep the same shift.
                if (i == 3)
                {
                    if (item.count != 0)
                    {
                        RewardIcon3.gameObject.SetActive(true);
                        Reward3.gameObject.SetActive(true);

                        Back3.gameObject.SetActive(true);

                        Vector3 v3 = new Vector3(Back3.gameObject.transform.localPosition.x, Back3.gameObject.transform.localPosition.y, Back3.gameObject.transform.localPosition.z);
                        // The shift is added to the slot's base position, which is restored at the
                        // start of each update, so repeated updates do not accumulate.
                        Back3.gameObject.transform.localPosition = new Vector3(v3.x + changeX, v3.y, v3.z);

                        // item.level chooses the gem level, or the hero level in the hero branch;
                        // the other categories ignore it.
                        SetIconType(ref RewardIcon3, ref IconSoul3, (GlobalType)item.type, item.level);
                        // Index 0 of the frame and background arrays belongs to slot 3.
                        ItemFrames[0].SetItemType((GlobalType)item.type);
                        ItemBackgrounds[0].SetItemType((GlobalType)item.type);

                        Reward3.text = item.count.ToString();
                    }
                }
                else if (i == 4)
                {
                    if (item.count != 0)
                    {
                        RewardIcon4.gameObject.SetActive(true);
                        Reward4.gameObject.SetActive(true);

                        Back4.gameObject.SetActive(true);

                        Vector3 v3 = new Vector3(Back4.gameObject.transform.localPosition.x, Back4.gameObject.transform.localPosition.y, Back4.gameObject.transform.localPosition.z);
                        Back4.gameObject.transform.localPosition = new Vector3(v3.x + changeX, v3.y, v3.z);

                        SetIconType(ref RewardIcon4, ref IconSoul4, (GlobalType)item.type, item.level);
                        ItemFrames[1].SetItemType((GlobalType)item.type);
                        ItemBackgrounds[1].SetItemType((GlobalType)item.type);

                        Reward4.text = item.count.ToString();
                    }
                }
                else if (i == 5)
                {
                    if (item.count != 0)
                    {
                        RewardIcon5.gameObject.SetActive(true);
                        Reward5.gameObject.SetActive(true);

                        Back5.gameObject.SetActive(true);

                        Vector3 v3 = new Vector3(Back5.gameObject.transform.localPosition.x, Back5.gameObject.transform.localPosition.y, Back5.gameObject.transform.localPosition.z);
                        Back5.gameObject.transform.localPosition = new Vector3(v3.x + changeX, v3.y, v3.z);

                        SetIconType(ref RewardIcon5, ref IconSoul5, (GlobalType)item.type, item.level);
                        ItemFrames[2].SetItemType((GlobalType)item.type);
                        ItemBackgrounds[2].SetItemType((GlobalType)item.type);

                        Reward5.text = item.count.ToString();
                    }
                }
                else if (i == 6)
                {
                    if (item.count != 0)
                    {
                        RewardIcon6.gameObject.SetActive(true);
                        Reward6.gameObject.SetActive(true);

                        Back6.gameObject.SetActive(true);

                        Vector3 v3 = new Vector3(Back6.gameObject.transform.localPosition.x, Back6.gameObject.transform.localPosition.y, Back6.gameObject.transform.localPosition.z);
                        Back6.gameObject.transform.localPosition = new Vector3(v3.x + changeX, v3.y, v3.z);

                        SetIconType(ref RewardIcon6, ref IconSoul6, (GlobalType)item.type, item.level);
                        ItemFrames[3].SetItemType((GlobalType)item.type);
                        ItemBackgrounds[3].SetItemType((GlobalType)item.type);

                        Reward6.text = item.count.ToString();
                    }
                }
                else if (i == 7)
                {
                    if (item.count != 0)
                    {
                        RewardIcon7.gameObject.SetActive(true);
                        Reward7.gameObject.SetActive(true);

                        Back7.gameObject.SetActive(true);

                        Vector3 v3 = new Vector3(Back7.gameObject.transform.localPosition.x, Back7.gameObject.transform.localPosition.y, Back7.gameObject.transform.localPosition.z);
                        Back7.gameObject.transform.localPosition = new Vector3(v3.x + changeX, v3.y, v3.z);

                        // SetIconType hides IconSoul7 first, replacing whatever state the main
                        // icon gave it.
                        SetIconType(ref RewardIcon7, ref IconSoul7, (GlobalType)item.type, item.level);
                        // Index 4 is slot 7, the last array element used.
                        ItemFrames[4].SetItemType((GlobalType)item.type);
                        ItemBackgrounds[4].SetItemType((GlobalType)item.type);

                        Reward7.text = item.count.ToString();
                    }
                }

                ++i;
            }
        }

        if (rInfo.type == TaskType.DailyTask)
        {
            // Same layout as for main tasks, with rewards read from the daily task config.
            var taskInfo = App.Instance.configMgr.GetDailyTaskConf((int)rInfo.dailyTask.taskGid);
            int i = 1;
            float changeX = 0;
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
                    else
                    {
                        // Same 100-unit shift per hidden amount-only slot as in the main task
                        // branch.
                        changeX -= 100;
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
                    else
                    {
                        changeX -= 100;
                    }
                }

                if (i == 3)
                {
                    if (item.count != 0)
                    {
                        RewardIcon3.gameObject.SetActive(true);
                        Reward3.gameObject.SetActive(true);

                        Back3.gameObject.SetActive(true);

                        Vector3 v3 = new Vector3(Back3.gameObject.transform.localPosition.x, Back3.gameObject.transform.localPosition.y, Back3.gameObject.transform.localPosition.z);
                        Back3.gameObject.transform.localPosition = new Vector3(v3.x + changeX, v3.y, v3.z);

                        SetIconType(ref RewardIcon3, ref IconSoul3, (GlobalType)item.type, item.level);
                        ItemFrames[0].SetItemType((GlobalType)item.type);
                        ItemBackgrounds[0].SetItemType((GlobalType)item.type);

                        Reward3.text = item.count.ToString();
                    }
                }
                else if (i == 4)
                {
                    if (item.count != 0)
                    {
                        RewardIcon4.gameObject.SetActive(true);
                        Reward4.gameObject.SetActive(true);

                        Back4.gameObject.SetActive(true);

                        Vector3 v3 = new Vector3(Back4.gameObject.transform.localPosition.x, Back4.gameObject.transform.localPosition.y, Back4.gameObject.transform.localPosition.z);
                        Back4.gameObject.transform.localPosition = new Vector3(v3.x + changeX, v3.y, v3.z);

                        SetIconType(ref RewardIcon4, ref IconSoul4, (GlobalType)item.type, item.level);
                        ItemFrames[1].SetItemType((GlobalType)item.type);
                        ItemBackgrounds[1].SetItemType((GlobalType)item.type);

                        Reward4.text = item.count.ToString();
                    }
                }
                else if (i == 5)
                {
                    if (item.count != 0)
                    {
                        RewardIcon5.gameObject.SetActive(true);
                        Reward5.gameObject.SetActive(true);

                        Back5.gameObject.SetActive(true);

                        Vector3 v3 = new Vector3(Back5.gameObject.transform.localPosition.x, Back5.gameObject.transform.localPosition.y, Back5.gameObject.transform.localPosition.z);
                        Back5.gameObject.transform.localPosition = new Vector3(v3.x + changeX, v3.y, v3.z);

                        SetIconType(ref RewardIcon5, ref IconSoul5, (GlobalType)item.type, item.level);
                        ItemFrames[2].SetItemType((GlobalType)item.type);
                        ItemBackgrounds[2].SetItemType((GlobalType)item.type);

                        Reward5.text = item.count.ToString();
                    }
                }
                else if (i == 6)
                {
                    if (item.count != 0)
                    {
                        RewardIcon6.gameObject.SetActive(true);
                        Reward6.gameObject.SetActive(true);

                        Back6.gameObject.SetActive(true);

                        Vector3 v3 = new Vector3(Back6.gameObject.transform.localPosition.x, Back6.gameObject.transform.localPosition.y, Back6.gameObject.transform.localPosition.z);
                        Back6.gameObject.transform.localPosition = new Vector3(v3.x + changeX, v3.y, v3.z);

                        SetIconType(ref RewardIcon6, ref IconSoul6, (GlobalType)item.type, item.level);
                        ItemFrames[3].SetItemType((GlobalType)item.type);
                        ItemBackgrounds[3].SetItemType((GlobalType)item.type);

                        Reward6.text = item.count.ToString();
                    }
                }
                else if (i == 7)
                {
                    if (item.count != 0)
                    {
                        RewardIcon7.gameObject.SetActive(true);
                        Reward7.gameObject.SetActive(true);

                        Back7.gameObject.SetActive(true);

                        Vector3 v3 = new Vector3(Back7.gameObject.transform.localPosition.x, Back7.gameObject.transform.localPosition.y, Back7.gameObject.transform.localPosition.z);
                        Back7.gameObject.transform.localPosition = new Vector3(v3.x + changeX, v3.y, v3.z);

                        SetIconType(ref RewardIcon7, ref IconSoul7, (GlobalType)item.type, item.level);
                        ItemFrames[4].SetItemType((GlobalType)item.type);
                        ItemBackgrounds[4].SetItemType((GlobalType)item.type);

                        Reward7.text = item.count.ToString();
                    }
                }

                ++i;
            }
        }
    }

    /// <summary>
    /// Base local positions of Back3 to Back7, in that order; null until the first
    /// ResetBackPositions call.
    /// </summary>
    private Vector3[] backBasePositions;

    /// <summary>
    /// Records the typed slots' first positions once, then puts each slot back there.
    /// </summary>
    private void ResetBackPositions()
    {
        // The order here fixes which index of backBasePositions belongs to which slot.
        UISprite[] backs = { Back3, Back4, Back5, Back6, Back7 };
        // Captured once per component, so any position set on these sprites elsewhere after that
        // is overwritten on the next fill.
        if (backBasePositions == null)
        {
            backBasePositions = new Vector3[backs.Length];
            for (int k = 0; k < backs.Length; ++k)
            {
                backBasePositions[k] = backs[k].gameObject.transform.localPosition;
            }
        }
        for (int k = 0; k < backs.Length; ++k)
        {
            backs[k].gameObject.transform.localPosition = backBasePositions[k];
        }
    }

    /// <summary>
    /// Chooses an atlas and sprite name by testing the type's category predicates in a fixed order,
    /// and the first match wins. Both sprites are passed by ref, so a null sprite is replaced with
    /// this object's own UISprite and that replacement is written back into the caller's field.
    /// soulSprite must not be null. When a lookup fails the method only logs, and the sprite keeps
    /// its previous atlas and name.
    /// </summary>
    public void SetIconType(ref UISprite sprite, ref UISprite soulSprite, GlobalType type, int level = 0)
    {
        if (sprite == null)
        {
            sprite = GetComponent<UISprite>();
        }

        // Hidden first, so only the hero soul branch can end with the marker visible.
        soulSprite.gameObject.SetActive(false);

        if(type.IsArtifact())
        {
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
                // level indexes the gem's level list directly and is 0 when the caller does not
                // pass it.
                var levelConf = conf.levels[level];
                if (levelConf != null)
                {
                    sprite.atlas = EquipAtlas;
                    sprite.spriteName = levelConf.icon;
                }
                else
                {
                    Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type + ", level: " + level);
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
            // The atlas is switched before the config lookup, so a missing config leaves the old
            // sprite name on the head atlas.
            sprite.atlas = HeadAtlas;

            var conf = App.Instance.configMgr.GetWarriorConf((int)type, level);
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
            var soulConf = App.Instance.configMgr.GetSoulConf((int)type);
            if (soulConf != null)
            {
                // A soul is drawn as the face of the hero it recruits, looked up at level 0, with
                // the soul marker shown on top.
                var heroConf = App.Instance.configMgr.GetHeroConf(soulConf.recruitHeroId, 0);

                if (heroConf != null)
                {
                    sprite.atlas = HeadAtlas;
                    sprite.spriteName = heroConf.icon;

                    soulSprite.gameObject.SetActive(true);
                }
                else
                {
                    Logger.Log("Hero of soul config not found: " + soulConf.recruitHeroId);
                }
            }
            else
            {
                Logger.Log("Soul conf not found: " + (int)type);
            }
        }
        else if(type.IsPlayerProp())
        {
            sprite.atlas = CommonAtlas;
            // Player properties use fixed sprite names instead of a config lookup, and Mojo and
            // BindMojo share the same one.
            if (type == GlobalType.Gold)
            {
                sprite.spriteName = "icon_gold";
            }
            else if (type == GlobalType.Mojo || type == GlobalType.BindMojo)
            {
                sprite.spriteName = "icon_mojo";
            }
            else if (type == GlobalType.PlayerXP)
            {
                sprite.spriteName = "icon_fatigue";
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

    private string GetRewardIcon(int gid)
    {
        string icon = string.Empty;

        if (98000002 == gid) {
            icon = string.Empty;
        }
        else if (98000006 == gid)
        {
            icon = string.Empty;
        }

        return icon;
    }
}
