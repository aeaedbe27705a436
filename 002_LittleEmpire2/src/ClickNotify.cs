/*
 * Runs every delegate in onClick when NGUI reports a click.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClickNotify : MonoBehaviour {

    public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick () {
        EventDelegate.Execute(onClick);
	}
}
