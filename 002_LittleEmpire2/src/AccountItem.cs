/*
 * Fills one row of the logged-in account list from a PBViewUserAccount. It shows the email and
 * last user name, and looks up the account's last server in the local account data's server list
 * to show its name and status. Clicking the row hands the stored account to
 * LoginedAccountListFrame.
 */
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

public class AccountItem : MonoBehaviour
{
    public UILabel email;
    public UILabel serverName;
    public UILabel serverState;
    public UILabel userName;
    private PBViewUserAccount item;

    private void InitiateByData(object data)
    {
        item = (PBViewUserAccount)data;
        email.text = item.email;
        DataSysLocalAccount tmpDataSys1 = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
        // An id missing from the local server list shows a fixed placeholder and an empty status
        // instead of failing.
        if (tmpDataSys1.localSeverlist.ContainsKey(item.lastServerId))
        {
            var server = tmpDataSys1.localSeverlist[item.lastServerId];
            serverName.text = server.name;
            serverState.text = server.status.ToString();
        }
        else
        {
            serverName.text = "not found in server list";
            serverState.text = string.Empty;
        }
        userName.text = item.lastUserName;
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
    public void OnItemClick()
    {
        LoginedAccountListFrame.instance.SelectAccount(item);
    }
}
