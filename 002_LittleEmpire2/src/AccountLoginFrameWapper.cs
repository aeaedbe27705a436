/*
 * Sets up a Unity login panel and sends the typed credentials on. Start hides both password
 * objects, fills the labels with localized text and hides the close button if this device stores
 * no account. AccountLogin reads both labels, shows a toast if the account text is empty, and
 * otherwise sends an AccountLoginMsg through the GUI message manager.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;

public class AccountLoginFrameWapper : MonoBehaviour
{
    public GameObject Account;
    public GameObject Password;
    public UILabel accountDesc;
    public GameObject PasswordObject;
    public GameObject PasswordObject2;
    public GameObject Close;

    void Start()
    {
        PasswordObject.SetActive(false);
        PasswordObject2.SetActive(false);
        accountDesc.text = App.Instance.TextMgr.GetMutiText("CD_KEY");
        UILabel accountText = Account.GetComponent<UILabel>();
        accountText.text = App.Instance.TextMgr.GetMutiText("text_878");
        DataSysLocalAccount datasys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
        // When this device has no saved account, the close button is hidden, so the panel cannot
        // be dismissed without logging in.
        if (!datasys.HaveAccountInfoOnThisDevice())
        {
            Close.SetActive(false);
        }
    }

    void Update()
    {

    }

    void AccountLogin()
    {
        UILabel accountText = Account.GetComponent<UILabel>();
        UILabel passwordText = Password.GetComponent<UILabel>();
        // The check reads the label's current text, and Start has already set that text to a
        // localized string. It only trips if something later clears the label.
        if (string.IsNullOrEmpty(accountText.text))
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("Please_input_CD_KEY"));
            return;
        }
        AccountLoginMsg msg = new AccountLoginMsg("AccountLogin");
        msg.Account = accountText.text;
        msg.Password = passwordText.text;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
