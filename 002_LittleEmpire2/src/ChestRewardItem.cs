using UnityEngine;

using com.zenmera.highlordserver.proto.view;

/// <summary>
/// One reward of a chest or a reward list: its icon, frame and background by reward type, and
/// its count.
/// </summary>
public class ChestRewardItem : MonoBehaviour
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
			// Only hero-soul rewards show the soul mark.
			SoulIndicatorObj.SetActive(rewardType.IsHeroSoul());
		}
	}
}
