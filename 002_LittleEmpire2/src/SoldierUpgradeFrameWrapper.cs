/*
 * Creates one upgrade card per SoldierUpgradeInfo by copying SoldierUpgradeItemObj into Grid and
 * sending it InitSoldierUpgradeItem. The cards are kept in Objs so that the clear method can
 * destroy them all and empty the list.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

/// <summary>
/// View of the soldier upgrade screen: the upgrade cards (SoldierUpgradeItem) that
/// SoldierUpgradeFrame fills.
/// </summary>
public class SoldierUpgradeFrameWrapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject SoldierUpgradeItemObj;
    public List<GameObject> Objs = new List<GameObject>();

    private void SoldierUpgradeItemClear()
    {
        foreach (GameObject obj in Objs)
        {
            Destroy(obj);
        }
        Objs.Clear();
    }

    private void AddSoldierUpgradeItem(SoldierUpgradeInfo info)
    {
        GameObject obj = Instantiate(SoldierUpgradeItemObj) as GameObject;
        obj.SetActive(true);
        // The copy is parented to the grid, then reset to the grid's origin and unit scale so the
        // grid can lay it out.
        obj.transform.parent = Grid.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.SendMessage("InitSoldierUpgradeItem", info, SendMessageOptions.RequireReceiver);
        Grid.GetComponent<UIGrid>().repositionNow = true;
        Objs.Add(obj);
    }
}
