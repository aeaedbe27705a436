/*
 * Manages the hero selection list. It sets the frame title from the page's current choose mode and
 * shows the player's hero count. Each hero gets an instantiated item under a grid, and every item
 * is tracked in HeroObjs keyed by its hero so that the whole list can be destroyed and rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using Page = LittleEmpire2.GameLogic.UI.HeroChooseFrame;
using ServerCom = com.zenmera.highlordserver.proto.view;

public class HeroChooseFrameWrapper : MonoBehaviour {
    public GameObject Grid;
    public GameObject HeroChooseItem;
    public UILabel HeroCount;
    public UILabel LabelFrameTitle;
    public GameObject GoCollect;

    public Dictionary<ServerCom.PBViewHero, GameObject> HeroObjs = new Dictionary<ServerCom.PBViewHero, GameObject>();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetTitle()
    {
        // Only the RESET_CHOOSE mode gets text_712; every other choose mode falls back to
        // text_392.
        if (Page.Instance.ChooseType == Page.RESET_CHOOSE)
        {
            LabelFrameTitle.text = App.Instance.TextMgr.GetMutiText("text_712");
        }
        else
        {
            LabelFrameTitle.text = App.Instance.TextMgr.GetMutiText("text_392");
        }
    }

    void SetHeroCount()
    {
        int limit = 40;
            var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            int num = user.user.heroes.Count;
            // The label shows only the number of heroes in the user data, so 12 heroes display as
            // "12".
            HeroCount.text = num.ToString();
   }

    //清除道具UI
    void ClearHeroChooseObjs()
    {
        if (HeroObjs.Count != 0)
        {
            foreach (GameObject go in HeroObjs.Values)
            {
                Destroy(go);
            }
        }
        // The dictionary is cleared even when it was already empty, so that no key keeps pointing
        // at a destroyed item.
        HeroObjs.Clear();
    }

    void AddHeroChooseObjs(ServerCom.PBViewHero hero)
    {
        // The template object is copied and the copy is activated, so the template itself can stay
        // hidden.
        GameObject go = Instantiate(this.HeroChooseItem) as GameObject;
        go.SetActive(true);
        go.transform.parent = Grid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // Hands the hero to whichever component on the copy defines InitHeroChooseItem.
        go.SendMessage("InitHeroChooseItem",hero);
        UIGrid grid = Grid.GetComponent<UIGrid>();
        grid.repositionNow = true;

        // Dictionary.Add throws if a key equal to an existing hero is added again, so
        // ClearHeroChooseObjs must run before the same heroes are listed a second time.
        HeroObjs.Add(hero,go);

        // Expects a UIScrollView on the Grid's parent, and scrolls it back to its start after each
        // item is added.
        UIScrollView scrollView = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
    }
}
