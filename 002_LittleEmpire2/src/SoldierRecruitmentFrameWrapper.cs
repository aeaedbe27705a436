/*
 * Builds the recruitment screen from item templates. Soldier cards go into SoldierGrid and are
 * kept in SoldierObjs; queue entries go into RecruitmentGrid and are kept in RecruitmentObjs by
 * their info. Each new item is copied from its template, parented to its grid and sent its init
 * message, and the grid is flagged to reposition. The clear methods destroy the items and empty
 * their collections.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

/// <summary>
/// View of the barracks' recruitment screen: the soldier cards (SoldierItem) and the production
/// queue (RecruitmentItem) that SoldierRecruitmentFrame fills.
/// </summary>
public class SoldierRecruitmentFrameWrapper : MonoBehaviour
{
    public GameObject SoldierGrid;
    public GameObject SoldierItemObj;
    public GameObject RecruitmentGrid;
    public GameObject RecruitmentItemObj;
    public List<GameObject> SoldierObjs = new List<GameObject>();
    /// <summary>
    /// Lets a queue entry that is added again be found and refreshed instead of created twice.
    /// </summary>
    public Dictionary<SoldierProduceInfo, GameObject> RecruitmentObjs = new Dictionary<SoldierProduceInfo, GameObject>();

    private void SoldierItemClear()
    {
        foreach (GameObject obj in SoldierObjs)
        {
            Destroy(obj);
        }
        SoldierObjs.Clear();
    }

    private void AddSoldierItem(SoldierRecruitmentInfo info)
    {
        SoldierObjs.Add(AddItem(SoldierItemObj, SoldierGrid, "InitSoldierItem", info));
    }

    private void RecruitmentItemClear()
    {
        foreach (GameObject obj in RecruitmentObjs.Values)
        {
            Destroy(obj);
        }
        RecruitmentObjs.Clear();
    }

    /// <summary>
    /// The frame adds the whole queue again after a count changed, so an entry already shown is
    /// only refreshed.
    /// </summary>
    private void AddRecruitmentItem(SoldierProduceInfo info)
    {
        GameObject obj;
        // When this info is already a key, its item is only sent InitRecruitmentItem again.
        if (RecruitmentObjs.TryGetValue(info, out obj))
        {
            obj.SendMessage("InitRecruitmentItem", info, SendMessageOptions.RequireReceiver);
            return;
        }
        RecruitmentObjs.Add(info, AddItem(RecruitmentItemObj, RecruitmentGrid, "InitRecruitmentItem", info));
    }

    private void RepositionNow()
    {
        SoldierGrid.GetComponent<UIGrid>().repositionNow = true;
        RecruitmentGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    private GameObject AddItem(GameObject template, GameObject grid, string init, object info)
    {
        GameObject obj = Instantiate(template) as GameObject;
        // SetActive(true) makes the copy visible even when the template object is inactive.
        obj.SetActive(true);
        obj.transform.parent = grid.transform;
        // Reset after parenting, so the copy starts at the grid's origin with unit scale and the
        // grid then places it.
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // With RequireReceiver, Unity logs an error when no component on the copy handles the init
        // message.
        obj.SendMessage(init, info, SendMessageOptions.RequireReceiver);
        // Flagging repositionNow makes the grid lay itself out again with the new item.
        grid.GetComponent<UIGrid>().repositionNow = true;
        return obj;
    }
}
