/*
 * Three states for whether a resource bar is needed; eNotNeed is 0 and the default.
 */
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    public enum ENeedResBarType
    {
        /// <summary>
        /// 未设置
        /// </summary>
        eNotNeed,

        eNeed,

        eIgnore
    }
}
