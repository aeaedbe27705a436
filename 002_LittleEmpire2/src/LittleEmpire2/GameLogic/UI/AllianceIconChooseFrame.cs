/*
 * Alliance icon picker that completes alliance creation: the create message rebuilds the shared
 * DataSysAlliance.iconID list from four values chosen in the view wrapper and sends the create
 * request together with the stored alliance name and announcement. The close message hides the
 * picker.
 */
using UnityEngine;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceIconChooseFrame : GUIFrame
    {

        public static AllianceIconChooseFrame instance;

        public AllianceIconChooseFrame(int zorder)
            : base(zorder)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceIconCloseMsg"),
               HandleChooseMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceIconCreateMsg"),
               HandleAllianceIconCreate);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);

            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceIconCloseMsg"),
              HandleChooseMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceIconCreateMsg"),
               HandleAllianceIconCreate);
        }

        private void HandleChooseMessage(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceIconChoose,false);
        }

        private void HandleAllianceIconCreate(GUIMsg msg)
        { 
            // Clearing first keeps the list at exactly four entries in a fixed order, icon index
            // then ic1, ic2 and ic3, even when the create message arrives more than once.
            DataSysAlliance.iconID.Clear();

            DataSysAlliance.iconID.Add(AllianceIconChooseFrameWrapper.iIconIndex);
            DataSysAlliance.iconID.Add(AllianceIconChooseFrameWrapper.ic1);
            DataSysAlliance.iconID.Add(AllianceIconChooseFrameWrapper.ic2);
            DataSysAlliance.iconID.Add(AllianceIconChooseFrameWrapper.ic3); 

            // Name and announcement are read from static fields of DataSysAlliance, so they must
            // be set before this message arrives; the picker stays open after sending.
            HttpAllianceSender.SendAllianceCreateRequset(DataSysAlliance.allianceName,DataSysAlliance.announcement,DataSysAlliance.iconID);
        
        } 
    
    }
}
