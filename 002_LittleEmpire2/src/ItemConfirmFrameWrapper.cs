using UnityEngine;

/// <summary>
/// Holds references to the quantity controls, icon and count for an item confirm frame; it has no
/// behaviour of its own.
/// </summary>
public class ItemConfirmFrameWrapper : MonoBehaviour {

    public GameObject Increase;
    public GameObject Decrease;

    public GameObject Icon;
    public GameObject Num;

    void Start()
    {
    }

    void Update()
    {
    }
}
