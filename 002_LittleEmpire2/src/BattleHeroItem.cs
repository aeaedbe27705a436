/*
 * Draws one hero slot in a battle lineup from a BattleHeroInfo. The slot can show hero and quality
 * sprites, an add icon for an empty slot, a lock for a locked slot, a protected icon, and a
 * selection mark. A click sends the slot's hero, if any, as a message. Unless a drag is in
 * progress, it then either asks to fill an empty slot or shows the unlock level.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;

public class BattleHeroItem : MonoBehaviour {
	public BattleHeroInfo Info;
	public UISprite  HeadIcon;
	public UISprite  LevelIcon;
	public UISprite	 BackIcon;
	public UISprite	 SelIcon;
	public UISprite  Back2Icon;
	
	private bool mInstance;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Checks run in order and later ones overwrite earlier sprites; for example, a protected slot
	/// ends with the protected icon and no level sprite. The protected branch clears the back
	/// sprite but not the second back sprite. Selection only touches the selection sprite.
	/// </summary>
	void InitBattleHeroItem(BattleHeroInfo info)
	{
		Info = info;
		if(info.hero != null)
		{
			PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(info.hero.gid, info.hero.star);
			HeadIcon.spriteName = conf.icon;
			LevelIcon.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteNameByQuality(conf.hero.quality);
			Back2Icon.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
		}
		if(info.pEmpty)
		{
			HeadIcon.spriteName = "icon_add";
			LevelIcon.spriteName = string.Empty;
			Back2Icon.spriteName = string.Empty;
			BackIcon.spriteName = "panel_changtaikuang";
		}
		if(info.pEmptyAtRight)
		{
			HeadIcon.spriteName = "icon_lock";
			LevelIcon.spriteName = string.Empty;
			BackIcon.spriteName = "panel_huikuang";
			Back2Icon.spriteName = string.Empty;
		}
		if(info.WarriorIsProtected)
		{
			HeadIcon.spriteName = "H_005_icon_03";
			LevelIcon.spriteName = string.Empty;
			BackIcon.spriteName = string.Empty;
		}
		if(info.HeroItemSelected)
		{
			SelIcon.spriteName = "panel_pitch_on";
		}
		else
		{
			SelIcon.spriteName = string.Empty;
		}
		
		var scale =	gameObject.GetComponentInChildren<TweenScale>();
		// The scale tween pulses only on an empty slot while heroes are available; a TweenScale
		// child is expected.
		if(info.pEmpty && HeroChooseFrame.GetAvailHeroList().Count > 0)
		{
			scale.enabled = true;
		}
		else
		{
			scale.enabled =	 false;
		}
	}
	
	void OnClick()
	{
		// Runs even during a drag; an empty slot that also has a hero sends both messages.
		if(Info.hero != null)
		{
			BattleHeroItemMsg msg = new BattleHeroItemMsg("BattleHeroItemMsg");
			msg.Hero = Info.hero;
			App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
		}
		if(!HeroToBattleFrame.strThis.IsDragItem)
		{
			if(Info.pEmpty)
			{
				ActiveHeroMsg msg = new ActiveHeroMsg("ActiveHeroMsg");
				// The slot position is what goes into the hero id field.
				msg.iHeroId = Info.pos;
				App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
			}
			if(Info.pEmptyAtRight)
			{
				string str = App.Instance.TextMgr.GetMutiText("text_424");
				// The unlock level is shown plus one, e.g. unlockLevel 2 prints 3.
				str = str.Replace("{0}", (Info.unlockLevel+1).ToString());
				UICommon.ShowToast(str);
			}
		}
	}
}
