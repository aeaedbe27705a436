/*
 * Adopts a GameObject prepared elsewhere as the display object, like the fake loader. It also
 * attaches a private LogicObj subclass whose destroy hook returns the object through
 * LogicSceneMgr.DespawnBattlePrefab, but only when destruction is forced.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    using LittleEmpire2.GameLogic.GameState;

    /// <summary>
    /// 用于显示的临时LogicObj,不做任何特效铺助, 通过外部显示准备好的GameObj.
    /// </summary>
    public sealed class LogicObjSpawnLoader : LogicObjLoader
    {
        public LogicObjSpawnLoader(string ctrlName, int type) : base(ctrlName, type) { }
        public override void Load(LoaderParam param)
        {
            SingleObjectFakeLoaderParam pa = param as SingleObjectFakeLoaderParam;
            logicObj.DisplayObject = pa.fakeObj;
            logicObj.ResReady = true;
        }

        protected override LogicObj CreateLogicObj(GameObject holder)
        {
            return holder.AddComponent<MyLogicObj>();
        }

        class MyLogicObj :LogicObj
        {
            public MyLogicObj() { }

            protected override void DestoryGameObject(bool forceDestory)
            {
                // Without force the display object is left untouched, and the base destroy is not
                // called.
                if (forceDestory)
                    App.Instance.LogicSceneMgr.DespawnBattlePrefab(DisplayObject.transform);
            }
        }
    }
}
