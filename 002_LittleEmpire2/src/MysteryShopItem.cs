/*
 * Displays one mystery-shop offer, which the player exchanges for altar sacrifice points. InitItem
 * records the offer's gid and fills the count, cost, icon and button. InitiateByData calls it with
 * an object[] holding {PBMysteryShopConf, bool}. On exchange, the gid is looked up again in the
 * game config and the user's sacrifice points are checked against the cost. Then a request message
 * is sent upward.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;

public class MysteryShopItem : MonoBehaviour
{
	public const int CountAvailable = 1;
	public const int CountExchanged = 0;
	public UISprite SpriteIcon;
	public UISprite SpriteIconFrame;
	public UISprite SpriteIconFrameBg;
	public UILabel LabelItemNum;
	public UILabel LabelDescription;
	public UILabel LabelItemName;
	public UILabel LabelAlreadyNum;
	public UILabel LabelNeedNum;
	public UIButton ButtonExchange;
    public GameObject SoulIcon;
	private int mMachineId;
    public GameObject ArtSide;
	
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}

	public void OnFrameIconClick(GameObject go)
	{
		PBMysteryShopConf conf = GetMysteryItemConf( mMachineId );
		
		////	Show tip
		UIUtils.OnIconClickShowTips( conf.itemGid );
		
		Logger.Log( "Click: \t\tMysteryId = "+ mMachineId +"\t\tItemGid = "+  conf.itemGid  );
	}

	private PBMysteryShopConf GetMysteryItemConf(int machineId)
	{
		// A linear search by gid that returns null when nothing matches. Callers use the result
		// directly, so mMachineId must be a gid present in the config.
		List< PBMysteryShopConf > mysteryShopConfs = App.Instance.configMgr._gameConfig.mysteryShopConfs;
		
		foreach (PBMysteryShopConf mysteryConf in mysteryShopConfs)
		{
			if( mysteryConf.gid == machineId )
			{
				return mysteryConf;
			}
		}
		return null;
		
	}
	
	
	////	OnButtonClick
	public void OnExchangeButtonClick()
	{
		PBMysteryShopConf conf = GetMysteryItemConf( mMachineId );
		
		DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys ( 14 ) as DataSysUser;
		// Example: 40 points against an altarCount of 50 shows the text_658 message and sends
		// nothing.
		if ( dataSysUser.user.altar.sacrificePoint < conf.altarCount )
		{
			UICommon.ShowMessageBox( App.Instance.TextMgr.GetMutiText("text_658") );
			return;
		}

		////	Send msg
		MysteryShopFrame.mThis.mediaDesUniqueID = mMachineId;
		
		// The shared frame instance is given this offer's gid before the upward message carrying
		// the same gid goes out.
		App.Instance.GUIFrameMgr.MsgMgr.SendMsg( new GUISendUpwardsMsg(this.gameObject, "MysteryShopExchangeRequest", mMachineId) );
	}
	
	
	/// <summary>
	/// Puts the row into the exchanged state: the remaining count is 0 and the button is disabled,
	/// the same as InitItem with isExchange true.
	/// </summary>
	public void RefreshBuyItem()
	{
		////	Set BuyCount
		LabelAlreadyNum.text = 0.ToString();
		////	Set Button
		ButtonExchange.isEnabled = false;
	}
	
	
	
	
	private void InitiateByData( object data )
	{
		object[] objs = data as object[];
		// objs[0] must be the config and objs[1] a boxed bool. Any other shape makes the cast or
		// the indexing fail.
		InitItem(objs[0] as PBMysteryShopConf, (bool)objs[1]);
	}
	
	public void InitItem(PBMysteryShopConf item, bool isExchange)
	{
        mMachineId = item.gid;
		
		////	AlreadyCount
        LabelAlreadyNum.text = isExchange?0.ToString():1.ToString();
		
		////	NeedSacrifaceNum
		LabelNeedNum.text = item.altarCount.ToString();
		
		////	Button
        ButtonExchange.isEnabled = !isExchange;
		
		// The offer is repackaged as a PBViewReward (type, count, level) so that the shared icon
		// helper can draw it.
		PBViewReward cfg = new PBViewReward();
		cfg.type = item.itemGid;
		cfg.count = item.itemCount;
		cfg.level = item.itemLevel;
        SoulIcon.SetActive(((GlobalType)item.itemGid).IsHeroSoul());
		UIUtils.SetIconFrame( cfg,
		                      SpriteIconFrame, SpriteIconFrameBg, SpriteIcon, LabelItemName, LabelItemNum,
		                      LabelDescription );
		EventDelegate.Add( ButtonExchange.onClick, OnExchangeButtonClick );
		
		UIEventListener.Get( SpriteIcon.gameObject ).onClick = OnFrameIconClick;

        // ArtSide is shown only for artifacts and artifact fragments, and is hidden otherwise.
        if (((GlobalType)item.itemGid).IsArtifact() || ((GlobalType)item.itemGid).IsArtifactFragment())
        {
            ArtSide.SetActive(true);
        }
        else
        {
            ArtSide.SetActive(false);
        }
	}
}
