/*
 * Shows a list of loot opponents. RefreshLootListUsers stores the list, and 0.02 s later
 * RealRefreshLootListUsers destroys the previous rows, fills the cost and protection-hour labels
 * from the global config, creates one row per opponent under the grid and sends it InitItem. It
 * then resets the scroll view and asks the grid to reposition.
 */
using UnityEngine;
using LittleEmpire2;
using System;
using com.zenmera.highlordserver.proto.view;
using System.Collections.Generic;

public class LootListFrameWrapper : MonoBehaviour
{
    public GameObject SubItem;
    public UILabel LabelCost;
    public UILabel LabelGrabProtect;
    public UIGrid Grid;
    private PBViewPVPOpponent pbBukkitPart;
    /// <summary>
    /// The list is kept by reference, so the rows show its contents at the time of the delayed
    /// call, not at the time of RefreshLootListUsers.
    /// </summary>
    private List<PBViewPVPOpponent> LootUserList;
    List<GameObject> SubItemList = new List<GameObject>();

    private void TempTestCode(List<PBViewPVPOpponent> LootUserList)
    {
        int aa = App.Instance.configMgr._gameConfig.globalConf.grabProtectStartTime;
        Logger.Log("XXXXX aa = " + aa.ToString());
        int bb = App.Instance.configMgr._gameConfig.globalConf.grabProtectEndTime;
        Logger.Log("XXXXX bb = " + bb.ToString());

        if (LootUserList.Count > 0)
        {
            pbBukkitPart = LootUserList[0];
        }

        if (null != pbBukkitPart)
        {
            int temp = new System.Random().Next(1, 5);
            Logger.Log("Random Value : " + temp.ToString());
            for (int i = 0; i < temp; i++)
            {
                LootUserList.Add(pbBukkitPart);
            }
        }

    }

    public void RefreshLootListUsers(List<PBViewPVPOpponent> aarLootUsersList)
    {
        LootUserList = aarLootUsersList;
        Invoke("RealRefreshLootListUsers", 0.02f);
    }

    public void RealRefreshLootListUsers()
    {
        ClearSubItems();
        LabelCost.text = App.Instance.configMgr._gameConfig.globalConf.grabCostPower.ToString();
        // Seconds become whole hours padded to two digits, e.g. 3600 shows "01:00" and 36000 shows
        // "10:00".
        int startHour = App.Instance.configMgr._gameConfig.globalConf.grabProtectStartTime / 3600;
        int endHour = App.Instance.configMgr._gameConfig.globalConf.grabProtectEndTime / 3600;
        string startTime = startHour < 10 ? "0" + startHour + ":00" : startHour + ":00";
        string endTime = endHour < 10 ? "0" + endHour + ":00" : endHour + ":00";

        LabelGrabProtect.text = string.Format(App.Instance.TextMgr.GetMutiText("text_633"), startTime, endTime);        

        foreach (PBViewPVPOpponent pbUser in LootUserList)
        {
            GameObject temp = (GameObject)Instantiate(SubItem);
            temp.SetActive(true);
            temp.transform.parent = Grid.transform;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            SubItemList.Add(temp);
            temp.SendMessage("InitItem", pbUser);
        }
        ResetPosition();
        // repositionNow asks the grid to lay out its children on its next update instead of at
        // once.
        Grid.repositionNow = true;
    }

	void ResetPosition()
	{
		// The scroll view is looked up on the grid's parent object.
		UIScrollView scrollView = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
	}

    /// <summary>
    /// Destroys every row made before and empties the list, so no row is destroyed twice.
    /// </summary>
    void ClearSubItems()
    {
        if (SubItemList.Count > 0)
        {
            foreach (GameObject g in SubItemList)
            {
                GameObject.Destroy(g);
            }
        }
        SubItemList.Clear();
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
