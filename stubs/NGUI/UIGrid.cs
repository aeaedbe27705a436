// Stands in for the UI kit's UIGrid (with the project's modified members ForceReposition and
// ResetScrollAbility): lays its active children out in cells, row by row.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    /// <summary>Cells per row; 0 puts every child on one row.</summary>
    public int maxPerLine;

    public float cellWidth = 200f;

    public float cellHeight = 200f;

    private bool mReposition;
    private bool mStarted;

    /// <summary>Set to lay the children out at the next frame.</summary>
    public bool repositionNow
    {
        get { return mReposition; }
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    private void Start()
    {
        mStarted = true;
        Reposition();
    }

    private void Update()
    {
        if (mReposition)
        {
            Reposition();
        }
    }

    /// <summary>
    /// Lays the children out now, or at the first frame if the grid has not started yet.
    /// </summary>
    public void Reposition()
    {
        if (!mStarted)
        {
            mReposition = true;
            return;
        }
        ForceReposition();
    }

    /// <summary>
    /// Lays the active children out now: child i goes to column i % maxPerLine, row i / maxPerLine,
    /// each row cellHeight below the last.
    /// </summary>
    public void ForceReposition()
    {
        mReposition = false;
        List<Transform> children = ActiveChildren();
        for (int i = 0; i < children.Count; i++)
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            float z = children[i].localPosition.z;
            children[i].localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
        }
    }

    /// <summary>
    /// Lets the children drag the scroll view only when there are more than visibleCount of them.
    /// </summary>
    public void ResetScrollAbility(int visibleCount)
    {
        List<Transform> children = ActiveChildren();
        bool scrollable = children.Count > visibleCount;
        foreach (Transform child in children)
        {
            UIDragScrollView drag = child.GetComponent<UIDragScrollView>();
            if (drag != null)
            {
                drag.enabled = scrollable;
            }
        }
    }

    private List<Transform> ActiveChildren()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        return children;
    }
}
