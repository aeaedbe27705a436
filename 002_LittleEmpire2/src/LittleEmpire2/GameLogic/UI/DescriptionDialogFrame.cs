/*
 * Keeps a title and a text and sends them to the wrapper when the dialog opens, or again when new
 * text is asked for while it is open. Callers reach it through the static Instance and call
 * ShowDescriptionDialog. That method stores the text first, so Active finds it when the frame
 * opens.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Dialog of a title and a text, e.g. the server's notifications and the power ranking
    /// explanation.
    /// </summary>
    class DescriptionDialogFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor to the most recently created frame.
        /// </summary>
        public static DescriptionDialogFrame Instance = null;

        /// <summary>
        /// Kept between calls so that Active can send them; null input is stored as an empty
        /// string.
        /// </summary>
        private string mContent = string.Empty;
        private string mTitle = string.Empty;

        public DescriptionDialogFrame(int frameID) : base(frameID)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseDescriptionDialogMsg"), HandleCloseMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseDescriptionDialogMsg"), HandleCloseMsg);
        }

        /// <summary>
        /// Opens the dialog with this text; when it is already open, the text is replaced.
        /// </summary>
        public void ShowDescriptionDialog(string content, string title)
        {
            mContent = content == null ? string.Empty : content;
            mTitle = title == null ? string.Empty : title;
            // When the dialog is already open, only the text is sent again; otherwise opening the
            // frame sends it through Active.
            if (IsActived)
            {
                ShowText();
            }
            else
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.DescriptionDialog);
            }
        }

        public override void Active()
        {
            base.Active();
            ShowText();
        }

        private void ShowText()
        {
            CallWapperFunction("SetTitle", mTitle);
            CallWapperFunction("SetDescription", mContent);
        }

        private void HandleCloseMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.DescriptionDialog, false);
        }
    }
}
