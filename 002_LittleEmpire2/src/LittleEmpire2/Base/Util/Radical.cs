using System;
using UnityEngine;
using LittleEmpire2.UnityEx;

/// <summary>
/// Child and component helpers, callable as Radical.X(transform) or as transform.X().
/// </summary>
public static class Radical
{
    /// <summary>
    /// Destroys every child at the end of the frame, as Object.Destroy does. Callers that refill
    /// the parent in the same frame deactivate the children first so the old ones are not laid out
    /// again.
    /// </summary>
    public static void DestroyChildren(this Transform parent)
    {
        foreach (GameObject child in parent.gameObject.GetAllChildren())
        {
            UnityEngine.Object.Destroy(child);
        }
    }

    public static void DeactivateChildren(this Transform parent)
    {
        foreach (GameObject child in parent.gameObject.GetAllChildren())
        {
            child.SetActive(false);
        }
    }

    public static void ActivateChildren(this Transform parent)
    {
        foreach (GameObject child in parent.gameObject.GetAllChildren())
        {
            child.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys the first component of the given type on the object; nothing happens when there
    /// is none.
    /// </summary>
    public static void RemoveComponent(GameObject gameObject, Type type)
    {
        if (gameObject == null)
        {
            return;
        }
        Component component = gameObject.GetComponent(type);
        if (component != null)
        {
            UnityEngine.Object.Destroy(component);
        }
    }

    /// <summary>
    /// Index of the first element that matches, or -1.
    /// </summary>
    public static int FindIndex<T>(T[] array, Predicate<T> match)
    {
        return Array.FindIndex(array, match);
    }
}
