/*
 * Integer keys for LogicObj's component map. Each id holds at most one component per object:
 * AddComp refuses a second component under an id already in use, and GetComp and ContainsComp look
 * components up by these values. Building components use small values, avatar components the 100s
 * and battle character components the 200s.
 */
namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class LogicObjCompID
    {
        public const int None = 0;
        public const int BuildingData = 1;
        public const int BuildingGroundEffect = 2;
        public const int RemoteBuildingData = 3;
        public const int TerrainData = 4;
        public const int RoadConnection = 5;
        public const int BuildingSelectedAnim = 6;
        public const int BuildingSelectEffect = 7;
        public const int BuildingClrEffect = 8;
        public const int BuildingCountDown = 9;
        public const int BuildingHelper = 12;
        public const int BuildingNormalEffect = 13;
        public const int BuildingAStar = 14;
        public const int WallConnection = 15;
        public const int AvatarData = 101;
        public const int AvatarIdle = 102;
        public const int AvatarTopMenu = 102;
        public const int AvatarPath = 103;
        public const int AvatarStartState = 104;
        public const int WanderWarrior = 105;
        public const int CharacterData = 200;
        public const int Weapon = 201;
        public const int Move = 202;
        public const int Effect = 203;
        public const int Animation = 204;
        public const int Warrior = 205;
        public const int HP = 206;
        public const int Prespell = 207;
    }
}
