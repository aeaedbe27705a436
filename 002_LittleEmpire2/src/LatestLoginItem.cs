using UnityEngine;

/// <summary>
/// Empty placeholder behaviour.
/// </summary>
public class LatestLoginItem : MonoBehaviour {

    // Use this for initialization
    void Start() {
	
    }
	
    // Update is called once per frame
    void Update() {
	
    }
}
