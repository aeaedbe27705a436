/*
 * Fills a grid with one clone of the HeadItem template per icon configuration. Each clone is
 * parented under Grid and reset in place and scale, then given its configuration by message. Each
 * is tracked so that ClearHeadItems can destroy them all.
 */
using UnityEngine;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;

/// <summary>
/// The portrait picker's list: one HeadItem row per configured icon, cloned from the row template.
/// </summary>
public class ChangeHeadFrameWrapper : MonoBehaviour
{
  public GameObject Grid;
  public GameObject HeadItemObj;

  private List<GameObject> ObjHeadItems = new List<GameObject>();

  private void ClearHeadItems()
  {
    foreach (GameObject obj in ObjHeadItems)
    {
      Object.Destroy(obj);
    }
    ObjHeadItems.Clear();
  }

  private void AddHeadItem(PBIconConf conf)
  {
    GameObject itemObj = Object.Instantiate(HeadItemObj) as GameObject;
    itemObj.SetActive(true);
    itemObj.transform.parent = Grid.transform;
    itemObj.transform.localPosition = Vector3.zero;
    itemObj.transform.localScale = Vector3.one;
    // RequireReceiver makes Unity log an error if no component on the clone has InitHeadItemInfo.
    itemObj.SendMessage("InitHeadItemInfo", conf, SendMessageOptions.RequireReceiver);
    // Tells the UIGrid to lay its children out again, so the new clone is arranged with the rest.
    Grid.GetComponent<UIGrid>().repositionNow = true;
    ObjHeadItems.Add(itemObj);
  }
}
