/*
 * A MonoBehaviour whose Start and Update callbacks are both empty.
 */
using UnityEngine;
using LittleEmpire2;

public class LatestLoginAccountFrameWrapper : MonoBehaviour {

    void Start()
    {
    }

    void Update()
    {
    }
}
