/*
 * Shows one owned hero by its instance id, with name, level, icon and a quality panel. Clicking it
 * posts a SelectHeroInInherit message with that id as LongParam.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;


public class HeroInheritItem : MonoBehaviour
{
    public long ID;
    public GameObject Name;
    public GameObject Quality;
    public GameObject Level;
    public GameObject Icon;
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void InitHeroItem(long cmd)
    {
        ID = cmd;
        DataSysWarrior dataSysWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        PBViewHero hero = dataSysWarrior.GetHero(cmd);
        // The config is always taken at star 0, so the name and icon ignore the hero's star.
        PBWarriorConf warriorConf = App.Instance.configMgr.GetWarriorConf(hero.gid, 0);
        Name.GetComponent<UILabel>().text = App.Instance.TextMgr.GetMutiText(warriorConf.nameId);

        // Level is zero-based, so level 0 is displayed as "Lv.1".
        Level.GetComponent<UILabel>().text = "Lv." + (hero.level + 1);

        Icon.GetComponent<UISprite>().spriteName = warriorConf.icon;

        UISprite qualitySprite = Quality.GetComponent<UISprite>();
        if (null != qualitySprite)
        {
            // Normal, Green and Blue each get their own panel, and Purple and Orange share one.
            // Any other quality leaves the sprite unchanged.
            switch (warriorConf.hero.quality)
            {
                case (int)BattleHeroQuality.BattleHeroQualityNormal:
                    qualitySprite.spriteName = "panel_white";
                    break;
                case (int)BattleHeroQuality.BattleHeroQualityGreen:
                    qualitySprite.spriteName = "panel_green";
                    break;
                case (int)BattleHeroQuality.BattleHeroQualityBlue:
                    qualitySprite.spriteName = "panel_blue";
                    break;
                case (int)BattleHeroQuality.BattleHeroQualityPurple:
                case (int)BattleHeroQuality.BattleHeroQualityOrange:
                    qualitySprite.spriteName = "panel_purple";
                    break;
            }
        }
    }

    void OnClick()
    {
        QuickParamMsg msg = new QuickParamMsg("SelectHeroInInherit");
        msg.LongParam = ID;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }

    /// <summary>
    /// Builds a name from the number. For example, 3 gives "Quality3".
    /// </summary>
    string IDtoQuality(int cmd)
    {
        return "Quality" + cmd;
    }

}
