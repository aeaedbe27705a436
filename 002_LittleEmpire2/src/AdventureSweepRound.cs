/*
 * Shows one sweep round. SetData stores a reward list and its round number. RefreshUI writes gold
 * and experience to labels, turns every other reward into a grid item and moves the bottom
 * background below the rows. RoundHeight reads the stored rewards, so it needs SetData to have
 * been called first.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.UnityEx;
using LittleEmpire2;


public class AdventureSweepRound : MonoBehaviour
{
	public const float FirstRoundOffset = 100;
	
	public const float ItemOffset = 120;
	
	public UILabel TitleLabel = null;
	
	public UILabel EXLabel = null;
	
	public UILabel GoldLabel = null;
	
	public GameObject RewardItemObj = null;
	
	public UIGrid Grid = null;
	
	public Transform BottomBackgroundTrans = null;
	
	private PBInstanceSweepMessage.PBSweepReward mData;
	
	private int dataIndex = 0;
	
	public float RoundHeight
	{
		get
		{
			// For example, with maxPerLine 4, 6 rewards give (6 + 1) / 4 = 1 row and 7 give 2;
			// with cellHeight 100, two rows give a height of 300.
			int rowCount = (mData.reward.Count + Grid.maxPerLine - 3) / Grid.maxPerLine;
			
			return rowCount * Grid.cellHeight + FirstRoundOffset;
		}
	}
	
	/// <summary>
	/// Adds item copies to the grid without setting any reward data on them.
	/// </summary>
	public void GenerateMockupItems(int itemCount)
	{
		for (int i = 0; i < itemCount; ++i)
		{
			GameObject rewardItemObj = (GameObject)GameObject.Instantiate(RewardItemObj);
			
            rewardItemObj.gameObject.SetActive(true);
            rewardItemObj.transform.parent = Grid.transform;

			rewardItemObj.transform.ResetLocalTRS();
		}
		
		Grid.repositionNow = true;
	}
	
	private void RefreshUI()
	{		
		TitleLabel.text = string.Format(App.Instance.TextMgr.GetMutiText("text_480"), dataIndex);
		
		// Clears the previous round's items before filling the grid.
		Grid.gameObject.RemoveAllChildren();
		
		for (int i = 0; i < mData.reward.Count; ++i)
		{
			PBViewReward reward = mData.reward[i];
			
			if (reward.type == (int)GlobalType.Golds)
			{
				GoldLabel.text = reward.count.ToString();	
			}
			else if (mData.reward[i].type == (int)GlobalType.Experience)
			{
				EXLabel.text = reward.count.ToString();
			}
			else
			{
				GameObject rewardItemObj = (GameObject)GameObject.Instantiate(RewardItemObj);
            
                rewardItemObj.gameObject.SetActive(true);
            	rewardItemObj.transform.parent = Grid.transform;

				rewardItemObj.transform.ResetLocalTRS();
				
				rewardItemObj.GetComponent<AdventureSweepRewardItem>().SetData(reward);
			}
		}
		
		Grid.repositionNow = true;
		
		// With a RoundHeight of 300, the background sits at y = -180.
		BottomBackgroundTrans.localPosition = new Vector3(0, ItemOffset - RoundHeight, 0);
	}
	
	public void SetData(PBInstanceSweepMessage.PBSweepReward result, int index)
	{
		this.mData = result;
		
		this.dataIndex = index;
		
		RefreshUI();
	}
}
