// Stands in for the UI kit's UIToggle (with the project's modified members Value and public
// mIsActive): an on/off control; a click flips it and a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    /// <summary>The state. Writing it directly changes it without running onChange.</summary>
    public bool mIsActive;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return mIsActive; }
        set { Set(value); }
    }

    /// <summary>The modified kit's other name for value.</summary>
    public bool Value
    {
        get { return value; }
        set { this.value = value; }
    }

    /// <summary>The older name for value.</summary>
    public bool isChecked
    {
        get { return value; }
        set { this.value = value; }
    }

    private void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    private void Set(bool state)
    {
        if (mIsActive == state)
        {
            return;
        }
        mIsActive = state;
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }
}
