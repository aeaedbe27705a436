using System.Collections.Generic;
using UnityEngine;

using LittleEmpire2.GameLogic.Operation;

namespace LittleEmpire2.GameLogic.Adventure
{
	/// <summary>
	/// The 3D chapter models of the chapter map. Per chapter, in config order, it holds the camera
	/// anchor and field of view used when entering the chapter and the anchors of its levels.
	/// </summary>
	public class ChapterModelButtons : MonoBehaviour
	{
		public Transform[] CameraAnchors = null;
		
		public float[] targetedPoints = null;
		
		/// <summary>
		/// One root per chapter; its children, in order, are the anchors of levels 1, 2, ...
		/// </summary>
		public Transform[] LevelAnchorRoots = null;
		
		private List<Transform[]> mLevelAnchors = null;
		
		/// <summary>
		/// Indexed by chapter index, then by level index - 1.
		/// </summary>
		public List<Transform[]> LevelAnchors
		{
			get
			{
				if (mLevelAnchors == null)
				{
					mLevelAnchors = new List<Transform[]>();
					if (LevelAnchorRoots != null)
					{
						foreach (Transform root in LevelAnchorRoots)
						{
							List<Transform> anchors = new List<Transform>();
							foreach (Transform child in root)
							{
								anchors.Add(child);
							}
							mLevelAnchors.Add(anchors.ToArray());
						}
					}
				}
				return mLevelAnchors;
			}
		}
		
		/// <summary>
		/// Opens the chapter of the clicked chapter button; the operation checks whether it is
		/// unlocked and the player's level is high enough.
		/// </summary>
		public void OnChapterButtonClick(GameObject button)
		{
			AdventureChapterButton chapterButton = button.GetComponent<AdventureChapterButton>();
			AdventureChapterOperationMgr opMgr = App.Instance.LogicSceneMgr.OpMgr as AdventureChapterOperationMgr;
			
			if (chapterButton == null || opMgr == null)
			{
				Logger.LogWarning("Chapter button click without a chapter button or chapter operation.");
				return;
			}
			
			int index = App.Instance.configMgr.InstanceConfigManager.GetInstanceIndex(chapterButton.InstanceID);
			opMgr.ActivateChapter(index);
		}
	}
}
