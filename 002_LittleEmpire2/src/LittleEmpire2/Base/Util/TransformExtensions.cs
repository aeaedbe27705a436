using UnityEngine;

/// <summary>
/// Helpers on the engine's transform tree that the screens use when they place pooled or
/// instantiated items under a grid.
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// Puts the transform back on its parent's origin: no offset, no rotation, unit scale.
    /// </summary>
    public static void ResetLocalTRS(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Every T on the object and below it, inactive ones included.
    /// </summary>
    public static T[] GetAllComponentsInChildren<T>(this GameObject gameObject)
    {
        return gameObject.GetComponentsInChildren<T>(true);
    }

    /// <summary>
    /// Every T on the transform's object and below it, inactive ones included.
    /// </summary>
    public static T[] GetAllComponentsInChildren<T>(this Transform transform)
    {
        return transform.gameObject.GetComponentsInChildren<T>(true);
    }
}
