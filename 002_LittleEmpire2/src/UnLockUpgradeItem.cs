using UnityEngine;
using LittleEmpire2;

/// <summary>
/// Row in the unlock list showing a warrior icon and the level at which it unlocks.
/// </summary>
public class UnLockUpgradeItem : MonoBehaviour
{
    public UILabel Lv;

    public UISprite Icon;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void InitUnLockUpgradeItem(UpgardeInfo rInfo)
    {
        // A missing config gives null, and the next line then throws.
        var config = App.Instance.configMgr.GetWarriorConf(rInfo.id, 0);

        Icon.spriteName = config.icon;

        // Shows the current level plus 2; CurLv 3 shows "Lv 5".
        Lv.text = "Lv " + (rInfo.level + 2).ToString();
    }
}
