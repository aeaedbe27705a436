/*
 * Turns one chosen NGUI input event into a GUISendUpwardsMsg from this object, carrying
 * functionName and the integer param, sent through the frame manager's message manager. Trigger
 * picks which one of the hover, press, click or double-click callbacks sends. A disabled component
 * or an empty functionName sends nothing.
 */
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using LittleEmpire2;

public class QuickIntMessage : MonoBehaviour
{
	public enum Receiver
	{
		UIRoot
	}

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick
	}

	public string functionName;

	public QuickIntMessage.Trigger trigger;

	public int param;

	private bool mStarted;

	private bool mHighlighted;

	private void Start()
	{
		mStarted = true;
	}

	private void OnEnable()
	{
		if (mStarted && mHighlighted)
		{
			OnHover(UICamera.IsHighlighted(base.gameObject));
		}
	}

	private void OnHover(bool a)
	{
		if (base.enabled)
		{
			if ((a && this.trigger == QuickIntMessage.Trigger.OnMouseOver) || (!a && this.trigger == QuickIntMessage.Trigger.OnMouseOut))
			{
				Send();
			}
			// mHighlighted changes only while the component is enabled. OnEnable relies on this to
			// catch a hover change that happened while it was disabled.
			mHighlighted = a;
		}
	}

	private void OnPress(bool a)
	{
		if (base.enabled && ((a && this.trigger == QuickIntMessage.Trigger.OnPress) || (!a && this.trigger == QuickIntMessage.Trigger.OnRelease)))
		{
			Send();
		}
	}

	private void OnClick()
	{
		if (base.enabled && this.trigger == QuickIntMessage.Trigger.OnClick)
		{
			Send();
		}
	}

	private void OnDoubleClick()
	{
		if (base.enabled && this.trigger == QuickIntMessage.Trigger.OnDoubleClick)
		{
			Send();
		}
	}

	private void Send()
	{
		if (!string.IsNullOrEmpty(functionName))
		{
			App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(base.gameObject, functionName, param, SendMessageOptions.DontRequireReceiver));
		}
	}
}
