using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// Layout of the quantity picker: the count with its minus, plus and max buttons, the total cost
/// the opener computes, and the confirm button. The count is kept on ShopCountFrame, between 1
/// and its MaxCount.
/// </summary>
public class ShopCountFrameWrapper : MonoBehaviour
{
    public GameObject Window;
    public UILabel LabelName;
    public UILabel LabelCount;
    public UILabel LabelTotalCost;

    private int mTotalCost = 0;

    /// <summary>
    /// Starts at one of the item; the opener hears of it through OnCountChange and answers with
    /// SetTotalCost.
    /// </summary>
    void InitShopItemCount(int itemId)
    {
        LabelName.text = ((GlobalType)itemId).GetName(0);
        mTotalCost = 0;
        LabelTotalCost.text = string.Empty;
        ChangeCount(1);
    }

    /// <summary>
    /// The picker opens in the middle of the screen, wherever it was left.
    /// </summary>
    void RevisePosition()
    {
        Window.transform.localPosition = Vector3.zero;
    }

    public void SetTotalCost(int cost)
    {
        mTotalCost = cost;
        LabelTotalCost.text = cost.ToString();
    }

    void OnSubCount()
    {
        ChangeCount(ShopCountFrame.Instance.BuyCount - 1);
    }

    void OnAddCount()
    {
        ChangeCount(ShopCountFrame.Instance.BuyCount + 1);
    }

    void OnMaxCount()
    {
        ChangeCount(ShopCountFrame.Instance.MaxCount);
    }

    /// <summary>
    /// Hands the count and its total cost to the opener and closes the picker.
    /// </summary>
    void OnConfirmCount()
    {
        ShopCountFrame frame = ShopCountFrame.Instance;
        ShopCountFrame.CallbackTwoInt confirm = frame.OnConfirm;
        int count = frame.BuyCount;
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ShopCount, false);
        if (confirm != null && count > 0)
        {
            confirm(count, mTotalCost);
        }
    }

    private void ChangeCount(int count)
    {
        ShopCountFrame frame = ShopCountFrame.Instance;
        count = Mathf.Max(1, Mathf.Min(count, frame.MaxCount));
        frame.BuyCount = count;
        LabelCount.text = count.ToString();
        if (frame.OnCountChange != null)
        {
            frame.OnCountChange(count);
        }
    }
}
