// Stands in for the UI kit's EventDelegate: a callback kept in a list that a control runs when its
// event happens; one set in a layout names a method of a script there (its target), called by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    [SerializeField] private MonoBehaviour mTarget;

    [SerializeField] private string mMethodName;

    /// <summary>When set, the delegate is removed from its list after it has run once.</summary>
    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
        }
        else if (mTarget != null)
        {
            mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(mTarget, null);
        }
    }

    /// <summary>
    /// Appends a new delegate for callback (each call adds one, even for the same callback).
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    /// <summary>
    /// Runs every delegate of the list in order; one-shot ones are removed once run.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null)
            {
                continue;
            }
            del.Execute();
            if (del.oneShot)
            {
                list.Remove(del);
            }
        }
    }
}
