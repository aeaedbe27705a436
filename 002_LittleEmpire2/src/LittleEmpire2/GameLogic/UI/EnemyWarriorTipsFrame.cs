using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Tip on a unit tapped while the army is being placed. EmbattleOperation sets the unit and
    /// its side, then opens the tip or, when it is already open, refreshes it.
    /// </summary>
    class EnemyWarriorTipsFrame : GUIFrame
    {
        public static EnemyWarriorTipsFrame Instance = null;

        /// <summary>
        /// Side of the unit: the ally or enemy id EmbattleOperation passes.
        /// </summary>
        public static int viewID = 0;

        /// <summary>
        /// The unit: its hero id, or its soldier id.
        /// </summary>
        public static SelectCharacterIDs selectID = null;

        public EnemyWarriorTipsFrame(int frameID) : base(frameID)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseEnemyWarriorTipsMsg"), HandleCloseMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseEnemyWarriorTipsMsg"), HandleCloseMsg);
        }

        public override void Active()
        {
            base.Active();
            ShowInfo();
        }

        public void ShowInfo()
        {
            if (selectID == null)
            {
                return;
            }
            CallWapperFunction("SetViewSide", viewID);
            CallWapperFunction("ShowWarriorInfo", selectID);
        }

        private void HandleCloseMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EnemyWarriorTips, false);
        }
    }
}
