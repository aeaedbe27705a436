using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// Link button on a quest entry; its click sends the entry's task so the game can go to the task's
/// target.
/// </summary>
public class TaskLinkClk : MonoBehaviour {

    public GameObject TaskItem;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnClick()
    {
        TaskLinkClkMsg rMsg = new TaskLinkClkMsg("TaskLinkClkMsg");
        // TaskItem must hold a TaskItem component; without one the call throws a
        // NullReferenceException.
        rMsg.TaskInfo = this.TaskItem.GetComponent<TaskItem>().Info;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(rMsg);
    }

}
