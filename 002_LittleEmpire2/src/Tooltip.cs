using UnityEngine;

/// <summary>
/// Places NGUI tooltip text. Non-empty text sets full alpha, sizes the background around the text
/// and positions the tooltip at the mouse, kept on screen. Null or empty text, as Hide passes, sets
/// alpha to 0.
/// </summary>
public class Tooltip : UITooltip
{
	override protected void SetText (string tooltipText) {
		if(text != null && !string.IsNullOrEmpty(tooltipText))
		{
			mAlpha = 1.0f;
			
			if (text != null) text.text = tooltipText;

			mPos = Input.mousePosition;
			
			if (background != null)
			{
				Transform t = text.transform;
				
				Vector3 v = t.localPosition;
				
				Vector3 scale = t.localScale;
				mSize =  text.relativeSize;
				mSize.x *= scale.x;
				mSize.y *= scale.y;

				Vector4 border = background.border;
				
				// Adds both borders plus twice the text's inset past the border. Example: border.x
				// 8 and text x 10 add 8 + border.z + 4.
				mSize.x += border.x + border.z + (v.x - border.x) * 2f;
				mSize.y += border.y + border.w + (-v.y - border.y) * 2f;
				
				background.width	= Mathf.RoundToInt(mSize.x);
				background.height = Mathf.RoundToInt(mSize.y);
			}
			
			if (uiCamera != null)
			{
				// Mouse position becomes a 0..1 viewport fraction, then is clamped so the
				// tooltip's width fits left of the right edge and its height above the bottom.
				mPos.x = Mathf.Clamp01(mPos.x / Screen.width);
				mPos.y = Mathf.Clamp01(mPos.y / Screen.height);
				
				float pivotOffsetY = uiCamera.orthographicSize / mTrans.parent.lossyScale.y;
				
				float dpiY = Screen.height * 0.5f / pivotOffsetY;

				Vector2 wsSize = new Vector2(dpiY * mSize.x / Screen.width, dpiY * mSize.y / Screen.height);
				
				mPos.x = Mathf.Min(mPos.x, 1f - wsSize.x);
				mPos.y = Mathf.Max(mPos.y, wsSize.y);

				mTrans.position = uiCamera.ViewportToWorldPoint(mPos);

				// Rounds the local position to whole units.
				mPos = mTrans.localPosition;
				mPos.x = Mathf.Round(mPos.x);
				mPos.y = Mathf.Round(mPos.y);
				mTrans.localPosition = mPos;
			}
			else
			{
				// Without a UI camera, clamping is done in pixels, then the origin moves to the
				// screen centre.
				if (mPos.x + mSize.x > Screen.width) mPos.x = Screen.width - mSize.x;
				if (mPos.y - mSize.y < 0f) mPos.y = mSize.y;

				mPos.x -= Screen.width * 0.5f;
				mPos.y -= Screen.height * 0.5f;
			}
		}
		else
		{
			mAlpha = 0;
		}
	}
	
	public void Hide()
	{
		SetText (null);
	}
}
