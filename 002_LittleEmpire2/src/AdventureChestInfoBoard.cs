/*
 * Shows the star total and chest icon for one adventure instance, and opens the reward frame for
 * it on click. SetInstanceID picks the instance and refreshes. After that, every user-data change
 * triggers another refresh while the board is active in the hierarchy, and OnDestroy drops that
 * subscription. RefreshUI picks the first chest that is either unreached or reached but unclaimed,
 * and shows the glow only when that chest can be claimed.
 */
using UnityEngine;
using System.Collections.Generic;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class AdventureChestInfoBoard : MonoBehaviour
{	
	private enum ChestState
	{
		Inactive,
		Active,
		Empty,
	}
	
	public UILabel EarnedStarLabel = null;
	
	public UILabel TotalStarLabel = null;
	
	public UISprite ChestIcon = null;
	
	public GameObject GlowObj = null;
	
	private DataSysUser mUserData = null;
	
	private int adventureID = 0;
	
	void Start()
	{
		mUserData = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
		mUserData.Change += OnDataChange;
	}
	
	void OnDestroy()
	{
		if (mUserData != null)
		{
			mUserData.Change -= OnDataChange;
		}
	}
	
	private void OnDataChange(DataSysUser sender)
	{
		// Inactive boards skip the refresh and keep their old values until RefreshUI runs again.
		if (gameObject.activeInHierarchy)
		{
			RefreshUI();
		}
	}
	
	public void SetInstanceID(int instID)
	{
		adventureID = instID;
		RefreshUI();
	}
	
	void RefreshUI()
	{		
		LittleEmpire2.GameLogic.DataSystem.DataSysAdventure advData = 
			(LittleEmpire2.GameLogic.DataSystem.DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
		
		// The number of stars player has gotten on this instance.
		int earnedStarCount = (advData != null) ? advData.GetTotalLevelRank(adventureID) : 0;
		
		InstanceChestConfig chestConfig = App.Instance.configMgr.chestConfigManager.chestDict[adventureID];
		ChestState chestState = ChestState.Empty;
		
		List<int> chestOpenCounts = App.Instance.configMgr._gameConfig.globalConf.starChestOpenCounts;
		
		// The default icon index is the last chest that has both a reward and an icon.
		int rewardFrameTypeIndex = Mathf.Min(chestConfig.reward.Count, AdventureRewardFrameWrapper.chestIcon.Length) - 1;
		
		// With open counts 10, 20, 30, 25 stars and chest 0 withdrawn, chest 1 is reached and
		// unclaimed, giving Active at index 1. With 15 stars, chest 1 is unreached, giving
		// Inactive at index 1, and later unreached chests can't raise that index.
		for (int i = 0; i < Mathf.Min(chestOpenCounts.Count, chestConfig.reward.Count); ++i)
		{
			if (earnedStarCount >= chestOpenCounts[i])
			{
				if (!advData.IsStarChestWithdrawn(adventureID, i))
				{
					rewardFrameTypeIndex = Mathf.Min(rewardFrameTypeIndex, i);
					chestState = ChestState.Active;
					break;
				}
			}
			else
			{
				rewardFrameTypeIndex = Mathf.Min(rewardFrameTypeIndex, i);
				chestState = ChestState.Inactive;
			}
		}
		
		// Empty means every checked chest was reached and withdrawn; that state shows the
		// background icon.
		ChestIcon.spriteName = chestState == ChestState.Empty ? AdventureRewardFrameWrapper.chestBgIcon[rewardFrameTypeIndex] : AdventureRewardFrameWrapper.chestIcon[rewardFrameTypeIndex];
		GlowObj.SetActive(chestState == ChestState.Active);
		
		EarnedStarLabel.text = earnedStarCount.ToString();
		
		TotalStarLabel.text = "/" + App.Instance.configMgr.InstanceConfigManager.GetInstanceTotalStarCount(adventureID);
	}
	
	void OnClick()
	{
		LittleEmpire2.GameLogic.UI.LogicFrame.AdventureRewardFrame frame = 
			(LittleEmpire2.GameLogic.UI.LogicFrame.AdventureRewardFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.AdventureReward);
		
		frame.mID = adventureID;
		App.Instance.GUIFrameMgr.Active(GUIFrameID.AdventureReward);
	}
}
