/*
 * Animates a floating number or skill-name label: StartMove picks a font and the tweens for a
 * motion type, and Update moves the label up only while movingflag is set. eStraigtUpward waits
 * 0.3 s through Invoke before RealStart lets it rise one unit per second. eSkillName starts at
 * once and runs three phases: rise, pause, then rise again while the alpha tween plays. Finish
 * stops the movement but does not stop the tweens.
 */
using UnityEngine;

public class HPTextHelper : MonoBehaviour
{
	public Font normalFont;

	public Font skillFont;

	public TweenAlpha alphaScript;

	public TweenColor colorScript;

	public UILabel label;

	/// <summary>
	/// Gates all motion in Update; only RealStart sets it, and StartMove and Finish clear it.
	/// </summary>
	private bool movingflag;

	private EHpTextMoveType motiontype;

	private HPTextHelper.EMoveingState currentMoveState;

	private Color colorHigh;

	private Color colorLow;

	private float t2;

	private float t3;

	private float secondStepDelayCooldown;

	private float t3Cooldown;

	private float movespeed1;

	private float movespeed2;

	private float timecounter;

	private int count;

	private void Update()
	{
		if (movingflag)
		{
			if (motiontype == EHpTextMoveType.eStraigtUpward)
			{
				this.transform.localPosition += Vector3.up * Time.deltaTime;
			}
			else if (motiontype == EHpTextMoveType.eSkillName)
			{
				if (currentMoveState == HPTextHelper.EMoveingState.eMoveStep1)
				{
					this.timecounter += Time.deltaTime;
					// The comparison is strict and comes before the move, so the frame that
					// crosses t2 still moves; with t2 = 0.5 the label rises about 0.5 units in
					// this phase.
					if (this.timecounter > t2)
					{
						currentMoveState = HPTextHelper.EMoveingState.eStop;
						this.timecounter = 0f;
					}
					this.transform.localPosition += Vector3.up * movespeed2 * Time.deltaTime;
				}
				else if (currentMoveState == HPTextHelper.EMoveingState.eStop)
				{
					this.timecounter += Time.deltaTime;
					if (this.timecounter > t3)
					{
						currentMoveState = HPTextHelper.EMoveingState.eMoveStep2;
						this.timecounter = 0f;
						alphaScript.PlayForward();
					}
				}
				else if (currentMoveState == HPTextHelper.EMoveingState.eMoveStep2)
				{
					// This phase has no end state: the label keeps rising until Finish or another
					// StartMove clears movingflag.
					this.transform.localPosition += Vector3.up * movespeed1 * Time.deltaTime;
				}
			}
		}
	}

	public void Finish()
	{
		movingflag = false;
	}

	/// <summary>
	/// A pending RealStart is cancelled first, so a reused label never starts moving on an old
	/// delay. eNormal fades the label from the start of its tween again and leaves it still.
	/// </summary>
	public void StartMove(EHpTextMoveType a)
	{
		motiontype = a;
		movingflag = false;
		CancelInvoke();
		if (a == EHpTextMoveType.eNormal)
		{
			label.font = normalFont;
			alphaScript.ResetToBeginning();
			alphaScript.PlayForward();
			colorScript.enabled = false;
		}
		else if (a == EHpTextMoveType.eStraigtUpward)
		{
			label.font = normalFont;
			alphaScript.ResetToBeginning();
			alphaScript.PlayForward();
			colorScript.enabled = false;
			Invoke("RealStart", 0.3f);
		}
		else if (a == EHpTextMoveType.eSkillName)
		{
			label.font = skillFont;
			colorHigh = new Color(0.99215686f, 0.9607843f, 0.14509805f);
			colorLow = new Color(0.19607843f, 1f, 0.19607843f);
			t2 = 0.5f;
			t3 = 0.5f;
			movespeed2 = 1f;
			movespeed1 = 1f;
			secondStepDelayCooldown = 0.75f;
			t3Cooldown = 0.25f;
			alphaScript.ResetToBeginning();
			alphaScript.enabled = false;
			colorScript.enabled = true;
			colorScript.from = colorHigh;
			colorScript.to = colorLow;
			colorScript.duration = secondStepDelayCooldown;
			colorScript.ResetToBeginning();
			colorScript.PlayForward();
			count = 0;
			timecounter = 0f;
			currentMoveState = HPTextHelper.EMoveingState.eMoveStep1;
			RealStart();
		}
	}

	private void RealStart()
	{
		movingflag = true;
	}

	/// <summary>
	/// The return colour tween, low to high over t3Cooldown, runs only when count is 0. Each later
	/// call only increments count.
	/// </summary>
	public void ColorTweenOver()
	{
		if (count == 0)
		{
			colorScript.enabled = true;
			colorScript.from = colorLow;
			colorScript.to = colorHigh;
			colorScript.duration = t3Cooldown;
			colorScript.ResetToBeginning();
			colorScript.PlayForward();
		}
		count++;
	}

	private enum EMoveingState
	{
		eMoveStep1,
		eStop,
		eMoveStep2
	}
}
