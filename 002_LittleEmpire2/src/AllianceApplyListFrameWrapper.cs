/*
 * Rebuilds the visible list of alliance applicants from the static list: it destroys the old item
 * objects, then instantiates one copy of the ApplyItem template per user.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

/// <summary>
/// Lists the users who applied to join the alliance, built from the static
/// AllianceApplyListFrame.applyLists.
/// </summary>
public class AllianceApplyListFrameWrapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject ApplyItem;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void InitApplyList()
    {
        ClearApplyChildren();
        // Logs the applicant count before the list is rebuilt.
        Logger.Log("AllianceApplyListFrame.applyLists.Count" + AllianceApplyListFrame.applyLists.Count);
        foreach (var applyUser in AllianceApplyListFrame.applyLists)
        {
            AddApplyItem(applyUser);
        }
    }

    public void AddApplyItem(PBViewUserSimple applyUser)
    {
        GameObject ins = Instantiate(ApplyItem) as GameObject;
        ins.SetActive(true);
        ins.transform.parent = Grid.transform;
        ins.transform.localPosition = Vector3.zero;
        ins.transform.localScale = Vector3.one;
        // The grid is flagged so it lays out again once per added item.
        Grid.GetComponent<UIGrid>().repositionNow = true;

        // Hands the user data to the new item by Unity message name, so the template needs a
        // matching InitAllianceApplyItem method.
        ins.SendMessage("InitAllianceApplyItem", applyUser);
    }

    void ClearApplyChildren()
    {
        // The result includes Grid itself and every active descendant, which is why Grid and the
        // template are skipped by reference.
        Transform[] trs = Grid.GetComponentsInChildren<Transform>();
        foreach (var tr in trs)
        {
            if (tr.gameObject == Grid || tr.gameObject == ApplyItem)
            {
                continue;
            }
            // Destroy only takes effect at the end of the frame, so deactivating first hides the
            // old items at once.
            tr.gameObject.SetActive(false);
            Destroy(tr.gameObject);
        }
        // Needs a UIScrollView on the grid's parent.
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
}
