// Stands in for the UI kit's UIButtonColor: colours the widget on the same object while the pointer
// is over it.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    /// <summary>Colour while the pointer is over the control.</summary>
    public Color hover = Color.white;

    private Color mDefaultColor;
    private bool mInitDone;

    /// <summary>Colour at rest; setting it recolours the widget.</summary>
    public Color defaultColor
    {
        get
        {
            Init();
            return mDefaultColor;
        }
        set
        {
            mInitDone = true;
            mDefaultColor = value;
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
            {
                w.color = value;
            }
        }
    }

    // The resting colour is the widget's colour when it is first needed.
    private void Init()
    {
        if (mInitDone)
        {
            return;
        }
        mInitDone = true;
        UIWidget w = GetComponent<UIWidget>();
        mDefaultColor = w != null ? w.color : Color.white;
    }

    private void OnHover(bool isOver)
    {
        if (!enabled)
        {
            return;
        }
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
        {
            w.color = isOver ? hover : defaultColor;
        }
    }
}
