/*
 * Runs the login flow as a small state machine that steps once per Update. Enter rebuilds the data
 * systems and loads the local account record. Update then either requests the server list for a
 * saved account or shows a login frame. Other code moves the machine on through GetServerListDone,
 * and EnterBuildingState queues the building state behind a loading screen.
 */
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.HttpMsgSender;


namespace LittleEmpire2.GameLogic.GameState
{
    public class LoginState : GameState
    {
        /// <summary>
        /// Only eCheckAccount and eLogin do any work in Update; the two wait states do nothing
        /// until mState is changed from outside.
        /// </summary>
        public enum ELoginState
        {
            eNull,
            eCheckAccount,
            eWaitServerListResponse,
            eLogin,
            eWaitLoginResponse,
        }

        /// <summary>
        /// Keeps its value across Exit because the instance is reused, which is how Enter tells a
        /// first entry from a return.
        /// </summary>
        ELoginState mState;
        public static bool bUse3366 = false;
        DataSysLocalAccount _localAccountData;

        public LoginState(int iD) : base(iD) { }
        
        public override void Enter(GameStateParam param)
        {
            Logger.Log("Login State Begin...");

            // The first Enter only marks the data systems ready. Every later Enter clears and
            // rebuilds them, which discards data from the earlier session.
            if (DataSysFact.IsReady)
            {
                DataSysFact.Clear(App.Instance.DataSysMgr);
                DataSysFact.Build(App.Instance.DataSysMgr);
            }
            DataSysFact.IsReady = true;


            _localAccountData = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
            _localAccountData.InitRecordPath();
            _localAccountData.LoadLocalRecordData();

            App.Instance.LogicSceneMgr.SetOpMgr(null);

            // A first entry checks the saved account, and any later entry goes straight to showing
            // a login frame.
            if (mState == ELoginState.eNull)
            {
                mState = ELoginState.eCheckAccount;
            }
            else
            {
                mState = ELoginState.eLogin;
            }
        }

        public override void Update()
        {
            if (mState == ELoginState.eCheckAccount)
            {
                // When no account is stored, mState is left at eCheckAccount, so the AccountLogin
                // frame is activated again on each Update until something else changes the state.
                if (_localAccountData.HaveAccountInfoOnThisDevice())
                {
                    PBViewUserAccount userAccount = _localAccountData.GetLastLoginUserAccount();
                    // If the device has a record but no last-login account, a new-user server list
                    // request is sent and the machine jumps straight to eWaitLoginResponse.
                    if (userAccount == null)
                    {
                        Http_Login_Sender.SendNewUserGetServerListRequest();
                        mState = ELoginState.eWaitLoginResponse;
                    }
                    else
                    {
                        Http_Login_Sender.SendGetServerListRequest(userAccount.email, userAccount.password);
                        mState = ELoginState.eWaitServerListResponse;
                    }
                }
                else
                {
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.AccountLogin);
                }
            }
            else if (mState == ELoginState.eWaitServerListResponse)
            {

            }
            else if (mState == ELoginState.eLogin)
            {
                // bUse3366 is a one-shot flag: it is cleared after use, so the next pass through
                // eLogin shows QuickLogin instead.
                if (bUse3366)
                {
                    App.Instance.GUIFrameMgr.PushAccountLoginFrame();
                    bUse3366 = false;
                }
                else
                {
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.QuickLogin);
                }
                mState = ELoginState.eWaitLoginResponse;
            }
            else if (mState == ELoginState.eWaitLoginResponse)
            {

            }
        }
        
        public override void Exit()
        {
            // All three login-related frames are closed, since any of them may be open when the
            // state is left.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.QuickLogin, false);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AccountLogin, false);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ServerSelect, false);
            App.Instance.HttpMgr.ResetWWW();
            App.Instance.SoundMgr.Clear();
        }
        
        public void EnterBuildingState()
        {
            // Follows the same pattern as the bundle download state's switch to login: the target
            // state is pushed as waiting before switching to Loading with the "zhucheng" target.
            App.Instance.GameStateMgr.PushWaitingState(GameStateID.Building, new BuildingStateParam());
            LoadingStateParam lParam = new LoadingStateParam("zhucheng");
            App.Instance.GameStateMgr.SwitchTo(GameStateID.Loading, lParam);
        }

        public override void OnGUI()
        {
           
        }

        /// <summary>
        /// Moves the machine to eLogin, so the next Update shows the login frame.
        /// </summary>
        public void GetServerListDone()
        {
            mState = ELoginState.eLogin;
        }
    }
}
