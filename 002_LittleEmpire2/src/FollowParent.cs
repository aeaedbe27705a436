using UnityEngine;

/// <summary>
/// Keeps an object at an offset from a transform without being its child, so the object is not
/// destroyed or despawned with it. Rotation follows the transform from the rotation the object
/// had when SetParent was called. When the transform is gone, this component removes itself.
/// </summary>
public class FollowParent : MonoBehaviour
{
    Transform mParent;
    Vector3 mOffset;
    Quaternion mRotationOffset = Quaternion.identity;

    /// <summary>
    /// offset is in the parent's local space.
    /// </summary>
    public void SetParent(Transform parent, Vector3 offset)
    {
        mParent = parent;
        mOffset = offset;
        if (null != mParent)
        {
            mRotationOffset = Quaternion.Inverse(mParent.rotation) * transform.rotation;
            Follow();
        }
    }

    void LateUpdate()
    {
        if (null == mParent)
        {
            Destroy(this);
            return;
        }
        Follow();
    }

    private void Follow()
    {
        transform.position = mParent.TransformPoint(mOffset);
        transform.rotation = mParent.rotation * mRotationOffset;
    }
}
