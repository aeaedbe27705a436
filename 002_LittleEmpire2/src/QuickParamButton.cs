/*
 * Sends a QuickParamMsg carrying the four inspector values _int, _long, _float and _string when
 * the chosen input event fires. Trigger picks the hover, press, click or double-click callback
 * that sends. Nothing is sent while the component is disabled or functionName is empty. OnEnable
 * re-reads the hover state after Start, so a hover change missed while disabled is still reported.
 */
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using LittleEmpire2;

public class QuickParamButton : MonoBehaviour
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

	public int _int;

	public long _long;

	public float _float;

	public string _string;

	public string functionName;

	public QuickParamButton.Receiver receiver;

	public QuickParamButton.Trigger trigger;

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
			if ((a && this.trigger == QuickParamButton.Trigger.OnMouseOver) || (!a && this.trigger == QuickParamButton.Trigger.OnMouseOut))
			{
				Send();
			}
			mHighlighted = a;
		}
	}

	private void OnPress(bool a)
	{
		if (base.enabled && ((a && this.trigger == QuickParamButton.Trigger.OnPress) || (!a && this.trigger == QuickParamButton.Trigger.OnRelease)))
		{
			Send();
		}
	}

	private void OnClick()
	{
		if (base.enabled && this.trigger == QuickParamButton.Trigger.OnClick)
		{
			Send();
		}
	}

	private void OnDoubleClick()
	{
		if (base.enabled && this.trigger == QuickParamButton.Trigger.OnDoubleClick)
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
		if (this.receiver == QuickParamButton.Receiver.FrameMgr)
		{
			// FrameMgr hands the message object to the frame manager's message manager.
			App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new QuickParamMsg(functionName)
			{
				IntParam = _int,
				LongParam = _long,
				FloatParam = _float,
				StringParam = _string
			});
		}
		else if (this.receiver == QuickParamButton.Receiver.UIRoot)
		{
			// UIRoot skips the message manager. It calls SendMessageUpwards directly on this
			// object and its parents, with the message object as the argument, and no receiver is
			// required.
			base.SendMessageUpwards(functionName, new QuickParamMsg(functionName)
			{
				IntParam = _int,
				LongParam = _long,
				FloatParam = _float,
				StringParam = _string
			}, SendMessageOptions.DontRequireReceiver);
		}
	}
}
