/*
 * Fills one row of the loot opponent list from a PVP opponent: a localised grab-probability text
 * and colour, the level, the name and up to five hero portraits with quality frames. Clicking the
 * row's cmt object advances the newbie guide when its arrow points at this item's icon. It then
 * stores and closes the loot list, passes the opponent through a static field and enters a loot
 * battle.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class LootListItem : MonoBehaviour {
	public GameObject cmt;
	public UILabel LabelLv;
	public UILabel LabelName;
	public UILabel LabelProbablity;
	public UISprite SpriteFrame1;
	public UISprite SpriteFrame2;
	public UISprite SpriteFrame3;
	public UISprite SpriteFrame4;
	public UISprite SpriteFrame5;
	public UISprite SpriteIcon1;
	public UISprite SpriteIcon2;
	public UISprite SpriteIcon3;
	public UISprite SpriteIcon4;
	public UISprite SpriteIcon5;
	/// <summary>
	/// Kept from InitItem so that OnLootClick can hand the opponent to the battle.
	/// </summary>
	private PBViewPVPOpponent mOpponent;

	// Use this for initialization
	void Awake () {
	
	}
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void InitItem(PBViewPVPOpponent opponent)
	{
		this.mOpponent = opponent;
		this.LabelProbablity.text = this.GetProbablityStr(opponent.grabProb);
		this.LabelProbablity.color = this.GetProbablityColor(opponent.grabProb);
		// The stored level is shown plus one. For example, a stored 0 displays as "1".
		this.LabelLv.text = (opponent.userSimple.level+1).ToString();
		this.LabelName.text = opponent.userSimple.name;
		// All five icons are hidden first, so slots without a hero stay empty. The frame sprites
		// are not reset.
		this.SpriteIcon1.enabled = false;
		this.SpriteIcon2.enabled = false;
		this.SpriteIcon3.enabled = false;
		this.SpriteIcon4.enabled = false;
		this.SpriteIcon5.enabled = false;
		// Only indexes 0 to 4 reach a slot. A team of 3 fills slots 1 to 3, and heroes beyond the
		// fifth are not shown.
		for (int i = 0; i < opponent.heros.heros.Count; i++)
		{
			var hero = opponent.heros.heros[i];
			var heroConf =  App.Instance.configMgr.GetHeroConf(hero.gid,0);
			if (i == 0)
			{
				this.SpriteIcon1.enabled = true;
				this.SpriteIcon1.spriteName = heroConf.icon;
				this.SpriteFrame1.spriteName = this.GetQIcon(heroConf.hero.quality);
			}else if (i == 1)
			{
				this.SpriteIcon2.enabled = true;
				this.SpriteIcon2.spriteName = heroConf.icon;
				this.SpriteFrame2.spriteName = this.GetQIcon(heroConf.hero.quality);
			}else if (i == 2)
			{
				this.SpriteIcon3.enabled = true;
				this.SpriteIcon3.spriteName = heroConf.icon;
				this.SpriteFrame3.spriteName = this.GetQIcon(heroConf.hero.quality);
			}
			else if (i == 3)
			{
				this.SpriteIcon4.enabled = true;
				this.SpriteIcon4.spriteName = heroConf.icon;
				this.SpriteFrame4.spriteName = this.GetQIcon(heroConf.hero.quality);
			}
			else if (i == 4)
			{
				this.SpriteIcon5.enabled = true;
				this.SpriteIcon5.spriteName = heroConf.icon;
				this.SpriteFrame5.spriteName = this.GetQIcon(heroConf.hero.quality);
			}
		}
		// The click handler is attached to the cmt object, not to this row.
		UIEventListener.Get(cmt).onClick = OnLootClick;
	}
	string GetProbablityStr(PBViewPVPOpponent.PBGrabProb x)
	{
		if (x == PBViewPVPOpponent.PBGrabProb.PBGpA)
			return App.Instance.TextMgr.GetMutiText("text_635");
		else if (x == PBViewPVPOpponent.PBGrabProb.PBGpB)
			return App.Instance.TextMgr.GetMutiText("text_636");
		else if (x == PBViewPVPOpponent.PBGrabProb.PBGpC)
			return App.Instance.TextMgr.GetMutiText("text_637");
		else if (x == PBViewPVPOpponent.PBGrabProb.PBGpD)
			return App.Instance.TextMgr.GetMutiText("text_665");
		// Any probability outside the four handled values shows this literal, and its colour falls
		// back to white.
		return "Unknown";
	}
	Color GetProbablityColor(PBViewPVPOpponent.PBGrabProb probability)
	{
		if (probability == PBViewPVPOpponent.PBGrabProb.PBGpA)
			return new Color(188/255.0f,43/255.0f,1.0f);
		else if (probability == PBViewPVPOpponent.PBGrabProb.PBGpB)
			return new Color(40/255.0f,169/255.0f,225/255.0f);
		else if (probability == PBViewPVPOpponent.PBGrabProb.PBGpC)
			return new Color(111/255.0f,225/255.0f,93/255.0f);
		else if (probability == PBViewPVPOpponent.PBGrabProb.PBGpD)
			return new Color(1.0f,1.0f,1.0f);
		return new Color(1.0f, 1.0f, 1.0f);
	}
	private string GetQIcon(int a)
	{
		// Qualities 1 to 4 map to frame sprite names. Any other value returns an empty string.
		string qualityIcon = string.Empty;
		if (a == 1)
		{
			qualityIcon = "panel_white";
		}
		else if (a == 2)
		{
			qualityIcon = "panel_green";
		}
		else if (a == 3)
		{
			qualityIcon = "panel_blue";
		}
		else if (a == 4)
		{
			qualityIcon = "panel_purple";
		}
		return qualityIcon;
	}

	public void OnLootClick(GameObject go)
	{
	    // The guide only advances when its current arrow targets the icon path of a cloned item.
	    if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "Region/Grid/Item(Clone)/icon")
            App.Instance.NewbieGuideMgr.NextStep();
      // The loot list is flagged for storing before it is deactivated and pushed as a stored
      // frame, ahead of entering the battle.
      App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.LootList).ShouldStore = true;
      App.Instance.GUIFrameMgr.DeActive(GUIFrameID.LootList);
      App.Instance.GUIFrameMgr.PushStoreFrame();
		// go is the clicked cmt object, so its parent is expected to hold the LootListItem whose
		// opponent is used.
		GameObject parent =  go.transform.parent.gameObject;
		LootListItem item = parent.GetComponent<LootListItem>();
        // The opponent is placed in a static field before EnterBattle is called, so the battle
        // that starts can read it.
        DataSysPlayBackData.opponentInfo = item.mOpponent;
		Battle3DState.EnterBattle(Battle3DState.EBattleType.eLoot);
	}
}
