/*
 * Runs the hero inheritance screen. A target hero id is set by the frame that opens it, the player
 * picks a sacrifice hero, and a promote request is sent for the pair. Active clears the sacrifice
 * choice and initialises the view for the target. Starting with no sacrifice does nothing. A
 * sacrifice of quality 4 or higher first needs a confirmation dialog, and lower qualities are sent
 * at once.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;

using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class HeroInheritFrame : GUIFrame
    {
        public static HeroInheritFrame instance = null;

        public HeroInheritFrame(int resId)
            : base(resId)
        {
            instance = this;
            IsNgui = true;
        }

        /// <summary>
        /// Static and written by the hero detail and hero list frames before they activate this
        /// frame; Active reads it.
        /// </summary>
        public static long curHeroId;//当前英雄的唯一id
        public static long sacrificeHeroId;//献祭英雄的唯一id
        /// <summary>
        /// The three message names are hashed and bound here and removed with the same pairs in
        /// UnRegisterHandlers.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr msgManager)
        {
            base.RegisterHandlers(msgManager);

            msgManager.RegisterHandler(SysUtil.StringToHash("SelectHeroInInherit"), HandleSelectHeroInInherit);
            msgManager.RegisterHandler(SysUtil.StringToHash("StartHeroInherit"), HandleStartHeroInherit);
            msgManager.RegisterHandler(SysUtil.StringToHash("CloseHeroInherit"), HandleCloseHeroInherit);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("SelectHeroInInherit"), HandleSelectHeroInInherit);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("StartHeroInherit"), HandleStartHeroInherit);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("CloseHeroInherit"), HandleCloseHeroInherit);
        }

        public override void Active()
        {
            base.Active();

            // The sacrifice choice is reset on each opening, so a pick from an earlier visit is
            // never sent.
            sacrificeHeroId = 0;
            CallWapperFunction("InitHero", curHeroId);
        }

        void HandleSelectHeroInInherit(GUIMsg msg)
        {
            QuickParamMsg qMsg = msg as QuickParamMsg;
            Logger.Log("select hero in inherit list - index: " + qMsg.LongParam);

            // LongParam is used directly as the sacrifice hero's id, both for the stored choice
            // and the view.
            sacrificeHeroId = qMsg.LongParam;

            CallWapperFunction("InitInheritHero", qMsg.LongParam);
        }

        void HandleStartHeroInherit(GUIMsg msg)
        {
            Logger.Log("start hero inherit");
            // Zero stands for "no sacrifice chosen", as set by Active.
            if (sacrificeHeroId == 0)
            {
                return;
            }

            DataSysWarrior dataWarrior = (DataSysWarrior)App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior);
            PBViewHero sacrificeHero = dataWarrior.GetHero(sacrificeHeroId);
            // Quality comes from the sacrifice hero's config looked up with a second argument of
            // 0, not from its current star.
            PBWarriorConf sacrificeConf = App.Instance.configMgr.GetWarriorConf(sacrificeHero.gid, 0);
            if (sacrificeConf.hero.quality >= 4)
            {
                // The dialog is activated before its fields are set; the request is then left to
                // HeroInheritDialogConfirm.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);

                CommonDialogFrame.instance.message = App.Instance.TextMgr.GetMutiText("text_434");
                CommonDialogFrame.instance.ShowCancelButton = true;
                CommonDialogFrame.instance.OnDialogConfirm += new DialogEventHandler(HeroInheritDialogConfirm);
                return;
            }
            else
            {
                Http_HeroManagemnet_Sender.SendHeroPromoteRequest(curHeroId, sacrificeHeroId);
            }
        }

        /// <summary>
        /// The dialog closes on both answers; only a confirm sends the request, using the ids
        /// stored when it was opened.
        /// </summary>
        void HeroInheritDialogConfirm(bool ok)
        {
            if (ok)
            {
                Http_HeroManagemnet_Sender.SendHeroPromoteRequest(curHeroId, sacrificeHeroId);
            }
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog);
        }

        void HandleCloseHeroInherit(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroInherit);
        }
    }
}
