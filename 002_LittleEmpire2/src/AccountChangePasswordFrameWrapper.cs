using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

/// <summary>
/// The change-password form: the account, its old password and the new one, in the three string
/// slots the frame reads.
/// </summary>
public class AccountChangePasswordFrameWrapper : MonoBehaviour
{
    public GameObject Account;
    public GameObject OldPassword;
    public GameObject NewPassword;

    void ChangePassword()
    {
        IntStringParamsMsg msg = new IntStringParamsMsg("ChangePassword");
        msg.StrParam1 = Account.GetComponent<UILabel>().text;
        msg.StrParam2 = OldPassword.GetComponent<UILabel>().text;
        msg.StrParam3 = NewPassword.GetComponent<UILabel>().text;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
