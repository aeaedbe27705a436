// Stands in for the UI kit's UIWidgetContainer: the base of the kit's controls that hold widgets.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
