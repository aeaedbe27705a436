/*
 * Shows a list of server reward views in a popup whose visuals live in a wrapper reached through
 * CallWapperFunction. A caller fills m_rewards, and optionally ShowType, and then activates the
 * frame. Active sets the title and hands the reward list to the wrapper. The close button message
 * asks the frame manager to deactivate this frame. DeActive returns ShowType to its default, so
 * the next opener starts from it.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// 领取奖励框
    /// </summary>
    public class ReceiveRewardFrame : GUIFrame
    {
        /// <summary>
        /// Read only in Active, so it must be assigned before the frame is activated. It is passed
        /// to the wrapper as it is, including when it is null.
        /// </summary>
        public List<com.zenmera.highlordserver.proto.view.PBViewReward> m_rewards = null;

        //显示类型 1 达到人口解锁建筑
        public const int BUILDING_ATTACHED_POPULATION = 1;

        public const int BUILDING_LOCK_TYPE_RESEARCH = 2; //解锁研究
        public int ShowType = BUILDING_ATTACHED_POPULATION;

        public ReceiveRewardFrame(int level)
            : base(level)
        {
            CanESCClose = true;
            NeedMoucseFilterLayer = false;
            needResBarType = ENeedResBarType.eIgnore;
        }

        #region GUIFrame

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);

            msgMgr.RegisterHandler(SysUtil.StringToHash("OnReceiveRewardCloseBtn"), OnReceiveRewardCloseBtn);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnReceiveRewardCloseBtn"), OnReceiveRewardCloseBtn);

            base.UnRegisterHandlers(msgMgr);
        }

        #endregion GUIFrame

        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="_msg"></param>
        void OnReceiveRewardCloseBtn(GUIMsg _msg)
        {
            App.Instance.GUIFrameMgr.DeActive(FrameID, false);
        }

        public override void DeActive()
        {
            // Reset before the base teardown, so a later opening that does not set ShowType gets
            // the population case.
            ShowType = BUILDING_ATTACHED_POPULATION;
            base.DeActive();
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetTitle", null);
            CallWapperFunction("SetData", m_rewards);
        }
    }
}
