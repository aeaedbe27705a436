// Stands in for the UI kit's UITooltip (with the project's modified member mAlpha): one tooltip object
// showing a text near the pointer; it fades in when given a text and out when given none.
using UnityEngine;

public class UITooltip : MonoBehaviour
{
    private static UITooltip mInstance;

    public Camera uiCamera;

    public UILabel text;

    public UISprite background;

    /// <summary>Fade speed: alpha per second.</summary>
    public float appearSpeed = 10f;

    protected Transform mTrans;

    /// <summary>Alpha the tooltip fades to (1 shown, 0 hidden).</summary>
    protected float mAlpha;

    protected float mCurrent;

    /// <summary>Local position the tooltip is placed at while shown.</summary>
    protected Vector3 mPos;

    protected Vector3 mSize;

    protected UIWidget[] mWidgets;

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    protected virtual void Start()
    {
        mTrans = transform;
        mWidgets = GetComponentsInChildren<UIWidget>();
        SetAlpha(0f);
    }

    protected virtual void Update()
    {
        if (mCurrent != mAlpha)
        {
            mCurrent = Mathf.Lerp(mCurrent, mAlpha, Time.deltaTime * appearSpeed);
            if (Mathf.Abs(mCurrent - mAlpha) < 0.001f)
            {
                mCurrent = mAlpha;
            }
            SetAlpha(mCurrent);
        }
        if (mAlpha > 0f && mTrans != null)
        {
            mTrans.localPosition = mPos;
        }
    }

    protected virtual void SetAlpha(float val)
    {
        if (mWidgets == null)
        {
            return;
        }
        foreach (UIWidget w in mWidgets)
        {
            w.alpha = val;
        }
    }

    /// <summary>
    /// Shows tooltipText (hides the tooltip when it is null or empty).
    /// </summary>
    protected virtual void SetText(string tooltipText)
    {
        if (text != null && !string.IsNullOrEmpty(tooltipText))
        {
            mAlpha = 1f;
            text.text = tooltipText;
        }
        else
        {
            mAlpha = 0f;
        }
    }

    public static void ShowText(string tooltipText)
    {
        if (mInstance != null)
        {
            mInstance.SetText(tooltipText);
        }
    }
}
