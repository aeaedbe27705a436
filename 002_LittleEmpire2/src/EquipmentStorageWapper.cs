/*
 * Rebuilds a grid with one entry per equipment id in the item data system. ClearChildren removes
 * the old entries but keeps the grid and its template. Each id gets a clone of the template, which
 * receives the id through InitEquipItem, and the UIGrid is then told to lay out again. Entries
 * follow the enumeration order of the dictionary's keys.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

#region EquipmentStorageWapper

public class EquipmentStorageWapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject EquipItem;

    void Start()
    {

    }

    void Update()
    {

    }

    void UpdataEquipment()
    {
        ClearChildren();
        DataSysItem itemDSys = (DataSysItem)(App.Instance.DataSysMgr.GetDataSys(DataSysID.Item));
        Dictionary<long, com.zenmera.highlordserver.proto.view.PBViewEquip> eqList = itemDSys.GetEquipDic();
        foreach (long id in eqList.Keys)
        {
            AddEquipItem(id);
        }
    }
    void ClearChildren()
    {
        Transform[] allChildren = Grid.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            if (child.gameObject == Grid || child.gameObject == EquipItem)
                continue;
            Object.DestroyObject(child.gameObject);
        }
    }
    void AddEquipItem(long id)
    {
        // The template is kept inactive and only the clones are activated, so the template itself
        // never shows in the grid.
        EquipItem.SetActive(false);
        GameObject newGO = Instantiate(EquipItem) as GameObject;
        newGO.SetActive(true);
        newGO.transform.parent = Grid.transform;
        newGO.transform.localPosition = Vector3.zero;
        newGO.transform.localScale = Vector3.one;
        // RequireReceiver makes Unity log an error if the clone has no InitEquipItem handler.
        newGO.SendMessage("InitEquipItem", id, SendMessageOptions.RequireReceiver);
        Grid.GetComponent<UIGrid>().repositionNow = true;
    }
}

#endregion
