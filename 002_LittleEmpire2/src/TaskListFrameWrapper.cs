/*
 * Manages the rows of the task list panel. It clones TaskItemObj under Grid for each task, records
 * each clone in Objs keyed by its TaskInfo, and destroys every clone when the list is cleared. The
 * title text follows the TaskListFrame tab. Resetting scrolls the view back and marks the panel
 * dirty shortly afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;

public class TaskListFrameWrapper : MonoBehaviour 
{
    public GameObject Grid;

    public GameObject TaskItemObj;

    public GameObject Desc;
    public GameObject Target;
    public GameObject Link;

    public UILabel Title;

    public Dictionary<LittleEmpire2.GameLogic.DataSystem.TaskInfo, GameObject> Objs = new Dictionary<LittleEmpire2.GameLogic.DataSystem.TaskInfo, GameObject>();

	void Start()
    {

    }
	
    void Update()
    {

    }
    private void SetTitle()
    {
        if (LittleEmpire2.GameLogic.UI.TaskListFrame.Instance.TabIndex == 1)
        {
            Title.text = App.Instance.TextMgr.GetMutiText("text_10");
        }
        else if (LittleEmpire2.GameLogic.UI.TaskListFrame.Instance.TabIndex == 2)
        {
            Title.text = App.Instance.TextMgr.GetMutiText("text_511");
        }
    }

    private void TaskListClear()
    {
        if (Objs.Count == 0)
        {
            return;
        }
        foreach (var go in Objs.Values)
        {
            Destroy(go);
        }
        Objs.Clear();
    }
    private void AddTaskItem(LittleEmpire2.GameLogic.DataSystem.TaskInfo task)
    {
        GameObject gameObject = (GameObject)Instantiate(TaskItemObj);
        gameObject.SetActive(true);
        gameObject.transform.parent = Grid.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        // SendMessage hands the TaskInfo to the clone's scripts before the clone is recorded.
        // Objs.Add throws if the same TaskInfo is added twice without a clear in between.
        gameObject.SendMessage("InitTaskItemID", task);
        Objs.Add(task, gameObject);
    }

    private void ResetTaskItem()
    {
        var s = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        s.ResetPosition();
        InvalidatePanel();
    }

    private void InvalidatePanel()
    {
        // Invoke calls InvalidatePanelImpl by name after 0.001 seconds, so that method must keep
        // its exact name.
        base.Invoke("InvalidatePanelImpl", 0.001f);
    }

    private void InvalidatePanelImpl()
    {
        Grid.transform.parent.gameObject.GetComponent<UIPanel>().SetDirty();
    }
}
