using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// Codes are grouped in bands by hundred; PlayerType and the neighbouring small values share
    /// the band starting at zero, so a new kind should take a free number inside its band rather
    /// than reuse one.
    /// </summary>
    public class LogicObjTypeID
    {
        //角色
        public const int PlayerType                     = 0;
        public const int CarType                         = 1;
        public const int FarmPlotType                     = 2;
        public const int ResourcesOutputbuildingType     = 3;
        //建筑
        public const int TerrainType                     = 100;
        public const int MainCityType                     = 101;
        //产出资源建筑
        public const int MiningBuildingType             = 200;
        public const int FarmBuildingType                 = 201;
        //或许
        public const int BulletType                     = 300;
        public const int EffectType                     = 301;
        public const int SoldierType                    = 302;
        // 中立单位
        public const int NpcType                        = 500;
        public const int TeemoType                         = 600;

        // The unit types LogicObjFactory gives the avatars (CreateSampleAvatar, CreateHarvestSoldier,
        // CreateWonderHero) and the terrain pieces (CreateTerrain) it builds
        public const int AvatarType                     = 100;
        public const int CityTerrainType                = 600;
        // Types LogicObjFactory creates sample buildings and battle warriors (and walls) under
        public const int BuildingType                   = 1;
        public const int WarriorType                    = 300;
    }
}
