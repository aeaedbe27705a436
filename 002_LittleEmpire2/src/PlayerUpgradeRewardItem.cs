/*
 * Displays one upgrade reward. InitItem passes the PBViewReward, the icon widgets, ArtSide and
 * ArtFrg to UIUtils.SetIconFrame, with null for the description label.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.UI.Utils;

public class PlayerUpgradeRewardItem : MonoBehaviour
{
	public UISprite SpriteIconFrame;
	public UISprite SpriteIconFrameBg;
	public UISprite SpriteIcon;
	public UILabel LabelItemNum;
	public UILabel LabelItemName;
    public GameObject ArtSide;
    public GameObject ArtFrg;
	
	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
	}

	public void InitItem(PBViewReward item)
	{
        UIUtils.SetIconFrame(item, SpriteIconFrame, SpriteIconFrameBg, SpriteIcon, LabelItemName, LabelItemNum, null, ArtSide, ArtFrg);
	}
}
