/*
 * Turns harvest messages from the building menu into server harvest requests. Both handlers
 * request a harvest for the building carried in the message and show the network wait indicator.
 * The one-click path first restores the building operation manager's last selected building and
 * switches it to state 1. If that building stands where building is forbidden, it is moved back to
 * its original position and the move is reported to the buildings data system.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.Operation;

using LittleEmpire2.Base.Util; 
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    class HarvestMenuFrame : GUIFrame
    {
        public HarvestMenuFrame(int frameId)
            : base(frameId)
        {
			instance = this;
        }
		public static HarvestMenuFrame instance;

        internal override void RegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.RegisterHandlers(ingmsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("HarvestMsg"), HandleHarvestMsg);
            ingmsg.RegisterHandler(SysUtil.StringToHash("HarvestSelectMsg"), HandleHarvestSelectMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr ingmsg)
        {
            base.UnRegisterHandlers(ingmsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("HarvestMsg"), HandleHarvestMsg);
            ingmsg.UnRegisterHandler(SysUtil.StringToHash("HarvestSelectMsg"), HandleHarvestSelectMsg);
        }


        //一键收获
        private void HandleHarvestMsg(GUIMsg ingmsg)
        {
            var renmsg = ingmsg as HarvestMsg;
            // Does nothing unless the scene's operation manager is a BuildingOperationMgr.
            if (!(App.Instance.LogicSceneMgr.OpMgr is BuildingOperationMgr)) return;

            (App.Instance.LogicSceneMgr.OpMgr as BuildingOperationMgr).selectedBuilding = (App.Instance.LogicSceneMgr.OpMgr as BuildingOperationMgr).lastSelectedBuilding;
            LogicObj obj = (App.Instance.LogicSceneMgr.OpMgr as BuildingOperationMgr).selectedBuilding;
            if (obj != null)
            {
                obj.StateMgr.ChangeToState(1);
                // Checked against the building's current display position, so a building left in a
                // forbidden spot is put back before the harvest is sent.
                if (App.Instance.LogicSceneMgr.IsForbidenBuild(obj.DisplayObject.transform.position, obj))
                {
                    var data_comp = obj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                    // A zero original position is treated as unset, and in that case the building
                    // stays where it is.
                    if (data_comp.originalPos != Vector3.zero)
                    {
                        obj.DisplayObject.transform.position = data_comp.originalPos;
                        var data_buildings = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                        // The data system is told about the move only after the transform has been
                        // updated.
                        data_buildings.TransformBuilding(obj);
                    }
                }
            }

            // The request uses the building carried in the message, which is not required to be
            // the selected building handled above.
            Http_Building_Sender.BuildingHarvestRequest(renmsg.logicObj.DataID);
            UICommon.ShowNetWait();
        }

        //收获-选择
        private void HandleHarvestSelectMsg(GUIMsg ingmsg)
        {
            var renmsg = ingmsg as HarvestSelectMsg;

            Http_Building_Sender.BuildingHarvestRequest(renmsg.logicObj.DataID);
            UICommon.ShowNetWait();
        }
    }
}
