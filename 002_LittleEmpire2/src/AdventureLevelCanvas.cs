/*
 * Builds the level buttons of one chapter over the 3D chapter model. SetChapter stores the chapter
 * id. RefreshUI then replaces all existing level buttons with copies of the LevelButton template,
 * one per level config, in levelIndex order. Each button is placed by projecting its level anchor
 * from the main camera into the UI camera's space. The level recorded as newly ranked plays its
 * star animation, and after a first clear the level with the next index plays its unlock
 * animation.
 */
using UnityEngine;
using System.Collections.Generic;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.UnityEx;
using LittleEmpire2;

public class AdventureLevelCanvas : MonoBehaviour
{
	/// <summary>
	/// Set in the constructor. OnDestroy clears it only if it still refers to this canvas, so a
	/// newer canvas keeps its registration.
	/// </summary>
	public static AdventureLevelCanvas Instance = null;
	
	private const string LEVEL_BTN_PREFIX = "LevelBtn";
	
	public AdventureLevelButton LevelButton = null;
	
	private int advID = 0;
	
	private Camera mainCamera = null;
	
	private Camera uiCamera = null;

    void Start()
    {
    }
	
	public AdventureLevelCanvas()
	{
		Instance = this;		
	}
	
	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;	
		}
	}
	
	public void SetChapter(int instID)
	{
		this.advID = instID;
		RefreshUI();
	}
	
	/// <summary>
	/// Converts world to screen with the main camera, drops depth, then converts screen to world
	/// with the UI camera and zeroes z again. Both cameras are found by name on first use and
	/// cached.
	/// </summary>
	Vector3 CalculateUIPosition(Vector3 levelAnchorPosition)
	{
		if (mainCamera == null)
			mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		
		if (uiCamera == null)
			uiCamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
		
		Vector3 uiPosition = mainCamera.WorldToScreenPoint(levelAnchorPosition);
		
		uiPosition.z = 0;
		
		Vector3 result = uiCamera.ScreenToWorldPoint(uiPosition);
		
		result.z = 0;
		
		return result;
	}
	
	void RefreshUI()
	{		
		ChapterModelButtons modelButtons = GameObject.Find("ChapterButtonModels").GetComponent<ChapterModelButtons>();
		
		GameObjectExtension.RemoveChildrenWithComponent<AdventureLevelButton>(gameObject);
		
		int chapterIndex = App.Instance.configMgr.InstanceConfigManager.GetInstanceIndex(advID);

		InstanceConfig advConfig = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfig(advID);
		
		List<InstanceLevelConfig> levelConfigList = new List<InstanceLevelConfig>();
		
		levelConfigList.AddRange(advConfig.Level.Values);
			
		// Sort level configs by level index.
		levelConfigList.Sort(delegate(InstanceLevelConfig left, InstanceLevelConfig right) 
		{
			if (left.levelIndex < right.levelIndex)
				return -1;
			else if (left.levelIndex == right.levelIndex)
				return 0;
			else
				return 1;
		});

		LittleEmpire2.GameLogic.DataSystem.DataSysAdventure advData =
			(LittleEmpire2.GameLogic.DataSystem.DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
		
		int newlyOpenLevel = (advData.newlyRankLevelID == null) ? 0 : advData.newlyRankLevelID.Value;
		
		// Set one below int.MaxValue so that lastOpenLevel + 1 can't overflow before a newly
		// ranked level is found.
		int lastOpenLevel = int.MaxValue - 1;
		
		bool hasOpenedLevel = false;
		
		Logger.Log("LevelAnchors count: " + modelButtons.LevelAnchors.Count);
		
		for (int i = 0; i < levelConfigList.Count; ++i)
		{
			InstanceLevelConfig curLevel = levelConfigList[i];
			
			GameObject levelButtonObj = (GameObject)GameObject.Instantiate(LevelButton.gameObject);
			
			levelButtonObj.SetActive(true);
			levelButtonObj.transform.parent = this.transform;
			
			levelButtonObj.transform.ResetLocalTRS();
			
			AdventureLevelButton advLevelBtn = levelButtonObj.GetComponent<AdventureLevelButton>();
			
			advLevelBtn.name = LEVEL_BTN_PREFIX + (curLevel.levelId);
			advLevelBtn.SetData(curLevel.levelId);
			
			if (curLevel.levelId == newlyOpenLevel)
			{
				// For example, rankOld 1 and rankNew 3 animate stars 1 and 2.
				advLevelBtn.PlayStarAnimation(advData.rankOld, advData.rankNew - advData.rankOld);
				
				if (advData.rankOld == 0)
					hasOpenedLevel = true;
				
				// Cleared so that a later refresh doesn't replay the star animation.
				advData.ResetNewlyOpenLevel();

				lastOpenLevel = curLevel.levelIndex;
			}
			else if (curLevel.levelIndex == lastOpenLevel + 1 && hasOpenedLevel)
			{
				advLevelBtn.PlayUnlockAnimation();
			}

			Logger.Log("Fetching Level Anchor of (" + chapterIndex + ", " + curLevel.levelIndex + ").");
			
			// levelIndex is 1-based, while anchors are indexed from 0.
			Vector3 uiPosition = modelButtons.LevelAnchors[chapterIndex][curLevel.levelIndex - 1].position;
			
			advLevelBtn.transform.position = CalculateUIPosition(uiPosition);
			
			advLevelBtn.transform.localPosition = new Vector3(advLevelBtn.transform.localPosition.x, advLevelBtn.transform.localPosition.y, 0);
		}
	}
}
