/*
 * Runs the hero soul list screen. Active asks the view to build the list. The close message shuts
 * the frame with a sound. The convert message takes a soul id from the view, looks up its config,
 * records the recruited hero id on the lottery frame, and sends the convert request. The static
 * model field starts as eHero and is not changed here.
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
    class HeroSoulListFrame : GUIFrame
    {
        public static HeroSoulListFrame instance = null;

        public HeroSoulListFrame(int resId)
            : base(resId)
        {
            instance = this;
            IsNgui = true;
        }

        public static HeroListFrameOpenModel model = HeroListFrameOpenModel.eHero;

        #region mgr

        internal override void RegisterHandlers(GUIMsgMgr msgManager)
        {
            base.RegisterHandlers(msgManager);

            msgManager.RegisterHandler(SysUtil.StringToHash("CloseSoulHeroList"), HandleCloseHeroList);

            // Both names are hashed and bound here and removed with the same pairs in
            // UnRegisterHandlers.
            msgManager.RegisterHandler(SysUtil.StringToHash("ConvertSoulToHero"), HandleConvertSoulToHero);
          
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("CloseSoulHeroList"), HandleCloseHeroList);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("ConvertSoulToHero"), HandleConvertSoulToHero);
        }
        #endregion

        public override void Active()
        {
            base.Active();

            CallWapperFunction("InitHeroListUI");
        }

        void HandleCloseHeroList(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroSoulList);
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }

        void HandleConvertSoulToHero(GUIMsg msg)
        {
            QuickParamMsg qMsg = msg as QuickParamMsg;

            // IntParam is the soul id; the same value is used for the config lookup and the
            // request.
            PBSoulFragmentConf soulConf = App.Instance.configMgr.GetSoulConf(qMsg.IntParam);

            // The lottery frame's field is set before the request is sent, so it already holds the
            // hero this soul recruits.
            BistroLotteryFrame.curGetHeroId = soulConf.recruitHeroId;

            Http_HeroManagemnet_Sender.SendPBConvertSoulToHeroMessage(qMsg.IntParam);
        }
    }
}
