// Stands in for the UI kit's RealTime: seconds of real time, not scaled and not paused.
using UnityEngine;

public class RealTime : MonoBehaviour
{
    public static float time
    {
        get { return Time.realtimeSinceStartup; }
    }
}
