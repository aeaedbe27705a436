using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// Leaderboard row click; it asks the game to show the heroes of that row's player.
/// </summary>
public class TopItemClk : MonoBehaviour {

    public GameObject TopItem;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        ViewHerosMsg rMsg = new ViewHerosMsg("ViewHerosMsg");
        // TopItem must hold a TopItem component whose Info is set.
        rMsg.topListItemInfo = this.TopItem.GetComponent<TopItem>().Info;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(rMsg);
    }

}
