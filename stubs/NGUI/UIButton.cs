// Stands in for the UI kit's UIButton (with the project's modified member mbOk): runs onClick when
// clicked while enabled and its action allowed (mbOk), and shows the normal or disabled sprite on the sprite of the same object.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    /// <summary>The modified kit's flag: whether the action behind the button is allowed.</summary>
    public bool mbOk = true;

    public string hoverSprite;

    public string pressedSprite;

    public string disabledSprite;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    private string mNormalSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            if (isEnabled)
            {
                SetSprite(value);
            }
        }
    }

    /// <summary>
    /// A button is enabled when the script is and its collider (if it has one) is; changing it
    /// turns the collider (or the script) on or off and swaps the sprite.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider c = collider;
            return c == null || c.enabled;
        }
        set
        {
            if (isEnabled == value)
            {
                return;
            }
            Collider c = collider;
            if (c != null)
            {
                c.enabled = value;
            }
            else
            {
                enabled = value;
            }
            SetSprite(value ? mNormalSprite : disabledSprite);
        }
    }

    private void SetSprite(string name)
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(name))
        {
            sprite.spriteName = name;
        }
    }

    private void OnClick()
    {
        if (isEnabled && mbOk)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
