/*
 * Shows a level's reward and cost details over a blurred background. Awake caches the adventure
 * data and the mask camera, found by name. Each enable adds a PreBlurOnce component to that
 * camera, and each disable removes it. SetData writes the level's gold, XP, stamina cost and play
 * count into one label and sets one item icon per reward, capped by the number of icons. The fight
 * button forwards to the scene's LevelSelector.
 */
using UnityEngine;

using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.Adventure
{
	public class AdventureLevelInfoPanel : MonoBehaviour
	{
		private DataSysAdventure mAdventureData = null;
		
		public ItemIcon[] ItemIcons = null;
		
		public UILabel DataLabel = null;
		
		private GameObject blurCameraObj = null;
		
		void Awake()
		{
			this.mAdventureData = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
			
			this.blurCameraObj = GameObject.Find("MaskUI/Camera");
		}
		
		void OnEnable()
		{
			// Add prebluronce script to the camera object.
			if (this.blurCameraObj != null)
			{
				PreBlurOnce blurScript = this.blurCameraObj.AddComponent<PreBlurOnce>();
				blurScript.blurSize = 10f;
				blurScript.blurIterations = 6;
			}
		}
		
		void OnDisable()
		{
			// Remove prebluronce script from the camera object.
			if (this.blurCameraObj != null)
			{
				PreBlurOnce blurScript = this.blurCameraObj.GetComponent<PreBlurOnce>();
				if (blurScript != null)
				{
					Radical.RemoveComponent(this.blurCameraObj, typeof(PreBlurOnce));
				}
			}
		}
		
		public void SetData(int levelID)
		{
			PBInstanceConf instanceConf = App.Instance.configMgr.GetInstancePBConf(levelID);
			
			// A missing config or missing adventure data leaves the label and icons unchanged.
			if (instanceConf != null && this.mAdventureData != null)
			{
				DataLabel.text = "Level ID: " + levelID.ToString() + 
					", Gold: " + instanceConf.gold + 
					", Player XP: " + instanceConf.playerExp + 
					", Hero XP: " + instanceConf.heroExp + 
					", Stamina Cost: " + instanceConf.staminaCost + 
					", Play Count: " + this.mAdventureData.GetLevelCount(levelID) + "/" + instanceConf.maxPlayCount;
				
				// Icons beyond the reward count keep whatever they showed before.
				int itemCount = Mathf.Min(ItemIcons.Length, instanceConf.reward.Count);
				
				for (int i = 0; i < itemCount; ++i)
				{
					ItemIcons[i].SetIconType((GlobalType)instanceConf.reward[i].type, 0);
				}
			}
		}
		
		void Update()
		{
		}
		
		public void OnFightButtonClick()
		{
			LevelSelector levelSelector = UnityEngine.Object.FindObjectOfType<LevelSelector>();
			
			if (levelSelector != null)
			{
				levelSelector.EntryHandler.OnEntryBtnClick(null);	
			}
			else
			{
				Logger.LogWarning("Level selector is null.");	
			}
		}
	}
}
