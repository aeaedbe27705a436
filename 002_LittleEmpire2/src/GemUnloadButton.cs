using UnityEngine;

public class GemUnloadButton : MonoBehaviour {

	public int Index;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// The Index travels to a ClickOnGem handler on a parent object.
		SendMessageUpwards("ClickOnGem", Index);
	}
}
