/*
 * Adopts a GameObject prepared elsewhere as the display object: Load takes it from a
 * SingleObjectFakeLoaderParam and marks the logic object ready at once, with no loading, shader or
 * collider work.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// 用于显示的临时LogicObj,不做任何特效铺助, 通过外部显示准备好的GameObj.
    /// </summary>
    public sealed class LogicObjFakeLoader : LogicObjLoader
    {
        public LogicObjFakeLoader(string ctrlName, int type) : base(ctrlName, type) { }
        public override void Load(LoaderParam param)
        {
            SingleObjectFakeLoaderParam pa = param as SingleObjectFakeLoaderParam;
            logicObj.DisplayObject = pa.fakeObj;
            logicObj.ResReady = true;
        } 
    }
}
