/*
 * Fills one sweep reward cell from a reward message: the icon by type and level, the count label,
 * the frame and background by type, and the optional soul marker for hero-soul rewards.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.view;


public class AdventureSweepRewardItem : MonoBehaviour
{	
	public ItemIcon RewardIcon = null;

	public ItemFrame FrameSprite = null;
	
	public ItemBackground BackgroundSprite = null;
	
	public UILabel RewardLabel = null;
	
	public GameObject SoulIndicatorObj = null;
	
	public void SetData(PBViewReward reward)
	{
		GlobalType rewardType = (GlobalType)reward.type;
		
		RewardIcon.SetIconType(rewardType, reward.level);
		RewardLabel.text = reward.count.ToString();
		FrameSprite.SetItemType(rewardType);
		BackgroundSprite.SetItemType(rewardType);
		
		if (SoulIndicatorObj != null)
		{
			SoulIndicatorObj.SetActive(rewardType.IsHeroSoul());
		}
	}
}
