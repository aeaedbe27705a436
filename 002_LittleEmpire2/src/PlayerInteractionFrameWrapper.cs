/*
 * Sets up the player-interaction popup by choosing which action buttons are visible and which name
 * is shown.
 */
using LittleEmpire2;
using UnityEngine;

public class PlayerInteractionFrameWrapper : MonoBehaviour
{
    public GameObject NameLabel;
    public GameObject BtnDelete;
    public GameObject BtnVisit;
    public GameObject BtnFriend;

    
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// The visit button appears only while the current game state is BuildingState. Types 0 and 3
    /// show delete only, 1 shows add-friend only, and 2 shows both; any other type leaves those two
    /// buttons as they were.
    /// </summary>
    private void InitPlayerInteractionFrame(int type)
    {
        //是否显示删除和访问好友
        if (App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState)
        {
            BtnVisit.SetActive(true);
        }
        else
        {
            BtnVisit.SetActive(false);
        }

        //是否显示添加好友
        if (type == 0)
        {
            BtnDelete.SetActive(true);
            BtnFriend.SetActive(false);
        }
        else if (type == 1)
        {
            BtnDelete.SetActive(false);
            BtnFriend.SetActive(true);
        }
        else if (type == 2)
        {
            BtnDelete.SetActive(true);
            BtnFriend.SetActive(true);
        }
        else if (type == 3)
        {
            BtnDelete.SetActive(true);
            BtnFriend.SetActive(false);
        }
    }

    private void SetPlayerInteractionName(string name)
    {
        // The label component is looked up again on each call.
        UILabel label = NameLabel.GetComponent<UILabel>();
        label.text = name;
    }
}
