/*
 * Closes a chapter's level view. The chapter camera pops out of the chapter, and the map close
 * object, chest board and level canvas change visibility at once. The remaining steps wait for
 * PopFromChapter's callback. That callback hides this button, shows the chapter buttons and plays
 * the unlock animation of a newly opened chapter, first moving the view forward when its island
 * sub-index is not above 0.
 */
using UnityEngine;

using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.Adventure
{
	public class AdventureLevelCloseBtn : MonoBehaviour
	{
		public AdventureLevelCloseBtn()
		{
		}
		
		void OnClick()
		{			
			ChapterContainer containerScript = UnityEngine.Object.FindObjectOfType<ChapterContainer>();			

			AdventureChapterCameraAI camAI = (AdventureChapterCameraAI)App.Instance.LogicSceneMgr.GameCamera.CurCameraAI;
			 
			camAI.PopFromChapter(delegate
			{	
				this.gameObject.SetActive(false);

				// Activated before the search below because GetComponentsInChildren skips inactive
				// objects by default.
				containerScript.ChapterButtonSet.SetActive(true);
				
				
                LittleEmpire2.GameLogic.DataSystem.DataSysAdventure advData =
                    (LittleEmpire2.GameLogic.DataSystem.DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
				
				if (advData.newlyOpenInstanceID != null)
				{
					foreach (AdventureChapterButton button in containerScript.ChapterButtonSet.transform.GetComponentsInChildren<AdventureChapterButton>())
					{
						if (button.InstanceID == advData.newlyOpenInstanceID.Value)
						{
							if (App.Instance.configMgr.InstanceConfigManager.GetIslandSubIndexByID(advData.newlyOpenInstanceID.Value) > 0)
							{
								button.PlayUnlockAnimation();
							}
							else
							{
								LittleEmpire2.GameLogic.Operation.AdventureChapterOperationMgr opMgr =
									(LittleEmpire2.GameLogic.Operation.AdventureChapterOperationMgr) App.Instance.LogicSceneMgr.OpMgr;
								
								opMgr.AutoMoveForward(delegate 
								{
									button.PlayUnlockAnimation();
								});
							}
							
							break;
						}
					}
					
					// Cleared even when no button matches, so the same newly opened chapter isn't
					// handled again.
					advData.ResetNewlyOpenInstance();
				}
			});

			containerScript.ChapterMapCloseObj.SetActive(true);
			containerScript.ChestInfoBoard.SetActive(false);

            AdventureLevelCanvas.Instance.gameObject.SetActive(false);
		}
	}
}
