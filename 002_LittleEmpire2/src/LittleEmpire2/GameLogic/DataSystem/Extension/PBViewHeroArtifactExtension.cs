using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.Conf.Extension;
using UnityEngine;

namespace LittleEmpire2.GameLogic.DataSystem.Extension
{
    /// <summary>
    /// Reads an owned artifact's config: the artifact config by gid, and the level entry at the
    /// artifact's level. levelUpXp of a level entry is the total exp needed to leave that level,
    /// while the artifact's xp counts only the exp gained inside its current level.
    /// </summary>
    public static class PBViewHeroArtifactExtension
    {
        private static PBArtifactConf GetConf(this PBViewHeroArtifact artifact)
        {
            return App.Instance.configMgr.GetArtifactConf(artifact.gid);
        }

        private static PBArtifactLevelConf GetLevelConf(this PBViewHeroArtifact artifact)
        {
            return App.Instance.configMgr.GetArtifactLevelConf(artifact.gid, artifact.level);
        }

        public static int GetConfQuality(this PBViewHeroArtifact artifact)
        {
            return artifact.GetConf().quality;
        }

        public static Color GetConfQualityColor(this PBViewHeroArtifact artifact)
        {
            return QualityColor.Get(artifact.GetConfQuality());
        }

        public static string GetConfIconName(this PBViewHeroArtifact artifact)
        {
            return artifact.GetConf().icon;
        }

        public static string GetConfNameID(this PBViewHeroArtifact artifact)
        {
            return artifact.GetConf().nameId;
        }

        /// <summary>
        /// Text id of the artifact's description.
        /// </summary>
        public static string GetConfInfo(this PBViewHeroArtifact artifact)
        {
            return artifact.GetConf().info;
        }

        public static List<PBArtifactAttrConf> GetConfArtifactAttr(this PBViewHeroArtifact artifact)
        {
            return artifact.GetLevelConf().attrConfs;
        }

        /// <summary>
        /// Total exp at which the current level is left.
        /// </summary>
        public static int GetConfLevelUpXp(this PBViewHeroArtifact artifact)
        {
            return artifact.GetLevelConf().levelUpXp;
        }

        /// <summary>
        /// Total exp at which the current level was reached; 0 at the first level.
        /// </summary>
        public static int GetConfPreviousLevelUpXp(this PBViewHeroArtifact artifact)
        {
            PBArtifactLevelConf previous = App.Instance.configMgr.GetArtifactLevelConf(artifact.gid, artifact.level - 1);
            return previous == null ? 0 : previous.levelUpXp;
        }

        /// <summary>
        /// Exp the current level spans, for example thresholds 100 and 250 give 150.
        /// </summary>
        public static int GetConfLevelUpSectionXP(this PBViewHeroArtifact artifact)
        {
            return artifact.GetConfLevelUpXp() - artifact.GetConfPreviousLevelUpXp();
        }

        /// <summary>
        /// All the exp the artifact holds, which is what another artifact gains by absorbing it.
        /// </summary>
        public static int GetAbsorbTotalXP(this PBViewHeroArtifact artifact)
        {
            return artifact.GetConfPreviousLevelUpXp() + artifact.xp;
        }

        public static bool IsHighestLevel(this PBViewHeroArtifact artifact)
        {
            return artifact.level >= artifact.GetConf().levelConfMap.Count - 1;
        }

        /// <summary>
        /// Gid of the passive skill the current level grants; 0 when it grants none.
        /// </summary>
        public static int GetConfPassiveSkillGid(this PBViewHeroArtifact artifact)
        {
            return artifact.GetLevelConf().passiveSkillGid;
        }

        /// <summary>
        /// The passive skill's name with its level, for example "Frost Lv.2"; empty when the
        /// level grants no skill.
        /// </summary>
        public static string GetConfPassiveSkillTitleString(this PBViewHeroArtifact artifact)
        {
            PBArtifactLevelConf levelConf = artifact.GetLevelConf();
            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(levelConf.passiveSkillGid);
            if (skillConf == null)
            {
                return string.Empty;
            }
            return App.Instance.TextMgr.GetMutiText(skillConf.nameId) + " Lv." + (levelConf.skillLevel + 1);
        }

        /// <summary>
        /// The passive skill's description at the level the artifact grants; empty when it grants
        /// no skill.
        /// </summary>
        public static string GetConfPassiveSkillInfoString(this PBViewHeroArtifact artifact)
        {
            PBArtifactLevelConf levelConf = artifact.GetLevelConf();
            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(levelConf.passiveSkillGid);
            if (skillConf == null)
            {
                return string.Empty;
            }
            return skillConf.GetDescription(levelConf.skillLevel);
        }
    }
}
