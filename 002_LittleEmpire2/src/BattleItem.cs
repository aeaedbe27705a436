/*
 * Shows one row of the arena ranking list: rank, level, name, score and up to five hero icons,
 * each with a quality frame and a background. InitBattleItemInfo fills the row and stores the
 * BattleItemInfo in Info, which Update and BattleItemClk then read. A row flagged isSelf takes its
 * name, level and heroes from the user data system and shows the cooldown timer instead of the
 * battle button. From then on, Update rewrites that timer every frame from the battle-list data
 * system.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class BattleItem : MonoBehaviour {

    /// <summary>
    /// Set by InitBattleItemInfo and null until then, which Update checks before it touches the
    /// timer. BattleItemClk reads isSelf from it to decide whether a click starts a fight.
    /// </summary>
    public BattleItemInfo Info;

    public UILabel NoLabel;
    public UILabel LevelLabel;
    public UILabel NameLabel;
    public UILabel CreditLabel;
    public UISprite Back;

    /// <summary>
    /// Five fixed hero slots: Icon is the portrait, QIcon the quality frame from GetQIcon, and
    /// BIcon the background from UIUtils. Slot n shows the nth hero of the lineup.
    /// </summary>
    public UISprite HeroIcon1;
    public UISprite HeroIcon2;
    public UISprite HeroIcon3;
    public UISprite HeroIcon4;
    public UISprite HeroIcon5;
    public UISprite HeroQIcon1;
    public UISprite HeroQIcon2;
    public UISprite HeroQIcon3;
    public UISprite HeroQIcon4;
    public UISprite HeroQIcon5;
    public UISprite HeroBIcon1;
    public UISprite HeroBIcon2;
    public UISprite HeroBIcon3;
    public UISprite HeroBIcon4;
    public UISprite HeroBIcon5;

    public GameObject BattleBtn;

    //冷却
    public GameObject TimeBtn;
    /// <summary>
    /// Countdown text inside TimeBtn; only the player's own row shows and updates it.
    /// </summary>
    public UILabel TimeLabel;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // Runs every frame but only for the player's own row, so other rows leave their hidden
        // TimeLabel alone. The remaining arena reward time is cast to long and formatted by
        // SysUtil.SecToStr, which replaces the placeholder set in InitBattleItemInfo.
        if (Info != null && Info.isSelf)
        {
            var sys = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleList) as DataSysBattleList;
            TimeLabel.text = SysUtil.SecToStr((long)sys.ArenaRewardLeftTime);
        }
	}

    /// <summary>
    /// Fills the row from i. When IsLoadNet is true, name, level and heroes come from the local
    /// user data system and only rank and score come from i.opponent. Otherwise everything comes
    /// from i.opponent.
    /// </summary>
    private void InitBattleItemInfo(BattleItemInfo i)
    {
        Info = i;
        // The branch is chosen by i.isSelf. The own row reads name, level and lineup from the
        // local user data, while rank and score come from i.opponent in both branches.
        if (i.isSelf)
        {
            var info = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            // Level and rank are shown plus one, so a stored level 0 reads "Lv1" and rank 0 reads
            // "1".
            LevelLabel.text = "Lv" + (info.user.level + 1).ToString();
            NameLabel.text = info.user.userInfo.name;
            NoLabel.text = (i.opponent.pvpRank.rank + 1).ToString();
            CreditLabel.text = i.opponent.pvpRank.score.ToString();
            // The own row cannot be challenged, so the battle button is swapped for the timer
            // button.
            BattleBtn.SetActive(false);
            TimeBtn.SetActive(true);
            Back.color = new Color(0.33333334f,0.5137255f,0.39607844f);
            // Placeholder only; the next Update call overwrites it with the real remaining time.
            TimeLabel.text = "1:00";
            var index = 0;
            // All portraits and backgrounds are hidden first so that slots without a hero stay
            // hidden. With three heroes, slots 1 to 3 are turned back on and slots 4 and 5 stay
            // off. Quality frames are not toggled here; they only get a sprite name.
            HeroIcon1.enabled = false;
            HeroIcon2.enabled = false;
            HeroIcon3.enabled = false;
            HeroIcon4.enabled = false;
            HeroIcon5.enabled = false;
            HeroBIcon1.enabled = false;
            HeroBIcon2.enabled = false;
            HeroBIcon3.enabled = false;
            HeroBIcon4.enabled = false;
            HeroBIcon5.enabled = false;
            // index counts heroes in lineup order and picks the slot. A sixth or later hero still
            // advances index but matches no branch, so only the first five are shown.
            foreach (var hero in info.user.layoutHeros)
            {
                // Each hero's config gives the portrait sprite and the quality that drives both
                // the frame and the background.
                var conf = App.Instance.configMgr.GetHeroConf(hero.gid); 
                if (index == 0)
                {
                    HeroIcon1.enabled = true;
                    HeroBIcon1.enabled = true;
                    HeroIcon1.spriteName = conf.icon;
                    HeroQIcon1.spriteName = GetQIcon(conf.hero.quality);
                    HeroBIcon1.spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
                }
                else if (index == 1)
                {
                    HeroIcon2.enabled = true;
                    HeroBIcon2.enabled = true;
                    HeroIcon2.spriteName = conf.icon;
                    HeroQIcon2.spriteName = GetQIcon(conf.hero.quality);
                    HeroBIcon2.spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
                }
                else if (index == 2)
                {
                    HeroIcon3.enabled = true;
                    HeroBIcon3.enabled = true;
                    HeroIcon3.spriteName = conf.icon;
                    HeroQIcon3.spriteName = GetQIcon(conf.hero.quality);
                    HeroBIcon3.spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
                }
                else if (index == 3)
                {
                    HeroIcon4.enabled = true;
                    HeroBIcon4.enabled = true;
                    HeroIcon4.spriteName = conf.icon;
                    HeroQIcon4.spriteName = GetQIcon(conf.hero.quality);
                    HeroBIcon4.spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
                }
                else if (index == 4)
                {
                    HeroIcon5.enabled = true;
                    HeroBIcon5.enabled = true;
                    HeroIcon5.spriteName = conf.icon;
                    HeroQIcon5.spriteName = GetQIcon(conf.hero.quality);
                    HeroBIcon5.spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
                }

                index++;
            }
        }
        else
        {
            // Opponent rows read everything from i.opponent, with the same plus-one display of
            // level and rank.
            LevelLabel.text = "Lv" + (i.opponent.userSimple.level + 1).ToString();
            NameLabel.text = i.opponent.userSimple.name;
            NoLabel.text = (i.opponent.pvpRank.rank + 1).ToString();
            CreditLabel.text = i.opponent.pvpRank.score.ToString();
            // Opponents can be challenged, so the battle button shows and the timer stays hidden.
            BattleBtn.SetActive(true);
            TimeBtn.SetActive(false);
            var index = 0;
            HeroIcon1.enabled = false;
            HeroIcon2.enabled = false;
            HeroIcon3.enabled = false;
            HeroIcon4.enabled = false;
            HeroIcon5.enabled = false;
            HeroBIcon1.enabled = false;
            HeroBIcon2.enabled = false;
            HeroBIcon3.enabled = false;
            HeroBIcon4.enabled = false;
            HeroBIcon5.enabled = false;
            // Same five-slot fill as the own row, but taken from the opponent's hero list.
            foreach (var hero in i.opponent.heros.heros)
            {
                var conf = App.Instance.configMgr.GetHeroConf(hero.gid); 
                if (index == 0)
                {
                    HeroIcon1.enabled = true;
                    HeroBIcon1.enabled = true;
                    HeroIcon1.spriteName = conf.icon;
                    HeroQIcon1.spriteName = GetQIcon(conf.hero.quality);
                    HeroBIcon1.spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
                }
                else if (index == 1)
                {
                    HeroIcon2.enabled = true; 
                    HeroBIcon2.enabled = true;
                    HeroIcon2.spriteName = conf.icon;
                    HeroQIcon2.spriteName = GetQIcon(conf.hero.quality);
                    HeroBIcon2.spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
                }
                else if (index == 2)
                {
                    HeroIcon3.enabled = true; 
                    HeroBIcon3.enabled = true;
                    HeroIcon3.spriteName = conf.icon;
                    HeroQIcon3.spriteName = GetQIcon(conf.hero.quality);
                    HeroBIcon3.spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
                }
                else if (index == 3)
                {
                    HeroIcon4.enabled = true; 
                    HeroBIcon4.enabled = true;
                    HeroIcon4.spriteName = conf.icon;
                    HeroQIcon4.spriteName = GetQIcon(conf.hero.quality);
                    HeroBIcon4.spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
                }
                else if (index == 4)
                {
                    HeroIcon5.enabled = true; 
                    HeroBIcon5.enabled = true;
                    HeroIcon5.spriteName = conf.icon;
                    HeroQIcon5.spriteName = GetQIcon(conf.hero.quality);
                    HeroBIcon5.spriteName = UIUtils.GetBackgroundNameByQuality(conf.hero.quality);
                }

                index++;
            }
        }
    }

    /// <summary>
    /// Maps quality 1 to 4 to a frame sprite name; any other value, such as 0 or 5, returns
    /// string.Empty.
    /// </summary>
    private string GetQIcon(int quality)
    {
        var ret = string.Empty;
        if (quality == 1)
        {
            ret = "panel_white";
        }
        else if (quality == 2)
        {
            ret = "panel_green";
        }
        else if (quality == 3)
        {
            ret = "panel_blue";
        }
        else if (quality == 4)
        {
            ret = "panel_purple";
        }
        return ret;
    }
}
