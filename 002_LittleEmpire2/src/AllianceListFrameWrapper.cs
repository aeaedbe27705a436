/*
 * Alliance browser with two tabs: random alliances and ranking. When a tab's toggle is on, the
 * check handlers ask the server for that list. The RefreshAllianceBy methods rebuild the grid from
 * the matching static list in DataSysAlliance. A search stores the typed name in the static
 * strName and posts an "AllianceListFind" GUI message, so a handler can read the name from there.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class AllianceListFrameWrapper : MonoBehaviour
{
    public static string strName;
    public GameObject Grid;
    public GameObject AllianceItem;
    public GameObject AllianceListButton;
    public GameObject AllianceRankingButton;
    public GameObject Name;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Rebuilds from data already stored, without sending a request; RefreshAllianceListByRank is
    /// the one that sends.
    /// </summary>
    void RefreshAllianceByRank()
    {
        ClearAllianceChildren();
        foreach (var alliance in DataSysAlliance.DataAllianceByRank)
        {
            AddAllianceItem(alliance);
        }
    }

    void RefreshAllianceByRandom()
    {
        ClearAllianceChildren();

        foreach (var alliance in DataSysAlliance.DataAllianceByRandom)
        {
            AddAllianceItem(alliance);
        }
    }

    public void FindAllianceByName()
    {
        strName = Name.GetComponent<UILabel>().text;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg("AllianceListFind"));
    }

    public void AddAllianceItem(PBViewAllianceSimple alliance)
    {
        GameObject ins = Instantiate(AllianceItem) as GameObject;
        ins.SetActive(true);
        ins.transform.parent = Grid.transform;
        ins.transform.localPosition = Vector3.zero;
        ins.transform.localScale = Vector3.one;
        // With RequireReceiver, Unity logs an error if the new item has no InitAllianceItem
        // method.
        ins.SendMessage("InitAllianceItem", alliance, SendMessageOptions.RequireReceiver);
        // Set after each item, so the grid lays out again with all added items.
        Grid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void AllianceListCheck()
    {
        // Toggle handlers also fire when a toggle turns off, so a request is sent only for the tab
        // that is now on.
        if (AllianceListButton.GetComponent<UIToggle>().value)
        {
            RefreshAllianceListByRandom();
        }
    }

    public void AllianceRankingCheck()
    {
        if (AllianceRankingButton.GetComponent<UIToggle>().value)
        {
            RefreshAllianceListByRank();
        }
    }

    void ClearAllianceChildren()
    {
        // Also returns Grid itself and the template when it is a child, hence the reference
        // checks. Deactivation hides items at once, since Destroy is deferred to the end of the
        // frame.
        Transform[] trs = Grid.GetComponentsInChildren<Transform>();
        foreach (var tr in trs)
        {
            if (tr.gameObject == Grid || tr.gameObject == AllianceItem)
            {
                continue;
            }
            tr.gameObject.SetActive(false);
            Destroy(tr.gameObject);
        }
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    void RefreshAllianceListByRandom()
    {
        HttpAllianceSender.SendGetAllianceListByRandom();
    }

    void RefreshAllianceListByRank()
    {
        HttpAllianceSender.SendGetAllianceListByRank();
    }

    void AllianceListRefresh()
    {
        // The random tab wins if both toggles are on. If neither is on, no request is sent.
        if (AllianceListButton.GetComponent<UIToggle>().value)
        {
            RefreshAllianceListByRandom();
        }
        else if (AllianceRankingButton.GetComponent<UIToggle>().value)
        {
            RefreshAllianceListByRank();
        }
    }
}
