using UnityEngine;

/// <summary>
/// Has no behaviour; only its presence as a component can matter.
/// </summary>
public class HPHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    

}
