using UnityEngine;

public class ToastView : MonoBehaviour 
{
	public UILabel MessageLabel;
	
	// Animations will be played
	private TweenPosition[] _tweenPositions;
	private TweenAlpha[] _tweenAlphas;
	
    private void Awake()
	{
		_tweenPositions = GetComponentsInChildren<TweenPosition>();
		_tweenAlphas = GetComponentsInChildren<TweenAlpha>();
	}

	private void Start() 
	{
	    
	}

	/// <summary>
	/// Restarts every child tween on each activation, so each showing plays from the beginning.
	/// </summary>
	private void OnEnable()
	{
		Logger.Log("Toast enabled.");
		
		// Play animations
		foreach (TweenPosition tween in _tweenPositions)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
		
		foreach (TweenAlpha tween in _tweenAlphas)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
	
	private void OnDisable()
	{
		Logger.Log("Toast disabled.");
	}

	private void SetSelfActive()
	{
		gameObject.SetActive(true);
	}

	public void ShowMessage(string message)
	{
		MessageLabel.text = message;
		
		// If toast frame is active, disable it, and enable it in next frame.
		if (gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
			// Turning the object off and back on in the next frame runs OnEnable again, replaying
			// the tweens with the new text.
			Invoke("SetSelfActive", 0f);
		}
		// If is not active, activate it
		else
            gameObject.SetActive(true);
		
	}
	
	/// <summary>
	/// Hides the toast once the fade-out ends.
	/// </summary>
	public void OnToastFadeOut()
	{
		gameObject.SetActive(false);
	}
}
