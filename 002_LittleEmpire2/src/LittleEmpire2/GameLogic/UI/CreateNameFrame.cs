using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Name entry of a new player. It offers a random name, sends the name the player confirms,
    /// and closes when the server accepts it; a refused name shows the server's error text.
    /// </summary>
    class CreateNameFrame : GUIFrame
    {
        private static CreateNameFrame s_instance = null;

        private string mName = string.Empty;

        public CreateNameFrame(int frameID) : base(frameID)
        {
            s_instance = this;
        }

        public static CreateNameFrame GetInstance()
        {
            return s_instance;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("RandomNameMsg"), HandleRandomNameMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CreateNameMsg"), HandleCreateNameMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("RandomNameMsg"), HandleRandomNameMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CreateNameMsg"), HandleCreateNameMsg);
        }

        /// <summary>
        /// The screen opens with a random name filled in.
        /// </summary>
        public override void Active()
        {
            base.Active();
            SetName(App.Instance.userNameMgr.RandomNewName());
        }

        private void HandleRandomNameMsg(GUIMsg msg)
        {
            SetName(App.Instance.userNameMgr.RandomNewName());
        }

        /// <summary>
        /// The message's string parameter carries the name in the field (the random one unless the
        /// player typed another); an empty name is refused with a toast.
        /// </summary>
        private void HandleCreateNameMsg(GUIMsg msg)
        {
            QuickParamMsg paramMsg = msg as QuickParamMsg;
            if (paramMsg != null)
            {
                SetName(paramMsg.StringParam);
            }
            if (string.IsNullOrEmpty(mName.Trim()))
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("Please_input_information_name"));
                return;
            }
            Http_Login_Sender.SendSetNameRequest(mName.Trim());
        }

        public void HandleCreateNameSuccess()
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CreateName, false);
            if (MainUIFrame.mThis != null)
            {
                MainUIFrame.mThis.UpdateMainUIValue();
            }
        }

        public void HandleCreateNameFailed(int error)
        {
            CallWapperFunction("SetErrorTips", App.Instance.TextMgr.GetMutiText("error_" + error));
        }

        private void SetName(string name)
        {
            mName = name == null ? string.Empty : name;
            CallWapperFunction("SetName", mName);
        }
    }
}
