/*
 * Throws this object up at 6 units per second under a gravity of -20 in battle-scaled time, pauses
 * while frozen, and sets local y to 0 and removes this component once it falls to or below ground.
 */
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;

public class ThrowToAir : PoolDeleter{
    const float gravity = -20f;
    float velocity;
    float height;

    // Use this for initialization
    void Start()
    {
        velocity = 6;
        height = transform.localPosition.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsFrozen)
        {
            return;
        }

        float deltaTime = Time.deltaTime * Battle3DState.battleSpeedUp;
        // This is an exact constant-acceleration step; starting from height 0, the peak is 36/40 =
        // 0.9 units after 0.3 seconds of scaled time.
        height += velocity * deltaTime + gravity * deltaTime * deltaTime / 2;
        velocity += gravity * deltaTime;
        if (height <= 0 && velocity < 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            Destroy(this);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x, height, transform.localPosition.z);
        }
    }
}
