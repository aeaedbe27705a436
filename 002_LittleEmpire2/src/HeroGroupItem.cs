/*
 * Fills a popup row set for one hero: its name plus up to four skill rows. Artifact combination
 * entries (compositeId) are placed first, then team entries (teamid). Both loops share one running
 * index, so team rows continue where the composite rows stopped. Any entry past the fourth row is
 * skipped. A row whose entry is active is tinted with the highlight colour. Outside trial mode the
 * active check comes from DataSysWarrior; in trial mode it comes from HeroToBattleFrame.strThis.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;


//选择英雄弹出的Frame
//展示英雄组合技能

public class HeroGroupItem : MonoBehaviour
{
     /// <summary>
     /// The hero this panel was last filled for. The active checks below receive it.
     /// </summary>
     PBViewHero Info;
    public UILabel Name;
    public UILabel Name1;
    public UILabel Desc1;
    public UILabel Name2;
    public UILabel Desc2;
    public UILabel Name3;
    public UILabel Desc3;
    public UILabel Name4;
    public UILabel Desc4;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Every row is hidden and greyed first, so rows left over from a previous hero do not stay
    /// visible or highlighted.
    /// </summary>
    void InitHeroGroupItem(PBViewHero pb)
    {
        Info = pb;
        // A grey of 178/255 (about 0.70) in each channel, used for inactive rows.
        Color def = new Color(1f/255 * 178, 1f/255 * 178, 1f / 255 * 178);
        // The config lookup uses both gid and star, so the skill list can change with star.
        PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(Info.gid, Info.star);
        Name.text = App.Instance.TextMgr.GetMutiText(conf.nameId);
        Name1.gameObject.SetActive(false);
        Desc1.gameObject.SetActive(false);
        Name1.color = def;
        Desc1.color = def;
        Name2.gameObject.SetActive(false);
        Desc2.gameObject.SetActive(false);
        Name2.color = def;
        Desc2.color = def;
        Name3.gameObject.SetActive(false);
        Desc3.gameObject.SetActive(false);
        Name3.color = def;
        Desc3.color = def;
        Name4.gameObject.SetActive(false);
        Desc4.gameObject.SetActive(false);
        Name4.color = def;
        Desc4.color = def;

        // Ownership-based activity is read from this outside trial mode.
        DataSysWarrior dataSysWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;

        // This index is shared by both loops. It decides which of the four rows an entry fills.
        int index = 0;
        // Highlight colour with components 255/255, 183/255 and 93/255 (1.0, about 0.72, about
        // 0.36).
        Color colr = new Color(1f/255 * 255, 1f/255 * 183, 1f/255 * 93);
        // Each composite id is resolved to its artifact config for the name and description text
        // ids.
        foreach (int cid in conf.hero.compositeId)
        {
            PBHeroArtifactConf heroArtifactConf = App.Instance.configMgr.GetHeroArtifactConf(cid);
            // Only indices 0 to 3 have a row. A fifth or later entry matches no branch and is
            // dropped, though the index still advances.
            if (index == 0)
            {
                Name1.gameObject.SetActive(true);
                Desc1.gameObject.SetActive(true);
                Name1.text = App.Instance.TextMgr.GetMutiText(heroArtifactConf.nameId); ;
                Desc1.text = App.Instance.TextMgr.GetMutiText(heroArtifactConf.discriptionId);
                // In trial mode the battle frame decides whether the combination is active, rather
                // than the warrior data.
                if(!HeroToBattleFrame.strThis.isTrial)
                {
                    // When the combination is inactive, the row keeps the grey set at the top.
                    if (dataSysWarrior.IsActiveCompositeId(Info, cid))
                    {
                        Name1.color = colr;
                        Desc1.color = colr;
                    }
                }
                else
                {
                    if(HeroToBattleFrame.strThis.IsActiveCompositeId(Info,cid))
                    {
                        Name1.color = colr;
                        Desc1.color = colr;
                    }
                }
               
            }
            else if (index == 1)
            {
                Name2.gameObject.SetActive(true);
                Desc2.gameObject.SetActive(true);
                Name2.text = App.Instance.TextMgr.GetMutiText(heroArtifactConf.nameId); ;
                Desc2.text = App.Instance.TextMgr.GetMutiText(heroArtifactConf.discriptionId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSysWarrior.IsActiveCompositeId(Info, cid))
                    {
                        Name2.color = colr;
                        Desc2.color = colr;
                    }
                }
                else
                {
                    if (HeroToBattleFrame.strThis.IsActiveCompositeId(Info, cid))
                    {
                        Name2.color = colr;
                        Desc2.color = colr;
                    }
                }
            }
            else if (index == 2)
            {
                Name3.gameObject.SetActive(true);
                Desc3.gameObject.SetActive(true);
                Name3.text = App.Instance.TextMgr.GetMutiText(heroArtifactConf.nameId); ;
                Desc3.text = App.Instance.TextMgr.GetMutiText(heroArtifactConf.discriptionId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSysWarrior.IsActiveCompositeId(Info, cid))
                    {
                        Name3.color = colr;
                        Desc3.color = colr;
                    }
                }
                else
                {
                    if (HeroToBattleFrame.strThis.IsActiveCompositeId(Info, cid))
                    {
                        Name3.color = colr;
                        Desc3.color = colr;
                    }
                }
            }
            else if (index == 3)
            {
                Name4.gameObject.SetActive(true);
                Desc4.gameObject.SetActive(true);
                Name4.text = App.Instance.TextMgr.GetMutiText(heroArtifactConf.nameId); ;
                Desc4.text = App.Instance.TextMgr.GetMutiText(heroArtifactConf.discriptionId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSysWarrior.IsActiveCompositeId(Info, cid))
                    {
                        Name4.color = colr;
                        Desc4.color = colr;
                    }
                }
                else
                {
                    if (HeroToBattleFrame.strThis.IsActiveCompositeId(Info, cid))
                    {
                        Name4.color = colr;
                        Desc4.color = colr;
                    }
                }
            }
            // The index advances once per composite entry, whether or not the entry got a row.
            ++index;
        }

        // Team entries fill the rows after the composites. For example, with two composites the
        // first team entry lands in row 3.
        foreach (int cid in conf.hero.teamid)
        {
            // Each team id is resolved to its team config for the name and description texts.
            PBHeroTeamConf heroTeamConf = App.Instance.configMgr.GetHeroTeamConf(cid);
           
            if (index == 0)
            {
                Name1.gameObject.SetActive(true);
                Desc1.gameObject.SetActive(true);
                Name1.text = App.Instance.TextMgr.GetMutiText(heroTeamConf.nameId); ;
                Desc1.text = App.Instance.TextMgr.GetMutiText(heroTeamConf.discriptionId);
                // The same trial-mode switch applies here, but it uses the team activity checks.
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSysWarrior.IsActiveTeamId(Info, cid))
                    {
                        Name1.color = colr;
                        Desc1.color = colr;
                    }
                }
                else
                {
                    if (HeroToBattleFrame.strThis.IsActiveTeamId(Info, cid))
                    {
                        Name1.color = colr;
                        Desc1.color = colr;
                    }
                }
                   
            }
            else if (index == 1)
            {
                Name2.gameObject.SetActive(true);
                Desc2.gameObject.SetActive(true);
                Name2.text = App.Instance.TextMgr.GetMutiText(heroTeamConf.nameId); ;
                Desc2.text = App.Instance.TextMgr.GetMutiText(heroTeamConf.discriptionId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSysWarrior.IsActiveTeamId(Info, cid))
                    {
                        Name2.color = colr;
                        Desc2.color = colr;
                    }
                }
                else
                {
                    if (HeroToBattleFrame.strThis.IsActiveTeamId(Info, cid))
                    {
                        Name2.color = colr;
                        Desc2.color = colr;
                    }
                }
            }
            else if (index == 2)
            {
                Name3.gameObject.SetActive(true);
                Desc3.gameObject.SetActive(true);
                Name3.text = App.Instance.TextMgr.GetMutiText(heroTeamConf.nameId); ;
                Desc3.text = App.Instance.TextMgr.GetMutiText(heroTeamConf.discriptionId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSysWarrior.IsActiveTeamId(Info, cid))
                    {
                        Name3.color = colr;
                        Desc3.color = colr;
                    }
                }
                else
                {
                    if (HeroToBattleFrame.strThis.IsActiveTeamId(Info, cid))
                    {
                        Name3.color = colr;
                        Desc3.color = colr;
                    }
                }
            }
            else if (index == 3)
            {
                Name4.gameObject.SetActive(true);
                Desc4.gameObject.SetActive(true);
                Name4.text = App.Instance.TextMgr.GetMutiText(heroTeamConf.nameId); ;
                Desc4.text = App.Instance.TextMgr.GetMutiText(heroTeamConf.discriptionId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSysWarrior.IsActiveTeamId(Info, cid))
                    {
                        Name4.color = colr;
                        Desc4.color = colr;
                    }
                }
                else
                {
                    if (HeroToBattleFrame.strThis.IsActiveTeamId(Info, cid))
                    {
                        Name4.color = colr;
                        Desc4.color = colr;
                    }
                }
            }
            // Once the index reaches 4, every remaining team entry is skipped.
            ++index;
        }
    }

}
