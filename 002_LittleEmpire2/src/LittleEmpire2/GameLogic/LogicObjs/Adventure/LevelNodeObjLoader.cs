/*
 * Loader for level-node logic objects that loads no assets. Load takes the already existing
 * GameObject carried in a LevelNodeObjLoaderParam, makes it the logic object's display object, and
 * marks resources ready at once.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.LogicObjs.Adventure
{
    public class LevelNodeObjLoader : LogicObjLoader
    {
        public LevelNodeObjLoader(string logicObjClassName, int logicObjType)
            : base(logicObjClassName, logicObjType)
        {
        }

        public override void Load(LoaderParam param)
        {
            // The cast throws InvalidCastException if any other LoaderParam type is passed.
            logicObj.DisplayObject = ((LevelNodeObjLoaderParam)param).Model;
            logicObj.ResReady = true;
        }
    }

    public class LevelNodeObjLoaderParam : LoaderParam
    {
        private GameObject m_Model;

        public LevelNodeObjLoaderParam(GameObject model)
            : base()
        {
            m_Model = model;
        }

        public GameObject Model
        {
            get { return m_Model; }
        }
    }
}
