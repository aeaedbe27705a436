/*
 * Attaches the effect prefab for the building's current level to its model at the model's origin.
 * The effect name comes from the upgrade config for this building and level, and the prefab is
 * loaded from the "building/" folder. If the name is empty or the resource is missing, the method
 * returns null and no child is made.
 */
using System;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using Assets.Scripts.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingNormalEffectComp : ChildLogicObjComp
    {
        protected override GameObject LoadChildGo(GameObject pLoadedChild)
        {
            SampleBuildingDataComp dataComp = Owner.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            PBBuildingUpgradeConf upgradeConf = App.Instance.configMgr.GetBuildingUpgradeConf(dataComp.id, dataComp.mLevel);
            if (!string.IsNullOrEmpty(upgradeConf.effect))
            {
                UnityEngine.Object obj = Resources.Load("building/" + upgradeConf.effect);
                if (obj != null)
                {
                    GameObject effectGameObject = GameObject.Instantiate(obj) as GameObject;

                    effectGameObject.transform.parent = Owner.DisplayObject.transform;

                    effectGameObject.transform.localPosition = Vector3.zero;

                    return effectGameObject;
                }
            }
            return null;
        }
    }
}
