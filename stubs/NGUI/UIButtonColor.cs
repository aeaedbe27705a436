// Stands in for the UI kit's UIButtonColor: a control's colours. Setting the resting colour recolours
// the widget on the same object; the hover colour is kept, as there is no pointer to hover.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    /// <summary>Colour while the pointer is over the control.</summary>
    public Color hover = Color.white;

    /// <summary>Colour at rest; setting it recolours the widget.</summary>
    public Color defaultColor
    {
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
            {
                w.color = value;
            }
        }
    }
}
