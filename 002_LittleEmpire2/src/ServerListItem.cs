/*
 * Shows one server's name with the fixed server_state_0 text, and on click sends a SelectServer
 * message with the stored server id.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

public class ServerListItem : MonoBehaviour
{
    public UILabel serName;
    public UILabel state;
    private ServerItem serverItem;

    public void Refresh(ServerItem item)
    {
        serverItem = item;
        serName.text = item.Name;
        state.text = App.Instance.TextMgr.GetMutiText("server_state_0");
    }

    void OnClick()
    {
        QuickParamMsg msg = new QuickParamMsg("SelectServer");
        msg.IntParam = serverItem.Id;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
