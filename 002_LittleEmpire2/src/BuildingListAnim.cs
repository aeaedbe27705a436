/*
 * Does the same slide-in for a frame but with no delay: enabling drops it 100 units, Update raises
 * it at 200 per unit of app clock time until it passes its stored position, and disabling restores
 * that position.
 */
using UnityEngine;
using LittleEmpire2;

public class BuildingListAnim : MonoBehaviour {
    public GameObject Frm;
    private Vector3 currentPos;
    private Vector3 originalPos;

    // Use this for initialization
    void Start () {

    }
	
    void OnEnable()
    {
        originalPos = Frm.transform.localPosition;
        currentPos = originalPos;
        currentPos.y -= 100;
        Frm.transform.localPosition = currentPos;
    }

    void OnDisable()
    {
        Frm.transform.localPosition = originalPos;
    }

	// Update is called once per frame
	void Update () {
	    if (currentPos.y > originalPos.y)
	    {
	        Frm.transform.localPosition = originalPos;
	    }
	    else
	    {
	        currentPos.y += App.Instance.Clock.ElapsedTimeFloat * 200;
	        Frm.transform.localPosition = currentPos;
        }
	}
}
