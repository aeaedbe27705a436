/*
 * Binds one row of the server list from a ServerListCombineItem, whose GroupId picks the layout.
 * Group 0 fills the server slots and hides the header. Groups 1 and 2 show a header with their own
 * text and background width and hide every slot.
 */
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using LittleEmpire2;

public class ServerListItemContainer : MonoBehaviour
{
    public UILabel Text1;
    public UILabel Text2;
    public UISprite Background;
    public GameObject[] Items;

    void InitiateByData(object data)
    {
        ServerListCombineItem vec = (ServerListCombineItem)data;
        if (vec.GroupId == 0)
        {
            Text1.gameObject.SetActive(false);
            Text2.gameObject.SetActive(false);
            Background.gameObject.SetActive(false);
            // Servers beyond the slot count are not shown, and unused slots are hidden.
            for (int i = 0; i < Items.Length; i++)
            {
                if (i < vec.Servers.Count)
                {
                    Items[i].SetActive(true);
                    Items[i].GetComponent<ServerListItem>().Refresh(vec.Servers[i]);
                }
                else
                {
                    Items[i].SetActive(false);
                }
            }
        }
        else if (vec.GroupId == 1)
        {
            Text1.gameObject.SetActive(true);
            Text2.gameObject.SetActive(true);
            Background.gameObject.SetActive(true);
            Text1.text = App.Instance.TextMgr.GetMutiText("text_309");
            Text2.text = App.Instance.TextMgr.GetMutiText("text_309");
            // The background width differs per header group: 360 for group 1 and 252 for group 2.
            Background.width = 360;
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i].SetActive(false);
            }
        }
        else if (vec.GroupId == 2)
        {
            Text1.gameObject.SetActive(true);
            Text2.gameObject.SetActive(true);
            Background.gameObject.SetActive(true);
            Text1.text = App.Instance.TextMgr.GetMutiText("text_310");
            Text2.text = App.Instance.TextMgr.GetMutiText("text_310");
            Background.width = 252;
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i].SetActive(false);
            }
        }
        // Turning the object off and on makes Unity run OnDisable and OnEnable again; for any
        // other GroupId this is the only step, and the row keeps its old layout.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);

    }
}
