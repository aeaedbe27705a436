using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using UnityEngine;

namespace LittleEmpire2.GameLogic.DataSystem.Extension
{
    /// <summary>
    /// Reads an owned equip's config by its gid.
    /// </summary>
    public static class PBViewEquipExtension
    {
        public static int GetConfQuality(this PBViewEquip equip)
        {
            return App.Instance.configMgr.GetEquipConf(equip.gid).quality;
        }

        public static Color GetConfQualityColor(this PBViewEquip equip)
        {
            return QualityColor.Get(equip.GetConfQuality());
        }

        /// <summary>
        /// The equip's attributes, each worth initValue + level * attrGrowth.
        /// </summary>
        public static List<PBEquipAttributeConf> GetConfArtifactAttr(this PBViewEquip equip)
        {
            return App.Instance.configMgr.GetEquipConf(equip.gid).attrList;
        }

        /// <summary>
        /// A socket holds a gem when its gid is above 0 (-1 is a shut socket, 0 an empty one).
        /// </summary>
        public static bool HasAnyGem(this PBViewEquip equip)
        {
            return equip.slot0Gid > 0 || equip.slot1Gid > 0 || equip.slot2Gid > 0 || equip.slot3Gid > 0;
        }
    }
}
