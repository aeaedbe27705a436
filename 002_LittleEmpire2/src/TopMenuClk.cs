using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class TopMenuClk : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        // Scenario 40 is opened as given; its meaning is not defined here.
        App.Instance.GUIFrameMgr.Active(GUIFrameID.ExpandTerrain);
    }

}
