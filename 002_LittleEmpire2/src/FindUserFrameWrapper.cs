/*
 * UpdateFindUser writes the given user's name into the Name label and address into the Location
 * label; the Title label's text is left as it was.
 */
using UnityEngine;

public class FindUserFrameWrapper : MonoBehaviour {
    public GameObject Title;
    public GameObject Name;
    public GameObject Location;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void UpdateFindUser(com.zenmera.highlordserver.proto.view.PBViewUserSimple yourInfo) {
        UILabel title = Title.GetComponent<UILabel>();
        title = Name.GetComponent<UILabel>();
        title.text = yourInfo.name;
        title = Location.GetComponent<UILabel>();
        title.text = yourInfo.address;
    }
}
