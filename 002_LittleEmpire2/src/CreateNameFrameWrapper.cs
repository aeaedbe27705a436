using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// Name entry of a new player: the name field (filled with a random name by the frame), the
/// error line, and the confirm button, which sends the typed name to the frame.
/// </summary>
public class CreateNameFrameWrapper : MonoBehaviour
{
    public UIInput InputName;
    public UILabel ErrorTips;

    void SetName(string name)
    {
        InputName.label.text = name;
        ErrorTips.text = string.Empty;
    }

    void SetErrorTips(string tips)
    {
        ErrorTips.text = tips;
    }

    void OnConfirmCreate()
    {
        QuickParamMsg msg = new QuickParamMsg("CreateNameMsg");
        msg.StringParam = InputName.label.text;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
