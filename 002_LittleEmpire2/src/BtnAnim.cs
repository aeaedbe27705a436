/*
 * Slides a button up into place when it is enabled: it starts 100 units low, waits a random delay
 * of up to 0.5, rises at 200 per unit of app clock time, and is snapped back to its stored
 * position on disable.
 */
using UnityEngine;
using LittleEmpire2;

public class BtnAnim : MonoBehaviour {
    public GameObject Btn;
    private Vector3 currentPos;
    private Vector3 originalPos;
    private float elapsed;
    private float delay;

    // Use this for initialization
    void Start () {

    }
	
    void OnEnable() {
        delay = Random.Range(0f, 0.5f);
        elapsed = 0f;
        originalPos = Btn.transform.localPosition;
        currentPos = originalPos;
        currentPos.y -= 100;
        Btn.transform.localPosition = currentPos;
    }

    void OnDisable() {
        Btn.transform.localPosition = originalPos;
    }

	// Update is called once per frame
	void Update () {
	    elapsed += App.Instance.Clock.ElapsedTimeFloat;
	    if (elapsed < delay)
	        return;

	    if (currentPos.y > originalPos.y)
	    {
            Btn.transform.localPosition = originalPos;
        }
	    else
	    {
	        // With a 0.02 step the button gains 4 units a frame, so the 100-unit drop closes in
	        // about 25 frames after the delay.
	        currentPos.y += App.Instance.Clock.ElapsedTimeFloat*200;
            Btn.transform.localPosition = currentPos;
        }
	}
}
