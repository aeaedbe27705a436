/*
 * Creates the scaffold model as a child of a building and stretches it over the footprint: its
 * local scale is the width, a fixed 6 and the height, each divided by the parent's scale, so a
 * width of 4 under a parent scale of 2 gives 2, which is still 4 units wide in the world.
 */
using UnityEngine;
using Assets.Scripts.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingHelperComp : ChildLogicObjComp
    {
        protected override GameObject LoadChildGo(GameObject pLoadedChild)
        {
            GameObject helper = GameObject.Instantiate(Resources.Load("scaffold")) as GameObject; // 脚手架

            SampleBuildingDataComp dataComp = Owner.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;

            helper.transform.parent = Owner.DisplayObject.transform;

            helper.transform.localPosition = Vector3.zero;


            Vector3 size = Owner.DisplayObject.transform.localScale;

            helper.transform.localScale = new Vector3(dataComp.bWidth / size.x, 6 / size.y, dataComp.bHeight / size.z); // 脚手架　缩放

            return helper;
        }
    }
}
