/*
 * Holds inspector-set tab data: a list of tab names, a list of content sprites and an untyped
 * object; Start and Update do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace LittleEmpire2.GameLogic.UI.Components
{
	[Serializable]
	public class TabPanel : MonoBehaviour
	{	
		// Undetermined type
		public UnityEngine.Object TabObj;
		
		public List<string> TabNames;
		public List<UISprite> TabContents;
		
		
		private void Start()
		{
		}
		
		private void Update()
		{
		}
	}
}
