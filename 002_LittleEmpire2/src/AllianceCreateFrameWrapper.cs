/*
 * Stores the typed alliance name and announcement in static fields of DataSysAlliance, then
 * switches from the information frame to the icon choice frame. The next step can read the values
 * from there.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class AllianceCreateFrameWrapper : MonoBehaviour
{
    public GameObject Name;
    public GameObject Announcement;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    void CreateAlliance()
    {
        string _name = Name.GetComponent<UILabel>().text;
        string _announcement = Announcement.GetComponent<UILabel>().text;

        DataSysAlliance.allianceName = _name;
        DataSysAlliance.announcement = _announcement;

        // The information frame is closed before the icon choice frame opens.
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceInformation);
        App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceIconChoose);
    }
}
