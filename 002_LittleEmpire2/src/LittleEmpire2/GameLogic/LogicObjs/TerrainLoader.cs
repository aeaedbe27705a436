/*
 * Takes an existing terrain GameObject from a TerrainLoaderParam as the display object, adds a box
 * collider if it has none, and marks it ready at once.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class TerrainLoader : LogicObjLoader
    {
        public TerrainLoader(string ctrlName, int type)
            : base(ctrlName, type)
        {
        }

        public override void Load(LoaderParam param)
        {
            GameObject terrain = ((TerrainLoaderParam)param).Terrain;
            AddBoxCollider(terrain);
            logicObj.DisplayObject = terrain;
            logicObj.ResReady = true;
        }
    }
}
