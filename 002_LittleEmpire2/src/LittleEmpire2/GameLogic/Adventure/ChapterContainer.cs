using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
	/// <summary>
	/// Holds the chapter scene's UI objects, set in the inspector, so the chapter operation and
	/// the close buttons can switch them on and off. The last one awoken is the Instance.
	/// </summary>
	public class ChapterContainer : MonoBehaviour
	{
		public static ChapterContainer Instance = null;
		
		public GameObject ChapterButtonSet = null;
		
		public GameObject ChestInfoBoard = null;
		
		public GameObject ChapterMapCloseObj = null;
		
		public GameObject LevelMapCloseObj = null;
		
		void Awake()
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
	}
}
