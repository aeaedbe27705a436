/*
 * Masked frame that keeps its newest instance in a static and registers no handlers beyond
 * GUIFrame's. Its current field is never assigned inside this class.
 */
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.UI
{
    class BuildingInfoFrame : GUIFrame
    {
        public LogicObj current = null;

        public static BuildingInfoFrame frame;
        public BuildingInfoFrame(int assetId) :base(assetId)
        {
            frame = this;
            needsMaskBG = true;
        }
        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
        }
    }
}
