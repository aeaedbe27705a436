/*
 * Shows one adventure level node. SetData stores a level id, and RefreshUI fills in the name,
 * monster avatar, frame by level type, lock state and up to diffCount stars from config and
 * adventure data. PlayStarAnimation fades in newly earned stars one after another.
 * PlayUnlockAnimation keeps the lock visible while its tweens run, until OnUnlockAnimationFinish
 * clears the flag and hides the lock. Clicking an unlocked level while no battle flag is set opens
 * the level info frame for it and advances the newbie guide.
 */
using UnityEngine;
using System.Collections.Generic;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Conf;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class AdventureLevelButton : MonoBehaviour
{
	private const float starAnimationInterval = 0.5f;
	
	private const float indicatorAnimationInternal = 0.5f;
	
	public UILabel LevelLabel = null;
	
	public UISprite AvatarSprite = null;
	
	public UISprite FrameSprite = null;
	
	public GameObject LockObj = null;
	
	public GameObject IndicatorObj = null;
	
	public UISprite[] Stars = null;
	
	public GameObject StarGroupObj = null;
	
	/// <summary>
	/// Only these three level types have a frame sprite; any other type makes the lookup in
	/// RefreshUI throw.
	/// </summary>
	private static Dictionary<PBInstanceConf.PBInstanceType, string> LevelFrameTypeToSprite =
		new Dictionary<PBInstanceConf.PBInstanceType, string>()
	{
		{PBInstanceConf.PBInstanceType.Normal,	"fbkyin"},
		{PBInstanceConf.PBInstanceType.Elite,	"fbktong"},
		{PBInstanceConf.PBInstanceType.Scenario,"fbkjin"}
	};
	
	private int mData = 0;
	
	/// <summary>
	/// While set, RefreshUI keeps LockObj active and leaves the indicator's alpha untouched.
	/// </summary>
	private bool playInstanceClearAnim = false;
	
	public int Data
	{
		get
		{
			return this.mData;
		}
	}
	
	public void PlayStarAnimation(int startRank, int invalidRank)
	{
		// invalidRank is a count of stars starting at startRank, clipped to the Stars array.
		for (int i = startRank; i < startRank + invalidRank && i < Stars.Length; ++i)
		{
			UISprite starSprite = Stars[i];
			starSprite.gameObject.SetActive(true);
			starSprite.alpha = 0;
			
			UITweener[] tweens = Stars[i].GetComponents<UITweener>();
			
			foreach (UITweener tween in tweens)
			{
				// Each star waits 0.5 s longer than the one before; startRank 1 with 2 stars gives
				// delays of 0.5 and 1.0.
				tween.delay = starAnimationInterval + starAnimationInterval * (i - startRank);	
				tween.PlayForward();
			}
		}
	}
	
	public void PlayUnlockAnimation()
	{
		// The indicator stays transparent until a RefreshUI after OnUnlockAnimationFinish sets its
		// alpha back to 1.
		this.IndicatorObj.GetComponent<UISprite>().alpha = 0;
		this.playInstanceClearAnim = true;
		
		this.LockObj.SetActive(true);
		
		UITweener[] tweens = this.LockObj.GetComponents<UITweener>();
		foreach (UITweener tween in tweens)
			tween.PlayForward();
	}
	
	public void OnUnlockAnimationFinish()
	{
		this.playInstanceClearAnim = false;
		this.LockObj.SetActive(false);
	}
	
	public void SetData(int levelID)
	{
		mData = levelID;
		RefreshUI();
	}
	
	void RefreshUI()
	{
		DataSysAdventure data = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
		
		InstanceLevelConfig levelConf = App.Instance.configMgr.InstanceConfigManager.GetInstanceLevelConfig(mData);
		
		LevelLabel.text = App.Instance.TextMgr.GetMutiText(levelConf.nameTextId);
		
		AvatarSprite.spriteName = levelConf.monsterIcon;
		
		FrameSprite.spriteName = LevelFrameTypeToSprite[levelConf.type];
		
		bool levelLocked = data.IsLevelLocked(mData);
		
		StarGroupObj.SetActive(!levelLocked);
		LockObj.SetActive(levelLocked || playInstanceClearAnim);
		if (!playInstanceClearAnim)
			IndicatorObj.GetComponent<UISprite>().alpha = 1;
		
		int levelRank = data.GetLevelRank(mData);
		
		// Shifts the star group 12 along x for each star below three: diffCount 3 gives 0, 2 gives
		// 12 and 1 gives 24.
		float offset = (3 - levelConf.diffCount) * 12f;
		
		StarGroupObj.transform.localPosition = new Vector3(offset, StarGroupObj.transform.localPosition.y, 0);
		
		for (int i = 0; i < Mathf.Min(levelConf.diffCount, Stars.Length); ++i)
		{
			Stars[i].gameObject.SetActive(true);
			// Stars below the earned rank are lit; rank 2 of 3 lights stars 0 and 1.
			Stars[i].spriteName = (i < levelRank) ? "icon_pve_level" : "icon_pve_level_gray";
		}
		
		for (int i = levelConf.diffCount; i < Stars.Length; ++i)
		{
			Stars[i].gameObject.SetActive(false);
		}
		
		// The indicator marks an unlocked level that has no stars yet.
		IndicatorObj.SetActive(levelRank == 0 && !levelLocked);
	}
	
	void OnClick()
	{
		DataSysAdventure data = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
		
		if (!data.IsLevelLocked(mData) && !AdventureLevelInfoFrameWrapper.m_BattleFlag)
		{
			LittleEmpire2.GameLogic.UI.LogicFrame.AdventureLevelInfoFrame frame = 
				(LittleEmpire2.GameLogic.UI.LogicFrame.AdventureLevelInfoFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.AdventureLevelInfo);

			frame.mInstance = App.Instance.configMgr.InstanceConfigManager.GetInstanceLevelConfig(mData);

			// The chapter state opens the info frame on entry; it reopens here to show this level.
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AdventureLevelInfo, true);
			App.Instance.GUIFrameMgr.Active(GUIFrameID.AdventureLevelInfo);
			
			App.Instance.NewbieGuideMgr.NextStep();
		}
		else
		{
			Logger.Log(string.Format("Locked level node {0} is clicked.", GetInstanceID()));	
		}
	}
}
