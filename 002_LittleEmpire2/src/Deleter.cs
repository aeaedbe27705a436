using UnityEngine;

/// <summary>
/// Destroys its GameObject once the delay has passed; added to one-shot effect clones so they
/// clean themselves up.
/// </summary>
public class Deleter : MonoBehaviour
{
    public float DeleteDelay = 2f;

    private float mTimer = 0;

    void Update()
    {
        mTimer += Time.deltaTime;
        if (mTimer > DeleteDelay)
        {
            Destroy(gameObject);
        }
    }
}
