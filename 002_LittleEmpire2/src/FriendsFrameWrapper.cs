/*
 * Keeps one on-screen list item per friend, nearby player, invite or blacklist entry, each cloned
 * from the single FriendItemObj template and placed under the shared Grid. Each add method clones
 * the template, resets its local transform under the grid, and sends it a kind-specific init
 * message with the record. It then asks the grid to re-layout and stores the record-to-object pair
 * in that kind's dictionary. Each clear method destroys every tracked object of one kind and
 * empties its dictionary. The friend counter label is filled from the Friends data system.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class FriendsFrameWrapper : MonoBehaviour
{
  public GameObject Grid;
  public GameObject FriendItemObj;

  public GameObject TabFriend;
  public GameObject TabAround;
  public GameObject TabRequest;
  public GameObject TabBlackList;

  public UILabel FriendNum;

  /// <summary>
  /// Keyed by the info record itself, so adding the same record twice makes Dictionary.Add throw.
  /// </summary>
  public Dictionary<FriendInfo, GameObject> ObjFriends = new Dictionary<FriendInfo, GameObject>();
  public Dictionary<AroundPlayerInfo, GameObject> ObjAroundPlayers = new Dictionary<AroundPlayerInfo, GameObject>();
  public Dictionary<InviteUserInfo, GameObject> ObjInviteUsers = new Dictionary<InviteUserInfo, GameObject>();
  public Dictionary<BlackListInfo, GameObject> ObjBlackList = new Dictionary<BlackListInfo, GameObject>();

  void Start ()
  {
  }

  void Update ()
  {
  }

  private void UpdateFriendNum()
  {
    DataSysFriends datasys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
    // The label shows the current count against a fixed 100, so 37 friends displays "37/100".
    FriendNum.text = datasys.Friends.Count.ToString() + "/100";
  }

  /// <summary>
  /// Turns the friend tab on and the other three tabs off.
  /// </summary>
  private void FriendTabShow()
  {
    UIToggle toggle = TabFriend.GetComponent<UIToggle>();
    toggle.value = true;
    toggle = TabAround.GetComponent<UIToggle>();
    toggle.value = false;
    toggle = TabRequest.GetComponent<UIToggle>();
    toggle.value = false;
    toggle = TabBlackList.GetComponent<UIToggle>();
    toggle.value = false;
  }

  private void ClearFriends()
  {
    // An empty dictionary returns at once, with nothing to destroy or clear.
    if (ObjFriends.Count == 0)
      return;
    foreach (GameObject obj in ObjFriends.Values)
    {
      // Unity destroys the object at the end of the frame, so it stays visible until then.
      Object.Destroy(obj);
    }
    // Dropping the keys after the destroys lets the same records be added again without a
    // duplicate-key error.
    ObjFriends.Clear();
  }

  private void ClearAroundPlayers()
  {
    if (ObjAroundPlayers.Count == 0)
      return;
    foreach (GameObject obj in ObjAroundPlayers.Values)
    {
      Object.Destroy(obj);
    }
    ObjAroundPlayers.Clear();
  }

  private void ClearInviteUsers()
  {
    if (ObjInviteUsers.Count == 0)
      return;
    foreach (GameObject obj in ObjInviteUsers.Values)
    {
      Object.Destroy(obj);
    }
    ObjInviteUsers.Clear();
  }

  private void ClearBlackList()
  {
    if (ObjBlackList.Count == 0)
      return;
    foreach (GameObject obj in ObjBlackList.Values)
    {
      Object.Destroy(obj);
    }
    ObjBlackList.Clear();
  }

  private void AddFriendItem(FriendInfo info)
  {
    GameObject itemObj = Object.Instantiate(FriendItemObj) as GameObject;
    itemObj.SetActive(true);
    // Setting the parent keeps the clone's world transform, which is why local position and scale
    // are reset after it: this puts the item at the grid origin at unit scale before layout.
    itemObj.transform.parent = Grid.transform;
    itemObj.transform.localPosition = Vector3.zero;
    itemObj.transform.localScale = Vector3.one;
    // RequireReceiver makes Unity log an error if no script on the clone handles InitFriendItem.
    itemObj.SendMessage("InitFriendItem", info, SendMessageOptions.RequireReceiver);
    UIGrid grid = Grid.GetComponent<UIGrid>();
    // The UIGrid lays its children out again on its next update, which spreads the items from the
    // shared origin.
    grid.repositionNow = true;
    ObjFriends.Add(info, itemObj);
    // Only friend items reset the scroll view, and they expect a UIScrollView on the grid's parent
    // object.
    UIScrollView scrollView = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
    scrollView.ResetPosition();
  }

  private void AddAroundPlayerItem(AroundPlayerInfo info)
  {
    GameObject itemObj = Object.Instantiate(FriendItemObj) as GameObject;
    itemObj.SetActive(true);
    itemObj.transform.parent = Grid.transform;
    itemObj.transform.localPosition = Vector3.zero;
    itemObj.transform.localScale = Vector3.one;
    // Same steps as a friend item but with the InitAroundPlayerItem message, and the scroll
    // position is left alone.
    itemObj.SendMessage("InitAroundPlayerItem", info, SendMessageOptions.RequireReceiver);
    UIGrid grid = Grid.GetComponent<UIGrid>();
    grid.repositionNow = true;
    ObjAroundPlayers.Add(info, itemObj);
  }

  private void AddInviteUserItem(InviteUserInfo info)
  {
    GameObject itemObj = Object.Instantiate(FriendItemObj) as GameObject;
    itemObj.SetActive(true);
    itemObj.transform.parent = Grid.transform;
    itemObj.transform.localPosition = Vector3.zero;
    itemObj.transform.localScale = Vector3.one;
    // Invite entries use the InitInviteUserItem message on the same template.
    itemObj.SendMessage("InitInviteUserItem", info, SendMessageOptions.RequireReceiver);
    UIGrid grid = Grid.GetComponent<UIGrid>();
    grid.repositionNow = true;
    ObjInviteUsers.Add(info, itemObj);
  }

  private void AddBlackListItem(BlackListInfo info)
  {
    GameObject itemObj = Object.Instantiate(FriendItemObj) as GameObject;
    itemObj.SetActive(true);
    itemObj.transform.parent = Grid.transform;
    itemObj.transform.localPosition = Vector3.zero;
    itemObj.transform.localScale = Vector3.one;
    // Blacklist entries use the InitBlackListItem message on the same template.
    itemObj.SendMessage("InitBlackListItem", info, SendMessageOptions.RequireReceiver);
    UIGrid grid = Grid.GetComponent<UIGrid>();
    grid.repositionNow = true;
    ObjBlackList.Add(info, itemObj);
  }
}
