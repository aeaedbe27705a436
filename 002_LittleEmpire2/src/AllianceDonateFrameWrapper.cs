/*
 * Donation panel for alliance resources. The player picks gold or mojo, which opens a confirm
 * panel, sets an amount in a label, and Donate sends that amount with the resource type id to the
 * server. The label text is the only store of the amount, and every method that uses it parses it
 * with int.Parse, which throws if the text is not an integer.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2;

public class AllianceDonateFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Resource type ids sent with the transfer request. currType always holds one of them and
    /// starts as gold.
    /// </summary>
    const int DONATE_TYPE_GOLD = 98000001;
    const int DONATE_TYPE_MOJO = 98000002;

    public GameObject ConfirmPanel;
    public GameObject Number;
    public GameObject CurGold;
    public GameObject CurMojo;
    public GameObject CurDonate;

    int currType = DONATE_TYPE_GOLD;

    // Use this for initialization
    void Start()
    {
        // Default amount shown when the panel starts.
        Number.GetComponent<UILabel>().text = "1000";
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CloseConfirmPanel()
    {
        ConfirmPanel.SetActive(false);
    }

    public void Donate()
    {
        int count = int.Parse(Number.GetComponent<UILabel>().text);
        DataSysUser dataUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

        // Sends the current user's id, the selected type and the parsed amount. Nothing is checked
        // against the balance here.
        HttpAllianceSender.SendPBAllianceTransferResourceMessage(dataUser.user.userInfo.id, currType, count);
    }

    public void MaxMyDonate()
    {
        DataSysUser dataUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

        // Sets the amount to the whole balance of the selected resource.
        if (currType == DONATE_TYPE_MOJO)
        {
            Number.GetComponent<UILabel>().text = dataUser.user.mojo.ToString();
        }
        else if (currType == DONATE_TYPE_GOLD)
        {
            Number.GetComponent<UILabel>().text = dataUser.user.gold.ToString();
        }
    }

    public void OpenConfirmPanelByGold()
    {
        currType = DONATE_TYPE_GOLD;
        ConfirmPanel.SetActive(true);
    }

    public void OpenConfirmPanelByMojo()
    {
        currType = DONATE_TYPE_MOJO;
        ConfirmPanel.SetActive(true);
    }

    /// <summary>
    /// Fills the balance and contribution labels from the user data and starts with the confirm
    /// panel hidden.
    /// </summary>
    void InitUI()
    {
        DataSysUser dataUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        SetContent(dataUser.user.gold, dataUser.user.mojo, dataUser.user.userInfo.allianceContribution);
        ConfirmPanel.SetActive(false);
    }

    public void SetContent(int _gold, int _mojo, int _donate)
    {
        CurGold.GetComponent<UILabel>().text = _gold.ToString();
        CurMojo.GetComponent<UILabel>().text = _mojo.ToString();
        CurDonate.GetComponent<UILabel>().text = _donate.ToString();
    }

    public void AddMoreRes()
    {
        int count = int.Parse(Number.GetComponent<UILabel>().text);
        // Doubles the amount on each press: 1000 becomes 2000, then 4000.
        count += count;
        Number.GetComponent<UILabel>().text = count.ToString();
    }
}
