/*
 * Shows one compose effect entry: the hero's avatar and quality frame, plus the localized name and
 * description taken from the artifact config.
 */
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;

public class ArtifactComposeEffectItem: MonoBehaviour
{

    public UISprite AvatarSprite;
    public UISprite FrameSprite;
    public UILabel NameLabel;

    public UILabel EffectLabel;

    public void SetData(PBHeroArtifactConf conf)
    {
        // The hero is looked up at level 0; if it is not found, both sprites keep their previous
        // names and a warning is logged, but the labels below are still set.
        var pbWarriorConf = App.Instance.configMgr.GetHeroConf(conf.heroId,0);
        if (pbWarriorConf != null)
        {
            this.AvatarSprite.spriteName = pbWarriorConf.icon;
            this.FrameSprite.spriteName = UIUtils.GetSpriteNameByQuality(pbWarriorConf.hero.quality);
        }
        else
        {
            Logger.LogWarning("[ArtifactComposeEffectItem] Failed to get artifact compose hero icon, heroID: " + conf.heroId);
        }

        this.NameLabel.text = App.Instance.TextMgr.GetMutiText(conf.nameId);
        this.EffectLabel.text = App.Instance.TextMgr.GetMutiText(conf.discriptionId);

    }
}
