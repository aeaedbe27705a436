/*
 * Contract for stored data that fills itself from an object of the previous version, passed
 * untyped as object.
 */
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.Storage
{
    public interface IUpgradable
    {
        /// <summary>
        /// 通过Previous初始化自己，必须持有相同的数据格式
        /// </summary>
        /// <param name="preObj"></param>
        void InitFromPreviousVersion(object preObj);
    }
}
