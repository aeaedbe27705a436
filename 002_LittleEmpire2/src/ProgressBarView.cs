using System;
using UnityEngine;

public class ProgressBarView : MonoBehaviour
{
	private const float ANIM_DURATION = 0.5f;
	
	/// <summary>
	/// The bar frame sprite
	/// </summary>
	public UISprite BarFrameSprite;
	
	/// <summary>
	/// The padding between the boundary and the actual area of bar frame.
	/// </summary>
	public float BarHPadding = 1;
	
	/// <summary>
	/// The sprites between progress will be set.
	/// </summary>
	public UISprite[] ProgressSprites;
	
	/// <summary>
	/// Initial progress of the progress bar
	/// </summary>
	public float[] Progress;
	
	
	/// <summary>
	/// The bar has three layers; animation calls with an index of 3 or more are ignored.
	/// </summary>
	private float[] _animStart = new float[3];
	private float[] _animTarget = new float[3];
	
	private bool[] _animate = new bool[3];
	
	private bool _animEnable = false;
	
	private int[] _spriteBorder = new int[3];
	
	// Animation waiting to be played
	private float _pendingStart;
	private float _pendingTarget;
	private int _pendingIndex;
	
	
	private void Start()
	{
		for (int i = 0; i < 3; ++i) 
		{
			if (i < ProgressSprites.Length && null != ProgressSprites[i] 
				&& null != ProgressSprites[i].atlas)
			{
				UISpriteData spriteData = ProgressSprites[i].atlas.GetSprite(ProgressSprites[i].spriteName);
				// Total width of the left and right slice borders; below this width the sprite is
				// drawn as Simple instead of Sliced.
				_spriteBorder[i] = spriteData.borderLeft + spriteData.borderRight;
			}
		}
	}
	
	// Progress in [0, 1]
	public void SetProgress(float p, int pi)
	{

		// pi must also be below 3, the size of _spriteBorder.
		if (pi < ProgressSprites.Length)
		{
			UISprite progressSprite = ProgressSprites[pi];

			// Set length
			if (p == 0) {
				progressSprite.gameObject.SetActive(false);
			}
			else {
				// Example: frame width 200, padding 1 and p 0.5 give a width of 99.
				int len = (int)((BarFrameSprite.width - BarHPadding) * p);

				progressSprite.gameObject.SetActive(true);

				// Check spriteType
				if (len < _spriteBorder[pi])
				{
					progressSprite.type = UIBasicSprite.Type.Simple;
				}
				else
				{
					progressSprite.type = UIBasicSprite.Type.Sliced;
				}
				
				// Set width
				progressSprite.width = len;
			}
		}
		else
			Logger.LogWarning("ProgressBarView: set progress to invalid level #" + pi + " of progress bar.");

	}
	
	public void SetProgressWithAnimation(float start, float end, int pi, float delay = 0)
	{
		// If out of range, return
		if (_animStart.Length <= pi)
			return;
		
		// Only one pending animation is stored. A second call before a delayed one fires
		// overwrites it, and both playbacks then use the latest values.
		_pendingStart = start;
		_pendingTarget = end;
		_pendingIndex = pi;
		
		if (delay == 0)
		{
			PlayAnimation();
		}
		else
		{
			Invoke("PlayAnimation", delay);
		}
	}
	public void PlayAnimation()
	{		
		_animStart[_pendingIndex] = _pendingStart;
		_animTarget[_pendingIndex] = _pendingTarget;
		
		// Set the animation
		_animate[_pendingIndex] = true;
		
		// Update
		_animEnable = true;
	}
	
	private void Update()
	{
		if (_animEnable)
		{
			bool hasAnimation = false;
			
			for (int i = 0; i < _animStart.Length; ++i)
			{
				if (_animate[i])
				{
					_animStart[i] += Time.deltaTime;
					
					// Clamped so the last frame lands exactly on the target.
					if (_animStart[i] > _animTarget[i])
					{
						_animStart[i] = _animTarget[i];
						_animate[i] = false;
					}
					else
					{
						hasAnimation = true;
					}
					
					// Change progress bar's status
					SetProgress(_animStart[i], i);
				}
			}
			
			// Finished
			if (!hasAnimation) 
			{
				_animEnable = false;
			}
		}
	}
}
