/*
 * Shows the equipment inlay window. On activation its EquipInlayFrameWapper component builds all
 * tables and then the others are hidden through the wrapper. Before the base deactivation it
 * re-enables every table. The root object must carry that component, because both Active and
 * DeActive fetch it.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.UI
{
    class EquipInlayFrame : GUIFrame
    {
        public static EquipInlayFrame instance = null;
       
        public static PBViewEquip viewEquip = null;
        public static int Index = 0;

        public EquipInlayFrame(int id)
            : base(id)
        {
            instance = this;
            needClose = true;        
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);
        }

        public override void Active()
        {
            base.Active();

            RootObject.GetComponent<EquipInlayFrameWapper>().InitAllTables();

            CallWapperFunction(UIMessageStr.HideOtherTable, null);
        }

        public override void DeActive()
        {
            RootObject.GetComponent<EquipInlayFrameWapper>().EnableAllTable();
            base.DeActive();
        }
    }
}
