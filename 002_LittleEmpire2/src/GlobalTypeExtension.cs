/*
 * Classifies GlobalType values by checking whether their integer value lies between a category's
 * start and end markers. It then uses those checks to choose which config table supplies a display
 * name or a quality. Every Is* test includes both ends, so a value equal to a _START or _END
 * marker belongs to that category. GetName and GetQuality each walk an if/else chain in a fixed
 * order, so the first matching category decides the lookup. Values in no listed category fall
 * through to an empty string or null. All lookups go through App.Instance, so its config and text
 * managers must be loaded before any of these run.
 */
using com.zenmera.highlordserver.proto.config;
using UnityEngine;
using LittleEmpire2;

public static class GlobalTypeExtension
{
    /// <summary>
    /// The shared pattern, traced: a value whose int equals _BUILDING_START or _BUILDING_END
    /// returns true, and a value one below _BUILDING_START returns false.
    /// </summary>
    public static bool IsBuilding(this GlobalType a)
    {
        return (int)GlobalType._BUILDING_START <= (int)a && (int)a <= (int)GlobalType._BUILDING_END;
    }

    public static bool IsDecoBuilding(this GlobalType a)
    {
        return (int)GlobalType._DECOBUILDING_START <= (int)a && (int)a <= (int)GlobalType._DECOBUILDING_END;
    }

    public static bool IsHero(this GlobalType a)
    {
        return (int)GlobalType._HERO_START <= (int)a && (int)a <= (int)GlobalType._HERO_END;
    }

    public static bool IsSoldier(this GlobalType a)
    {
        return (int)GlobalType._SOLDIER_START <= (int)a && (int)a <= (int)GlobalType._SOLDIER_END;
    }

    public static bool IsMonster(this GlobalType a)
    {
        return (int)GlobalType._MONSTER_START <= (int)a && (int)a <= (int)GlobalType._MONSTER_END;
    }

    public static bool IsComposition(this GlobalType a)
    {
        return (int)GlobalType._COMPOSITION_START <= (int)a && (int)a <= (int)GlobalType._COMPOSITION_END;
    }

    public static bool IsHeroSoul(this GlobalType a)
    {
        return (int)GlobalType._HEROSOUL_START <= (int)a && (int)a <= (int)GlobalType._HEROSOUL_END;
    }

    /// <summary>
    /// This range is bounded by the _HEROSOUL_NAME markers, which are separate from the range
    /// IsHeroSoul tests.
    /// </summary>
    public static bool IsHeroName(this GlobalType a)
    {
        return (int)GlobalType._HEROSOUL_NAME_START <= (int)a && (int)a <= (int)GlobalType._HEROSOUL_NAME_END;
    }

    public static bool IsEquip(this GlobalType a)
    {
        return (int)GlobalType._EQUIP_START <= (int)a && (int)a <= (int)GlobalType._EQUIP_END;
    }

    public static bool IsArtifact(this GlobalType a)
    {
        return (int)GlobalType._ARTIFACT_START <= (int)a && (int)a <= (int)GlobalType._ARTIFACT_END;
    }

    public static bool IsArtifactFragment(this GlobalType a)
    {
        return (int)GlobalType._ARTIFACT_FRAGMENT_START <= (int)a && (int)a <= (int)GlobalType._ARTIFACT_FRAGMENT_END;
    }

    public static bool IsEquipFragment(this GlobalType a)
    {
        return (int)GlobalType._EQUIP_FRAGMENT_START <= (int)a && (int)a <= (int)GlobalType._EQUIP_FRAGMENT_END;
    }

    public static bool IsSkill(this GlobalType a)
    {
        return (int)GlobalType._SKILL_START <= (int)a && (int)a <= (int)GlobalType._SKILL_END;
    }

    public static bool IsItem(this GlobalType a)
    {
        return (int)GlobalType._ITEM_START <= (int)a && (int)a <= (int)GlobalType._ITEM_END;
    }

    public static bool IsGem(this GlobalType a)
    {
        return (int)GlobalType._GEM_START <= (int)a && (int)a <= (int)GlobalType._GEM_END;
    }

    public static bool IsPlayerProp(this GlobalType a)
    {
        return (int)GlobalType._PLAYER_PROP_START <= (int)a && (int)a <= (int)GlobalType._PLAYER_PROP_END;
    }

    /// <summary>
    /// Three values map straight to fixed text keys. For the other branches, the config entry for
    /// the type's int id supplies a nameId, and the text manager turns that into the shown string.
    /// Types in none of these branches, such as heroes, soldiers, buildings or skills, return
    /// string.Empty. The level argument is read only for gems.
    /// </summary>
    public static string GetName(this GlobalType a, int level = 0)
    {
        string title = string.Empty;
        if (a == GlobalType.Gold)
        {
            title = App.Instance.TextMgr.GetMutiText("text_475");
        }
        else if (a == GlobalType.Mojo || a == GlobalType.BindMojo)
        {
            title = App.Instance.TextMgr.GetMutiText("text_685");
        }
        else if (a == GlobalType.ArenaScore)
        {
            title = App.Instance.TextMgr.GetMutiText("text_880");
        }
        else if (a.IsArtifact())
        {
            var config = App.Instance.configMgr.GetArtifactConf((int)a);
            title = App.Instance.TextMgr.GetMutiText(config.nameId);
        }
        else if (a.IsEquip())
        {
            var config = App.Instance.configMgr.GetEquipConf((int)a);
            title = App.Instance.TextMgr.GetMutiText(config.nameId);
        }
        else if (a.IsEquipFragment())
        {
            var config = App.Instance.configMgr.GetEquipFragmentConf((int)a);
            title = App.Instance.TextMgr.GetMutiText(config.nameId);
        }
        else if (a.IsItem())
        {
            var config = App.Instance.configMgr.GetItemConf((int)a);
            title = App.Instance.TextMgr.GetMutiText(config.nameId);
        }
        else if (a.IsGem())
        {
            var config = App.Instance.configMgr.GetGemConf((int)a);
            title = App.Instance.TextMgr.GetMutiText(config.levels[level].nameId);
        }
        else if (a.IsArtifactFragment())
        {
            var config = App.Instance.configMgr.GetArtifactFragmentConf((int)a);
            title = App.Instance.TextMgr.GetMutiText(config.nameId);
        }
        else if (a.IsHeroSoul())
        {
            var config = App.Instance.configMgr.GetSoulConf((int)a);
            title = App.Instance.TextMgr.GetMutiText(config.nameId);
        }

        return title;
    }

    /// <summary>
    /// Returns null for any type outside the branches below. The equip, equip fragment and item
    /// branches also return null when their config lookup returns null. Fragments and souls have no
    /// quality of their own here: each is resolved to the thing it makes, and that thing's quality
    /// is returned.
    /// </summary>
    public static int? GetQuality(this GlobalType a)
    {
        int? ret = null;
        int tempId = (int)a;
        if (a.IsEquip())
        {
            var config = App.Instance.configMgr.GetEquipConf(tempId);
            if (config != null)
            {
                ret = config.quality;
            }
        }
        else if (a.IsEquipFragment())
        {
            var eqpfgconfig = App.Instance.configMgr.GetEquipFragmentConf(tempId);
            if (eqpfgconfig != null)
            {
                var eqpconfig = App.Instance.configMgr.GetEquipConf(eqpfgconfig.equipGid);
                if (eqpconfig != null)
                {
                    ret = eqpconfig.quality;
                }
            }
        }
        else if (a.IsItem())
        {
            var config = App.Instance.configMgr.GetItemConf(tempId);
            if (config != null)
            {
                ret = config.quality;
            }
        }
        else if (a.IsHero())
        {
            // Quality is read from the hero part of the config fetched with a second argument of
            // 0.
            var config = App.Instance.configMgr.GetHeroConf(tempId, 0);

            ret = config.hero.quality;
        }
        else if (a.IsHeroSoul())
        {
            // A hero soul is resolved through recruitHeroId to the hero it recruits, and that
            // hero's quality is returned.
            var soulconfig = App.Instance.configMgr.GetSoulConf(tempId);
            var config = App.Instance.configMgr.GetHeroConf((int)soulconfig.recruitHeroId, 0);

            ret = config.hero.quality;
        }
        else if (a.IsArtifact())
        {
            var config = App.Instance.configMgr.GetArtifactConf(tempId);
            ret = config.quality;
        }
        else if (a.IsArtifactFragment())
        {
            // An artifact fragment resolves to the artifact named in synthesisArtifactGid, and
            // that artifact's quality is returned.
            var artifactFragConfig = App.Instance.configMgr.GetArtifactFragmentConf(tempId);
            var artifactConfig = App.Instance.configMgr.GetArtifactConf(artifactFragConfig.synthesisArtifactGid);
            ret = artifactConfig.quality;
        }

        return ret;
    }
}
