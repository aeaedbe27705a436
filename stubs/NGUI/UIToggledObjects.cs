// Stands in for the UI kit's UIToggledObjects: shows its objects while the toggle on the same
// object is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();

    private void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null)
        {
            EventDelegate.Add(toggle.onChange, Toggle);
        }
    }

    private void Toggle()
    {
        bool on = UIToggle.current.value;
        foreach (GameObject go in activate)
        {
            if (go != null)
            {
                go.SetActive(on);
            }
        }
    }
}
