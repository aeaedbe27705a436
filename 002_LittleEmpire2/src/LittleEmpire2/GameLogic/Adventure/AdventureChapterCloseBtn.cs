/*
 * Leaves the adventure chapter view on the first click after each enable. It asks the game state
 * manager to switch state with the given parameters and plays a sound. Further clicks are only
 * logged until the object is enabled again.
 */
using UnityEngine;

using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.Adventure
{
	public class AdventureChapterCloseBtn : MonoBehaviour
	{
		private bool mClicked = false;
		
		public bool Clicked
		{
			get { return mClicked; }
		}
		
		void OnEnable()
		{
			mClicked = false;	
		}
	
		void OnClick()
		{
			if (!mClicked)
			{
				SwitchingStateParam param = new SwitchingStateParam();
				
				param.resName = "zhucheng";
				param.switchToStateId = 4;
				param.switchToStateParam = new BuildingStateParam();
				param.switchingStyle = SwitchingStateParam.SwitchingStyle.Normal;
				
				App.Instance.GameStateMgr.SwitchTo(GameStateID.SwitchRole, param);
				App.Instance.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.build_placing, false, false, 1f);
				
				Logger.Log("On Adventure Chapter close button click.");
				
				mClicked = true;
			}
			else
			{
				Logger.Log("On Adventure Chapter close button click (duplicate).");	
			}
		}
	}
}
