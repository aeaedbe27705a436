/*
 * Names three bundle check modules, numbered 0 to 2 in declaration order.
 */
using UnityEngine;

namespace LittleEmpire2.Base.ResMgr
{
    public enum BundleCheckModule
    {
        eBasic,
        eBuilding,
        eBattle,
    }
}
