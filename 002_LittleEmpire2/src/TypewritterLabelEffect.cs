/*
 * Reveals a label's text one character at a time, waiting CharDelay seconds of real time between
 * characters and eight times as long after punctuation. ShowText resets the state and stores the
 * text and callback. Update then lengthens the label until it matches and calls the callback once
 * at the end. JumpToEnd shows all the text at once, and the callback still fires on the next
 * Update.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewritterLabelEffect : MonoBehaviour
{
	public float CharDelay = 0.05f;

	private UILabel mLabel;

	private string currentText;

	private int mTextLength;

	private float lastTime;

	private Action onDone;

	private float mDoneTime;

	public float DoneTime
	{
		get
		{
			return mDoneTime;
		}
		private set
		{
			mDoneTime = value;
		}
	}

	private void EnsureLabel()
	{
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			mLabel.supportEncoding = false;
			mLabel.symbolStyle = NGUIText.SymbolStyle.None;
		}
	}

	public void Reset()
	{
		EnsureLabel();
		mLabel.text = string.Empty;
		mTextLength = 0;
		lastTime = 0f;
		string text = string.Empty;
		mLabel.text = text;
		currentText = text;
		DoneTime = 0f;
		onDone = null;
	}

	public void ShowText(string a, Action b)
	{
		Reset();
		currentText = a;
		// DoneTime leaves out the longer pauses after punctuation: 20 characters at 0.05 s give
		// 1.0 s.
		DoneTime = (float)a.Length * CharDelay;
		onDone = b;
	}

	public void JumpToEnd()
	{
		mLabel.text = currentText;
		mTextLength = currentText.Length;
	}

	public bool IsDone()
	{
		return mLabel.text == currentText;
	}

	private void Update()
	{
		float num = CharDelay;
		if (mTextLength < currentText.Length)
		{
			if (lastTime <= RealTime.time)
			{
				if (",.\n!?。，！？…".Contains(currentText[mTextLength].ToString()))
				{
					num *= 8f;
				}
				lastTime = RealTime.time + num;
				mLabel.text = currentText.Substring(0, ++mTextLength);
			}
		}
		else if (onDone != null)
		{
			onDone();
			onDone = null;
		}
	}
}
