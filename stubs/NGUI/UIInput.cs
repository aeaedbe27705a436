// Stands in for the UI kit's UIInput: a text field whose text lives on its label, showing a default
// text while nothing is entered.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;

    private string mDefaultText = string.Empty;

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            // The label shows the default only while it holds no entered text.
            if (label != null && (string.IsNullOrEmpty(label.text) || label.text == mDefaultText))
            {
                label.text = value;
            }
            mDefaultText = value;
        }
    }
}
