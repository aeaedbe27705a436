using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

/// <summary>
/// The registration form: the email and the password bound to the account that is logged in.
/// </summary>
public class AccountRegisterFrameWrapper : MonoBehaviour
{
    public GameObject Email;
    public GameObject Password;

    void RegisterAccount()
    {
        AccountLoginMsg msg = new AccountLoginMsg("RegisterAccount");
        msg.Account = Email.GetComponent<UILabel>().text;
        msg.Password = Password.GetComponent<UILabel>().text;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
