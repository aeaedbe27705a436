using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// Holds references to the selection controls, icon and count for an item confirm frame: it shows
/// the bag's stack that the frame's selectid names.
/// </summary>
public class ItemConfirmFrameWrapper : MonoBehaviour {

    public GameObject Increase;
    public GameObject Decrease;

    public GameObject Icon;
    public GameObject Num;

    void Start()
    {
    }

    /// <summary>
    /// Shows the first stack of the bag's list, the one the frame selects when it opens.
    /// </summary>
    void BuildUI()
    {
        ShowItem(1);
    }

    /// <summary>
    /// Steps the selection to the next stack of the bag's list.
    /// </summary>
    void OnIncrease()
    {
        ShowItem(ItemConfirmFrame.selectid + 1);
    }

    /// <summary>
    /// Steps the selection to the previous stack of the bag's list.
    /// </summary>
    void OnDecrease()
    {
        ShowItem(ItemConfirmFrame.selectid - 1);
    }

    /// <summary>
    /// Selects the stack at that position (kept within the list) and shows its icon and count.
    /// </summary>
    private void ShowItem(int position)
    {
        DataSysItem dataSysItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        List<UIGameItem> items = dataSysItem.GetItemList();
        ItemConfirmFrame.selectid = Mathf.Max(1, Mathf.Min(position, items.Count));
        UIGameItem item = items.Count == 0 ? null : items[ItemConfirmFrame.selectid - 1];
        Icon.GetComponent<UISprite>().spriteName = item == null ? string.Empty : item.Icon;
        Num.GetComponent<UILabel>().text = item == null ? string.Empty : item.Count.ToString();
    }

    void Update()
    {
    }
}
