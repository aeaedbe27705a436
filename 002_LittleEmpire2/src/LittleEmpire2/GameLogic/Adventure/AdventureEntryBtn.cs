/*
 * On click, raises Click with this button; nothing happens when there are no subscribers.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
	public class AdventureEntryBtn : MonoBehaviour
	{
		public event System.Action<AdventureEntryBtn> Click = null;
		
		void Start()
		{
		
		}
		
		void OnClick()
		{
			if (Click != null)
			{
				Click(this);	
			}
		}
	}
}
