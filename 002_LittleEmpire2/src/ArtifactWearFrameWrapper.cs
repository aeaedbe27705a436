/*
 * Lists the user's artifacts not worn by the selected hero, two per row, in an infinite list for
 * the wear frame. SetTargetHeroID stores the hero and rebuilds the list through RefreshUI.
 * RefreshUI sorts with ArtifactListController.EnhanceComparator, pairs the items and arms
 * needsResetPositionInFrame. Update counts that value down and resets the scroll view when it
 * reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.UnityEx;

using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;

public class ArtifactWearFrameWrapper : MonoBehaviour {

	/// <summary>
	/// wireable
	/// </summary>
	public InfiniteListPopulator InfListPopulator;

	/// <summary>
	/// wireable
	/// </summary>
	public UIGrid ListGrid;

	/// <summary>
	/// Frames left before the scroll view reset; 0 means no reset is pending.
	/// </summary>
	public int needsResetPositionInFrame = 0;

	private long targetHeroID_;

	// Update is called once per frame
	void Update()
	{
		// 用needsResetPositionInFrame就是为了解决多容器选项的选中设置所要加的（且为了解决伪量，get了Panel来调用SetDirty）
		// Trick: multi-list problem, get panel is for "true scrollView circle radius"
		if (needsResetPositionInFrame > 0)
		{
			// RefreshUI sets this to 2, so the reset and SetDirty run on the second Update after
			// it, once the grid has had a frame to reposition.
			needsResetPositionInFrame -= 1;
			if (needsResetPositionInFrame == 0)
			{
				ListGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
				UIPanel panel = ListGrid.transform.parent.GetComponent<UIPanel>();
                if (panel != null)
                {
                    panel.SetDirty();
                }
			}
		}
	}
    
	/// <summary>
	/// 刷新界面
	/// </summary>
	public void RefreshUI() 
	{
		DataSysUser dataManager = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
		List<PBViewHeroArtifact> allArtifacts = dataManager.user.artifacts.Where(a => a.heroId != targetHeroID_)
																				   .ToList();

		// 按照强化等级排列  
		allArtifacts.Sort(ArtifactListController.EnhanceComparator);
		
		ArrayList list = new ArrayList();
		// Each row holds two items, and an odd count leaves the last row's second slot null.
		// Example: 5 artifacts give rows [0,1], [2,3], [4,null].
		for (int i = 0; i < allArtifacts.Count; i += 2)
		{
			list.Add
			(
				new ArtifactListItem.ArtifactListItemData[2]
				{
					ArtifactListItem.ArtifactListItemData.Make(allArtifacts[i], false, targetHeroID_),
					( i + 1 < allArtifacts.Count ) ? ArtifactListItem.ArtifactListItemData.Make(allArtifacts[i + 1], false, targetHeroID_) : null
				}
			);
		}

		InfListPopulator.InitTableView(list);

		ListGrid.repositionNow = true;

		needsResetPositionInFrame = 2;
	}

    public void SetTargetHeroID(long heroId)
    {
		targetHeroID_ = heroId;
		RefreshUI();
    }
}
