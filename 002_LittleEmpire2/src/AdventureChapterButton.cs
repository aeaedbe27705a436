/*
 * Drives one chapter button on the adventure map. Start looks up the chapter config through the
 * sibling AdventureChapterInfo. SetConfig stores that config, and RefreshUI uses adventure and
 * user data to set the lock state, the progress indicator and the star count. The IsUnlocked
 * setter and the unlock animation share playingUnlockAnim, which keeps both the locked and the
 * open objects visible until OnUnlockAnimationFinish clears it. Clicks are passed to
 * ChapterModelButtons, throttled by a click time that all chapter buttons share.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

public class AdventureChapterButton : MonoBehaviour
{
	public GameObject LockedObj = null;
	public GameObject OpenObj = null;
	public GameObject IndicatorObj = null;
	
	public UILabel StarLabel = null;
	public UILabel NameLabel = null;
	public UISprite StarSprite = null;
	public UISprite FrameSprite = null;
	
	public UISprite LockSprite = null;
	public UILabel LockedLabel = null;
	
	private LittleEmpire2.GameLogic.Conf.InstanceConfig instConfig = null;
	private bool playingUnlockAnim = false;
	
	private bool isUnlocked = false;
	
	private const float minClickInterval = 1f;
	
	/// <summary>
	/// Static, so a click on any chapter button blocks clicks on every chapter button for
	/// minClickInterval seconds.
	/// </summary>
	private static float LastClickTime = 0;
	
	public int InstanceID
	{
		get
		{
			// Reads 0 until a non-null config has been set.
			return instConfig == null ? 0 : instConfig.gid;
		}
	}

    public bool IsUnlocked
	{
		get
		{
			return this.isUnlocked;	
		}
		
		set
		{
			this.isUnlocked = value;
			// While the unlock animation runs, both objects stay active whatever value is set.
			LockedObj.SetActive(!this.isUnlocked || this.playingUnlockAnim);
			OpenObj.SetActive(this.isUnlocked || this.playingUnlockAnim);	
		}
	}
	
	public void PlayUnlockAnimation()
	{
		this.isUnlocked = true;		// Assume the button is unlocked;
		this.playingUnlockAnim = true;
		
		LockedObj.SetActive(true);		// Keep the locked objs active when playing animation.
		OpenObj.SetActive(true);	
				
		// Locked visuals start opaque and open visuals start transparent before the child tweens
		// play forward.
		SetAlphaForLockObjs(1);
		SetAlphaForOpenObjs(0);
		
		IndicatorObj.GetComponent<UISprite>().alpha = 0;
		IndicatorObj.GetComponent<TweenAlpha>().PlayForward();
		
		foreach (UITweener tweener in LockedObj.transform.GetComponentsInChildren<UITweener>())
		{
			tweener.PlayForward();	
		}
		foreach (UITweener tweener in OpenObj.transform.GetComponentsInChildren<UITweener>())
		{
			tweener.PlayForward();		
		}
	}
	
	public void OnUnlockAnimationFinish()
	{
		this.playingUnlockAnim = false;
		// Only LockedObj is hidden here; OpenObj stays active.
		LockedObj.SetActive(false);
	}
	
	private void SetAlphaForLockObjs(float value) 
	{
		LockedLabel.alpha = LockSprite.alpha = value;
	}
	
	private void SetAlphaForOpenObjs(float value)
	{
		NameLabel.alpha = StarLabel.alpha = StarSprite.alpha = FrameSprite.alpha = value;
	}
	
	private void RefreshUI()
	{		
		NameLabel.text = App.Instance.configMgr.InstanceConfigManager.GetInstanceName(this.instConfig.gid);
		
		LittleEmpire2.GameLogic.DataSystem.DataSysAdventure advData = 
			(LittleEmpire2.GameLogic.DataSystem.DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
		
		LittleEmpire2.GameLogic.DataSystem.DataSysUser userData = 
			(LittleEmpire2.GameLogic.DataSystem.DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
		
		int earnedStarCount = advData.GetTotalLevelRank(this.instConfig.gid);		
		
		// Unlocked once the current instance id reaches this chapter's previous id and the user
		// level meets the minimum. For example, PrevInstanceID 3 with CurrentInstanceID 3 and
		// enough level unlocks it.
		IsUnlocked = (advData.CurrentInstanceID >= this.instConfig.PrevInstanceID) && userData.user.level >= this.instConfig.minUserLevel;
		
		// With NextInstanceID 5, current 4 shows the indicator. Current 5 shows it only while the
		// current instance's rewards are not withdrawn, and current 6 hides it.
		IndicatorObj.SetActive(IsUnlocked && (advData.CurrentInstanceID < this.instConfig.NextInstanceID || (advData.CurrentInstanceID == this.instConfig.NextInstanceID && !advData.HasWithdrawnCurrInstRewards)));
		
		StarLabel.text = earnedStarCount.ToString() + "/" + App.Instance.configMgr.InstanceConfigManager.GetInstanceTotalStarCount(this.instConfig.gid);
	}
	
	public void SetConfig(LittleEmpire2.GameLogic.Conf.InstanceConfig config)
	{
		this.instConfig = config;
		
		if (instConfig != null)
			RefreshUI();
		else
		{
			// Goes through the setter, so LockedObj shows unless an unlock animation is running.
			IsUnlocked = false;
			Logger.LogWarning("Set null config to an adventure chapter button.");
		}
	}
	
	void Start()
	{
		// The chapter of this button is the one its AdventureChapterInfo names.
		SetConfig(App.Instance.configMgr.InstanceConfigManager.GetInstanceConfig(GetComponent<LittleEmpire2.GameLogic.Adventure.AdventureChapterInfo>().AdventureID));
	}
	
	void OnClick()
	{
		if (Time.time - LastClickTime >= minClickInterval)
		{
			GameObject.Find("ChapterButtonModels").GetComponent<LittleEmpire2.GameLogic.Adventure.ChapterModelButtons>().OnChapterButtonClick(gameObject);
			LastClickTime = Time.time;
		}
	}
}
