/*
 * Static helpers for shared UI: a toast created on first use, the common dialog, network error
 * dialogs and a counted network-wait overlay. Error dialogs turn off the newbie guide's forcing
 * and put the text_311 label on the third custom button. Their callbacks either resend the main
 * message queue or return to login through the loading state. ShowNetWait and HideNetWait share
 * mNetWaitCount, so the overlay stays up until every show is matched by a hide. CloseNetWait drops
 * the overlay at once.
 */
using System;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
	internal class UICommon
	{
		/// <summary>
		/// Number of ShowNetWait calls not yet matched by HideNetWait.
		/// </summary>
		private static int mNetWaitCount;

		private static ToastView mToastView;

		/// <summary>
		/// Message boxes are shown as toasts, with no dialog and no callback.
		/// </summary>
		public static void ShowMessageBox(string a)
		{
			ShowToast(a);
		}

		public static void ShowToast(string message)
		{
			// The toast prefab is instantiated once and kept. Its camera depth is raised to 1000
			// so the toast draws over any camera with a lower depth.
			if (mToastView == null)
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ToastUI"));
				mToastView = gameObject.GetComponent<ToastView>();
				UnityEngine.Camera componentInChildren = gameObject.GetComponentInChildren<UnityEngine.Camera>();
				componentInChildren.depth = 1000f;
			}
			mToastView.ShowMessage(message);
		}

		public static void ShowCommonDlg(string content, DialogEventHandler OnOk, bool button_ok_show = true)
		{
			// Only the content, OK visibility and OK callback are passed on; every button label is
			// empty and both feature callbacks are null.
			ShowCommonDlg(content, button_ok_show, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, OnOk, null, null);
		}

		/// <summary>
		/// Dialog info must be set on CommonDialogFrame.instance before frame 499 is activated.
		/// </summary>
		public static void ShowCommonDlg(string content, bool button_ok_show = true, string button_ok_string = "", string button_cancel_string = "", string button_f1_string = "", string button_f2_string = "", string custom_button1_string = "", string custom_button2_string = "", string custom_button3_string = "", DialogEventHandler OnOk = null, DialogFeature1EventHandler OnFeature1 = null, DialogFeature2EventHandler OnFeature2 = null)
		{
			CommonDialogFrame.instance.SetCommonDialogInfo(content, button_ok_show, button_ok_string, button_cancel_string, button_f1_string, button_f2_string, custom_button1_string, custom_button2_string, custom_button3_string, OnOk, OnFeature1, OnFeature2);
			App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
			CommonDialogFrame.instance.CallWapperFunction("InitCommonDialog", CommonDialogFrame.instance);
		}

		public static void ShowTimeOut(string message)
		{
			string mutiText = App.Instance.TextMgr.GetMutiText("text_311");
			App.Instance.NewbieGuideMgr.isForce = false;
			ShowCommonDlg(message, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, mutiText, OnRetry, null, null);
		}

		public static void ShowWWWError(string a)
		{
			string mutiText = App.Instance.TextMgr.GetMutiText("text_311");
			App.Instance.NewbieGuideMgr.isForce = false;
			ShowCommonDlg(a, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, mutiText, OnRetry, null, null);
		}

		public static void ShowNetErrorCode(int a)
		{
			string mutiText = App.Instance.TextMgr.GetMutiText("text_311");
			App.Instance.NewbieGuideMgr.isForce = false;
			string errorText = App.Instance.TextMgr.GetMutiText("error_" + a);
			// Codes 1, 2 and 4 send the player back to login, and any other code offers a retry.
			// For example, code 3 shows text error_3 with OnRetry.
			if (a == 1 || a == 2 || a == 4)
			{
				ShowCommonDlg(errorText, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, mutiText, OnLogin, null, null);
			}
			else
			{
				ShowCommonDlg(errorText, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, mutiText, OnRetry, null, null);
			}
		}

		/// <summary>
		/// ok is ignored, so login always follows. The login state is queued, loading is switched
		/// to, and then the newbie guide is shut down.
		/// </summary>
		public static void OnLogin(bool ok)
		{
			App.Instance.GameStateMgr.PushWaitingState(GameStateID.Login, new LoginStateParam());
			LoadingStateParam stateParam = new LoadingStateParam("Login", true);
			App.Instance.GameStateMgr.SwitchTo(GameStateID.Loading, stateParam);
			App.Instance.NewbieGuideMgr.Shutdown();
		}

		public static void OnRetry(bool ok)
		{
			if (ok)
			{
				// While a newbie guide runs, retry falls back to login instead of repeating the request.
				if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null)
				{
					App.Instance.GameStateMgr.PushWaitingState(GameStateID.Login, new LoginStateParam());
					LoadingStateParam stateParam = new LoadingStateParam("Login", true);
					App.Instance.GameStateMgr.SwitchTo(GameStateID.Loading, stateParam);
					App.Instance.NewbieGuideMgr.Shutdown();
				}
				else
				{
					App.Instance.HttpMgr.Request(DataSysNet.mSys.mMainMsgQueue);
				}
			}
			else
			{
				// A false result returns to login in the same steps as OnLogin.
				App.Instance.GameStateMgr.PushWaitingState(GameStateID.Login, new LoginStateParam());
				LoadingStateParam stateParam2 = new LoadingStateParam("Login", true);
				App.Instance.GameStateMgr.SwitchTo(GameStateID.Loading, stateParam2);
				App.Instance.NewbieGuideMgr.Shutdown();
			}
		}

		public static bool IsNetWaitting()
		{
			return App.Instance.GUIFrameMgr.IsActive(GUIFrameID.NetWait);
		}

		public static void ShowNetWait()
		{
			mNetWaitCount++;
			App.Instance.GUIFrameMgr.Active(GUIFrameID.NetWait);
		}

		public static void HideNetWait()
		{
			// If the overlay is already gone, the count is cleared instead of decremented, so an
			// extra hide cannot push it below zero.
			if (!App.Instance.GUIFrameMgr.IsActive(GUIFrameID.NetWait))
			{
				mNetWaitCount = 0;
				return;
			}
			mNetWaitCount--;
			// Example: two ShowNetWait calls give a count of 2. The first hide leaves 1 and the
			// overlay up; the second reaches 0 and deactivates it.
			if (mNetWaitCount == 0)
			{
				App.Instance.GUIFrameMgr.DeActive(GUIFrameID.NetWait, false);
			}
		}

		public static void CloseNetWait()
		{
			mNetWaitCount = 0;
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.NetWait, false);
		}
	}
}
