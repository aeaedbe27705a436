/*
 * Terrain component holding a single integer type value.
 */
namespace LittleEmpire2.GameLogic.LogicObjs.Terrain
{
    public class TerrainDataComp : LogicObjComp
    {
        public int type;
    }
}
