/*
 * Fills a hero slot of the castle view. The name comes from the hero config through the text
 * manager, the level is shown one higher than stored, and the icon comes from the warrior config
 * for the hero's gid.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

public class CastleHero : MonoBehaviour {

	public PBViewHero Info;

	public GameObject NameLabel;
	public GameObject LevelLabel;
	public GameObject Icon;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
	}
	
	void InitCastleHero(PBViewHero view)
	{
		PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(view);

		var name = App.Instance.TextMgr.GetMutiText(conf.name);

		UILabel label = NameLabel.GetComponent<UILabel>();
        label.text = name;

        label = LevelLabel.GetComponent<UILabel>();
        // A stored level of 0 is shown as "Lv1".
        label.text = "Lv" + (view.level + 1);

        UISprite sprite = Icon.GetComponent<UISprite>();
        PBWarriorConf warriorConf = App.Instance.configMgr.GetWarriorConf(view.gid, 0);
        sprite.spriteName = warriorConf.icon;
    }
}
