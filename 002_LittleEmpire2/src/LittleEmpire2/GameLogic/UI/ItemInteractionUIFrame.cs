/*
 * Non-modal popup for a single item. Callers pass an item id to ShowItemInteractionUIFrame on the
 * static instance, which stores the id and activates the frame. Active then passes that id to
 * InitUI, so the id has to be set before activation. The CloseInteractionUI message hides the
 * frame and plays the bubble sound.
 */
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    public class ItemInteractionUIFrame : GUIFrame
    {
        public static ItemInteractionUIFrame ItemInteractionUIFrameInstance;
        /// <summary>
        /// Written only by ShowItemInteractionUIFrame and read in Active. It stays 0 if the frame
        /// is activated by any other route.
        /// </summary>
        private int itemId;

        public ItemInteractionUIFrame(int iResID): base(iResID)
        {
            ItemInteractionUIFrameInstance = this;
            isRebuildFrame = true;
            isModal = false;
            needResBarType = ENeedResBarType.eIgnore;
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", itemId);
        }

        internal override void RegisterHandlers(GUIMsgMgr msgManager)
        {
            base.RegisterHandlers(msgManager);
            msgManager.RegisterHandler(SysUtil.StringToHash("CloseInteractionUI"), new GUIMsgMgr.GUIMsgHandler(CloseItemInteractionMsg));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("CloseInteractionUI"), new GUIMsgMgr.GUIMsgHandler(CloseItemInteractionMsg));
        }

        public void ShowItemInteractionUIFrame(int id)
        {
            // Must be assigned before Active runs so that InitUI receives this id.
            itemId = id;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.ItemInteractionUI);
        }

        #region 信息注册

        //关闭UI
        void CloseItemInteractionMsg(GUIMsg iMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ItemInteractionUI);
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }

        #endregion
    }
}
