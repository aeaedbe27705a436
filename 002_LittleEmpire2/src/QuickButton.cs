/*
 * Turns one chosen NGUI input event into a named message sent through the frame manager's message
 * manager. Trigger picks which of the hover, press, click or double-click callbacks sends.
 * Receiver chooses between a GUIMsg for the frame manager and a GUISendUpwardsMsg from this
 * object. Nothing is sent while the component is disabled or functionName is empty.
 */
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using LittleEmpire2;

public class QuickButton : MonoBehaviour
{
	public enum Receiver
	{
		FrameMgr,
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

	public QuickButton.Receiver receiver;

	public QuickButton.Trigger trigger;

	private bool mStarted;

	private bool mHighlighted;

	private void Start()
	{
		mStarted = true;
	}

	private void OnEnable()
	{
		// Re-checks the hover state when re-enabled after Start. OnHover ignores events while
		// disabled, so a mouse-out missed then still fires an OnMouseOut send here.
		if (mStarted && mHighlighted)
		{
			OnHover(UICamera.IsHighlighted(base.gameObject));
		}
	}

	private void OnHover(bool a)
	{
		if (base.enabled)
		{
			if ((a && this.trigger == QuickButton.Trigger.OnMouseOver) || (!a && this.trigger == QuickButton.Trigger.OnMouseOut))
			{
				Send();
			}
			mHighlighted = a;
		}
	}

	private void OnPress(bool a)
	{
		if (base.enabled && ((a && this.trigger == QuickButton.Trigger.OnPress) || (!a && this.trigger == QuickButton.Trigger.OnRelease)))
		{
			Send();
		}
	}

	private void OnClick()
	{
		if (base.enabled && this.trigger == QuickButton.Trigger.OnClick)
		{
			Send();
		}
	}

	private void OnDoubleClick()
	{
		if (base.enabled && this.trigger == QuickButton.Trigger.OnDoubleClick)
		{
			Send();
		}
	}

	private void Send()
	{
		if (string.IsNullOrEmpty(functionName))
		{
			return;
		}
		if (this.receiver == QuickButton.Receiver.FrameMgr)
		{
			App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg(functionName));
		}
		else if (this.receiver == QuickButton.Receiver.UIRoot)
		{
			App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(base.gameObject, functionName, null, SendMessageOptions.DontRequireReceiver));
		}
	}
}
