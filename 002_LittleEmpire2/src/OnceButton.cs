using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;

/// <summary>
/// Disables the collider on click so repeat taps are ignored until the collider is turned back on.
/// </summary>
public class OnceButton : MonoBehaviour {

    private float mLastTime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        mLastTime += App.Instance.Clock.ElapsedTimeFloat;
        // The timer runs all the time, not from the click, so the collider comes back within 0 to
        // 5 seconds.
        if (mLastTime > 5.0f)
        {
            mLastTime = 0;
            GetComponent<BoxCollider>().enabled = true;
        }
	}

    void OnClick()
    {
        GetComponent<BoxCollider>().enabled = false;
    }
}
