using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

/// <summary>
/// Sends the hero choice from the linked item when tapped.
/// </summary>
public class HeroToBattleBtn : MonoBehaviour
{
    public GameObject Item;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnClick()
    {
        HeroToFightMsg msg = new HeroToFightMsg("HeroToFightMsg");
        HeroChooseItem script = Item.GetComponent<HeroChooseItem>();
        msg.Hero = script.Info;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
