using UnityEngine;

/// <summary>
/// Base of the effect behaviours that stand still while the battle is frozen. Battle code calls
/// Freezing on every one under a frozen object; subclasses skip their work while IsFrozen.
/// </summary>
public class FreezableBehaviour : MonoBehaviour
{
    private bool mIsFrozen = false;

    public bool IsFrozen
    {
        get { return mIsFrozen; }
    }

    public void Freezing(bool isFreezing)
    {
        mIsFrozen = isFreezing;
    }
}
