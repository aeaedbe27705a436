using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The shared OK/Cancel dialog (id 499). A caller fills the text and options on the single
    /// instance, adds its OnDialogConfirm listener and opens the frame. OK calls the listeners
    /// with true and Cancel with false; either way the dialog closes and forgets the text, the
    /// options and the listeners.
    /// </summary>
    class CommonDialogFrame : GUIFrame
    {
        public static CommonDialogFrame instance = null;

        public string message = string.Empty;
        public string ConfirmText = string.Empty;
        public string CancelText = string.Empty;
        public bool ShowOkButton = true;
        public bool ShowCancelButton = false;
        public string Feature1Text = string.Empty;
        public string Feature2Text = string.Empty;

        /// <summary>
        /// Texts of the three custom buttons; an empty text hides its button.
        /// </summary>
        public string[] CustomButtonTexts = new string[] { string.Empty, string.Empty, string.Empty };

        private DialogEventHandler _onConfirm;
        private DialogFeature1EventHandler _onFeature1;
        private DialogFeature2EventHandler _onFeature2;

        public event DialogEventHandler OnDialogConfirm
        {
            add
            {
                _onConfirm += value;
            }
            remove
            {
                _onConfirm -= value;
            }
        }

        public CommonDialogFrame(int frameID) : base(frameID)
        {
            instance = this;
        }

        /// <summary>
        /// Fills the whole dialog at once, replacing whatever a previous caller left; the cancel
        /// button shows when it has a text.
        /// </summary>
        public void SetCommonDialogInfo(string content, bool button_ok_show, string button_ok_string, string button_cancel_string, string button_f1_string, string button_f2_string, string custom_button1_string, string custom_button2_string, string custom_button3_string, DialogEventHandler OnOk, DialogFeature1EventHandler OnFeature1, DialogFeature2EventHandler OnFeature2)
        {
            message = content;
            ShowOkButton = button_ok_show;
            ConfirmText = button_ok_string;
            CancelText = button_cancel_string;
            ShowCancelButton = !string.IsNullOrEmpty(button_cancel_string);
            Feature1Text = button_f1_string;
            Feature2Text = button_f2_string;
            CustomButtonTexts[0] = custom_button1_string;
            CustomButtonTexts[1] = custom_button2_string;
            CustomButtonTexts[2] = custom_button3_string;
            _onConfirm = OnOk;
            _onFeature1 = OnFeature1;
            _onFeature2 = OnFeature2;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CommonDialogOkMsg"), HandleOk);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CommonDialogCancelMsg"), HandleCancel);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CommonDialogFeature1Msg"), HandleFeature1);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CommonDialogFeature2Msg"), HandleFeature2);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CommonDialogOkMsg"), HandleOk);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CommonDialogCancelMsg"), HandleCancel);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CommonDialogFeature1Msg"), HandleFeature1);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CommonDialogFeature2Msg"), HandleFeature2);
        }

        /// <summary>
        /// The wrapper reads the text and options from the frame when it opens.
        /// </summary>
        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitCommonDialog", this);
        }

        private void HandleOk(GUIMsg msg)
        {
            Answer(true);
        }

        private void HandleCancel(GUIMsg msg)
        {
            Answer(false);
        }

        private void HandleFeature1(GUIMsg msg)
        {
            DialogFeature1EventHandler feature = _onFeature1;
            Close();
            if (feature != null)
            {
                feature();
            }
        }

        private void HandleFeature2(GUIMsg msg)
        {
            DialogFeature2EventHandler feature = _onFeature2;
            Close();
            if (feature != null)
            {
                feature();
            }
        }

        /// <summary>
        /// The dialog is cleared and closed before the listeners run, so a listener may fill and
        /// open it again for a follow-up question.
        /// </summary>
        private void Answer(bool ok)
        {
            DialogEventHandler confirm = _onConfirm;
            Close();
            if (confirm != null)
            {
                confirm(ok);
            }
        }

        private void Close()
        {
            ResetDialog();
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
        }

        private void ResetDialog()
        {
            message = string.Empty;
            ConfirmText = string.Empty;
            CancelText = string.Empty;
            ShowOkButton = true;
            ShowCancelButton = false;
            Feature1Text = string.Empty;
            Feature2Text = string.Empty;
            for (int i = 0; i < CustomButtonTexts.Length; i++)
            {
                CustomButtonTexts[i] = string.Empty;
            }
            _onConfirm = null;
            _onFeature1 = null;
            _onFeature2 = null;
        }
    }
}
