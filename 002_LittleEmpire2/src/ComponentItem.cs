/*
 * Shows one composite bonus in the hero equipment view: either an artifact set or a hero team,
 * both looked up by the same id. InitComponentItem first clears all eighteen icon, quality and
 * background sprites. It then fills them from whichever configs exist for the id, and colours the
 * description and group backgrounds white when the bonus is active for the hero selected in
 * HeroInformationFrame, gray otherwise. If both an artifact config and a team config exist, the
 * team pass runs second, so its text and colours are what remain.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;

// 英雄装备界面的元素
// 每个组装信息上的展示
public class ComponentItem : MonoBehaviour
{
    //ComponentItem.prefab可见具体解释
    int compositeId;
    /// <summary>
    /// Receives the description text and is tinted together with GroupBack1 and GroupBack2
    /// according to activity.
    /// </summary>
    public UILabel Desc;

    public UISprite EquipIcon;
    public UISprite EquipLevel;
    public UISprite EquipBack;

    public UISprite Icon1;
    public UISprite Level1;
    public UISprite Back1;

    public UISprite Icon2;
    public UISprite Level2;
    public UISprite Back2;

    public UISprite Icon3;
    public UISprite Level3;
    public UISprite Back3;

    public UISprite Icon4;
    public UISprite Level4;
    public UISprite Back4;

    public UISprite Icon5;
    public UISprite Level5;
    public UISprite Back5;

    public UISprite GroupBack1;
    public UISprite GroupBack2;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
	{
	
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
	
	}
	
	// 初始化组合
	void InitComponentItem(int _compositeId)
	{
        compositeId = _compositeId;
        // Clearing first matters because only a config that is found refills sprites. A team with
        // two heroes leaves slots 3 to 5 blank, and an id with no configs leaves everything blank.
        EquipIcon.spriteName = string.Empty;
        EquipLevel.spriteName = string.Empty;
        EquipBack.spriteName = string.Empty;
        Icon1.spriteName = string.Empty;
        Level1.spriteName = string.Empty;
        Back1.spriteName = string.Empty;
        Icon2.spriteName = string.Empty;
        Level2.spriteName = string.Empty;
        Back2.spriteName = string.Empty;
        Icon3.spriteName = string.Empty;
        Level3.spriteName = string.Empty;
        Back3.spriteName = string.Empty;
        Icon4.spriteName = string.Empty;
        Level4.spriteName = string.Empty;
        Back4.spriteName = string.Empty;
        Icon5.spriteName = string.Empty;
        Level5.spriteName = string.Empty;
        Back5.spriteName = string.Empty;

        DataSysWarrior WarriorState = (App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior);

        //初始化装备信息
        PBHeroArtifactConf conf = App.Instance.configMgr.GetHeroArtifactConf(_compositeId);
        if(conf != null)
        {//能找到装备信息
            // Activity depends on the hero currently selected in HeroInformationFrame, so the
            // colours follow a new selection only when this method runs again.
            bool isActive = WarriorState.IsActiveCompositeId(HeroInformationFrame.curSelectHero, _compositeId);
            if(!isActive)
            {//右侧显示灰色参数信息
                GroupBack1.color = Color.gray;
                GroupBack2.color = Color.gray;
                Desc.color = Color.gray;
            }
            else
            {//右侧显示上色
                GroupBack1.color = Color.white;
                GroupBack2.color = Color.white;
                Desc.color = Color.white;
            }
            //名称，右侧有详细的参数
            Desc.text = App.Instance.TextMgr.GetMutiText(conf.discriptionId);

            //装备的信息
            PBArtifactConf artifactcConf = App.Instance.configMgr.GetArtifactConf(conf.itemId);
            // A missing artifact config leaves the equipment sprites blank, while the text and
            // colours are already set.
            if(artifactcConf != null)
            {
                EquipIcon.spriteName = artifactcConf.icon;
                // The quality picks both the frame sprite and the background through UIUtils.
                EquipLevel.spriteName = UIUtils.GetSpriteNameByQuality(artifactcConf.quality);
                EquipBack.spriteName = UIUtils.GetBackgroundNameByQuality(artifactcConf.quality);
            }
        }

        //初始化英雄信息
        PBHeroTeamConf teamConf = App.Instance.configMgr.GetHeroTeamConf(_compositeId);
        // This is checked on its own, not as an alternative to the artifact config above.
        if (teamConf != null)
        {//能找到英雄信息
            bool isActive = WarriorState.IsActiveTeamId(HeroInformationFrame.curSelectHero, _compositeId);
            if (!isActive)
            {//灰色显示参数信息
                GroupBack1.color = Color.gray;
                GroupBack2.color = Color.gray;
                Desc.color = Color.gray;
            }
            else
            {
                GroupBack1.color = Color.white;
                GroupBack2.color = Color.white;
                Desc.color = Color.white;
            }
            //名称，右侧有详细的参数
            Desc.text = App.Instance.TextMgr.GetMutiText(teamConf.discriptionId);

            //显示最多有包括自己在内的5个英雄信息
            int idx = 0;
            foreach (int heroid in teamConf.heroId)
            {//根据配置中的英雄包含的个数，对每个英雄进行遍历
                PBWarriorConf heroConf = App.Instance.configMgr.GetHeroConf(heroid, 0);
                // A hero id without a config shows a message box and stops. Slots already filled
                // stay filled, and the rest stay blank.
                if(heroConf == null)
                {
                    UICommon.ShowMessageBox("HeroConf is null");
                    return;
                }
                if (idx == 0)
                {//第一个英雄
                    Icon1.spriteName = heroConf.icon;    //英雄的icon
                    // heroConf.hero supplies the quality, while the icon comes from heroConf
                    // itself.
                    Level1.spriteName = UIUtils.GetSpriteNameByQuality(heroConf.hero.quality);  //英雄的品质
                    Back1.spriteName = UIUtils.GetBackgroundNameByQuality(heroConf.hero.quality);   //英雄的品质背景
                }
                else if (idx == 1)
                {
                    Icon2.spriteName = heroConf.icon;
                    Level2.spriteName = UIUtils.GetSpriteNameByQuality(heroConf.hero.quality);
                    Back2.spriteName = UIUtils.GetBackgroundNameByQuality(heroConf.hero.quality);
                }
                else if (idx == 2)
                {
                    Icon3.spriteName = heroConf.icon;
                    Level3.spriteName = UIUtils.GetSpriteNameByQuality(heroConf.hero.quality);
                    Back3.spriteName = UIUtils.GetBackgroundNameByQuality(heroConf.hero.quality);
                }
                else if (idx == 3)
                {
                    Icon4.spriteName = heroConf.icon;
                    Level4.spriteName = UIUtils.GetSpriteNameByQuality(heroConf.hero.quality);
                    Back4.spriteName = UIUtils.GetBackgroundNameByQuality(heroConf.hero.quality);
                }
                else if (idx == 4)
                {
                    Icon5.spriteName = heroConf.icon;
                    Level5.spriteName = UIUtils.GetSpriteNameByQuality(heroConf.hero.quality);
                    Back5.spriteName = UIUtils.GetBackgroundNameByQuality(heroConf.hero.quality);
                }

                idx++;
            }
        }
    }
}
