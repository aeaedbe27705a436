/*
 * When told that its children's layout changed, resets the assigned scroll view's position.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
	public class AdventureChapterMap : MonoBehaviour
	{
		public UIScrollView ScrollView = null;
		
		void OnChildrenLayoutChange()
		{
			Logger.Log("OnChildrenLayoutChange event received.");
			
			if (ScrollView != null)
			{
				ScrollView.ResetPosition();	
			}
		}
	}
}
