using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.Base.InputManager
{
/// <summary>
/// Reads the mouse or the touches once a frame and turns them into InputActions: a press, then
/// either a click (released without moving) or drags and a drag exit; with two fingers, a two-point
/// click or two-point drags and a drag exit. Each action goes to the valid listeners in ascending
/// priority until one of them marks it eaten.
/// </summary>
public class InputMgr
{
    /// <summary>
    /// Set by an operation while a one-point drag carries an object over the scene; such drags
    /// reach listeners that enabled IA_Flag.ONE_POINT_DRAG_OPERATION.
    /// </summary>
    public static bool bCanDragScene = false;

    /// <summary>
    /// Pixels a point must move from where it went down before the gesture counts as a drag.
    /// </summary>
    private const float DragThreshold = 10.0f;

    private List<InputActionListener> m_listeners = new List<InputActionListener>();
    private List<InputActionListener> m_dispatchList = new List<InputActionListener>();
    private List<Vector2> m_points = new List<Vector2>();

    private bool m_onePointDown = false;
    private bool m_onePointDragging = false;
    private Vector2 m_onePointStartPos;
    private Vector2 m_onePointLastPos;
    private float m_onePointStartTime;

    private bool m_twoPointDown = false;
    private bool m_twoPointDragging = false;
    private Vector2 m_twoPointStartPos0;
    private Vector2 m_twoPointStartPos1;
    private Vector2 m_twoPointLastPos0;
    private Vector2 m_twoPointLastPos1;

    /// <summary>
    /// After a two-point gesture, the finger left down starts nothing until every point is up.
    /// </summary>
    private bool m_waitAllUp = false;

    public void Start()
    {
    }

    /// <summary>
    /// A listener is kept once; among equal priorities the earlier registration is served first.
    /// </summary>
    public void RegisterListener(InputActionListener listener)
    {
        if (listener == null || m_listeners.Contains(listener))
        {
            return;
        }
        int index = m_listeners.Count;
        while (index > 0 && m_listeners[index - 1].priority > listener.priority)
        {
            index--;
        }
        m_listeners.Insert(index, listener);
    }

    public void UnRegisterListener(InputActionListener listener)
    {
        m_listeners.Remove(listener);
    }

    public void Update()
    {
        CollectPoints();

        if (m_points.Count >= 2)
        {
            // A second finger ends the one-point gesture; a drag gets its exit, a press is dropped.
            EndOnePoint(false);
            UpdateTwoPoint(m_points[0], m_points[1]);
            m_waitAllUp = true;
            return;
        }

        EndTwoPoint();
        if (m_points.Count == 1)
        {
            if (!m_waitAllUp)
            {
                UpdateOnePoint(m_points[0]);
            }
        }
        else
        {
            EndOnePoint(true);
            m_waitAllUp = false;
        }
    }

    /// <summary>
    /// Touches that are down this frame, or the mouse position while its left button is held.
    /// </summary>
    private void CollectPoints()
    {
        m_points.Clear();
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                {
                    m_points.Add(touch.position);
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            Vector3 mouse = Input.mousePosition;
            m_points.Add(new Vector2(mouse.x, mouse.y));
        }
    }

    private void UpdateOnePoint(Vector2 pos)
    {
        if (!m_onePointDown)
        {
            m_onePointDown = true;
            m_onePointDragging = false;
            m_onePointStartPos = m_onePointLastPos = pos;
            m_onePointStartTime = Time.time;

            IA_OnePointPress press = new IA_OnePointPress();
            press.startPosition = pos;
            Dispatch(press);
            return;
        }

        if (!m_onePointDragging && Vector2.Distance(pos, m_onePointStartPos) < DragThreshold)
        {
            return;
        }

        // The first drag is sent when the threshold is crossed, later ones only when the point moves.
        if (!m_onePointDragging || pos != m_onePointLastPos)
        {
            m_onePointDragging = true;
            IA_OnePointDrag drag = new IA_OnePointDrag();
            drag.position = pos;
            drag.deltaDelta = pos - m_onePointLastPos;
            drag.eclapsedTime = Time.time - m_onePointStartTime;
            m_onePointLastPos = pos;
            Dispatch(drag);
        }
    }

    /// <summary>
    /// released is true when the point was lifted, false when a second point took over.
    /// </summary>
    private void EndOnePoint(bool released)
    {
        if (!m_onePointDown)
        {
            return;
        }
        m_onePointDown = false;

        if (m_onePointDragging)
        {
            m_onePointDragging = false;
            IA_OnePointDragExit exit = new IA_OnePointDragExit();
            exit.position = m_onePointLastPos;
            Dispatch(exit);
            return;
        }

        if (!released)
        {
            return;
        }

        IA_OnePointClick click = new IA_OnePointClick();
        click.position = m_onePointLastPos;
        Dispatch(click);
    }

    private void UpdateTwoPoint(Vector2 pos0, Vector2 pos1)
    {
        if (!m_twoPointDown)
        {
            m_twoPointDown = true;
            m_twoPointDragging = false;
            m_twoPointStartPos0 = m_twoPointLastPos0 = pos0;
            m_twoPointStartPos1 = m_twoPointLastPos1 = pos1;
            return;
        }

        if (!m_twoPointDragging
            && Vector2.Distance(pos0, m_twoPointStartPos0) < DragThreshold
            && Vector2.Distance(pos1, m_twoPointStartPos1) < DragThreshold)
        {
            return;
        }

        if (!m_twoPointDragging || pos0 != m_twoPointLastPos0 || pos1 != m_twoPointLastPos1)
        {
            m_twoPointDragging = true;
            IA_TwoPointDrag drag = new IA_TwoPointDrag();
            drag.position0 = pos0;
            drag.position1 = pos1;
            drag.deltaDelta0 = pos0 - m_twoPointLastPos0;
            drag.deltaDelta1 = pos1 - m_twoPointLastPos1;
            drag.oldDistance = Vector2.Distance(m_twoPointLastPos0, m_twoPointLastPos1);
            drag.distance = Vector2.Distance(pos0, pos1);
            m_twoPointLastPos0 = pos0;
            m_twoPointLastPos1 = pos1;
            Dispatch(drag);
        }
    }

    private void EndTwoPoint()
    {
        if (!m_twoPointDown)
        {
            return;
        }
        m_twoPointDown = false;

        if (m_twoPointDragging)
        {
            m_twoPointDragging = false;
            IA_TwoPointDragExit exit = new IA_TwoPointDragExit();
            exit.position0 = m_twoPointLastPos0;
            exit.position1 = m_twoPointLastPos1;
            Dispatch(exit);
            return;
        }

        IA_TwoPointClick click = new IA_TwoPointClick();
        click.position0 = m_twoPointLastPos0;
        click.position1 = m_twoPointLastPos1;
        Dispatch(click);
    }

    /// <summary>
    /// Works on a copy, because a callback may swap the operation and so register or unregister
    /// listeners; one unregistered meanwhile is skipped.
    /// </summary>
    private void Dispatch(InputAction action)
    {
        m_dispatchList.Clear();
        m_dispatchList.AddRange(m_listeners);
        foreach (InputActionListener listener in m_dispatchList)
        {
            if (action.IsEaten)
            {
                break;
            }
            if (!listener.isValid || listener.inputActionCallBack == null || !m_listeners.Contains(listener))
            {
                continue;
            }
            if (!IsEnabled(listener, action))
            {
                continue;
            }
            listener.inputActionCallBack(action);
        }
    }

    /// <summary>
    /// A listener that set no flags gets every action.
    /// </summary>
    private static bool IsEnabled(InputActionListener listener, InputAction action)
    {
        IA_Flag flags = listener.enabledInputActions;
        if (flags == 0)
        {
            return true;
        }
        switch (action.ActionID)
        {
            case InputActionID.ActionInputOnePointClick:
                return (flags & IA_Flag.ONE_POINT_CLICK) != 0;
            case InputActionID.ActionInputOnePointDrag:
                return (flags & (bCanDragScene ? IA_Flag.ONE_POINT_DRAG_OPERATION : IA_Flag.ONE_POINT_DRAG)) != 0;
            case InputActionID.ActionInputOnePointDragExit:
                return (flags & IA_Flag.ONE_POINT_DRAG_EXIT) != 0;
            case InputActionID.ActionInputOnePointPress:
                return (flags & IA_Flag.ONE_POINT_PRESS) != 0;
            default:
                return false;
        }
    }
}
}
