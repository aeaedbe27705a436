/*
 * Handles the server's alliance replies. Each static method reads its own field from the decoded
 * base message and branches on commonResponse.success. On success, some handlers first pass the
 * common response to CommonResponseHandle.Handle. Handlers then copy payload data into static
 * lists or data systems and open, close or refresh GUI frames, and several success branches do
 * nothing at all. On failure, every handler logs the error code and shows it through
 * UICommon.ShowNetErrorCode. Frames refreshed through CallWapperFunction read state filled here:
 * the DataSysAlliance rank and random lists, AllianceApplyListFrame.applyLists and
 * AllianceInformationFrame.allianceInfo.
 */
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    /// <summary>
    /// Holds only static handlers and keeps no state of its own; each handler takes the whole
    /// PBBaseMessage but reads only the field that matches its request.
    /// </summary>
    class HttpAllianceHandle
    {
        /// <summary>
        /// CommonResponseHandle runs before the frame switch, so whatever it applies is in place
        /// when AllianceMain is activated. The create frame is closed before the main frame opens.
        /// </summary>
        public static void HandleAllianceCreateResponse(PBBaseMessage ret) 
        {
            PBAllianceCreateMessage message = ret.allianceCreate;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);
                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceCreate,false);
                App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceMain);
                Logger.Log("Alliance create success");
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// A successful reply with no response body counts as "no alliance found". That case is
        /// only logged, and the player sees no message.
        /// </summary>
        public static void HandleAllianceSearchNameResponse(PBBaseMessage ret)
        {
            PBAllianceSearchNameMessage message = ret.allianceSearchName;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);
                if (message.response != null)
                {
                    // The static field is filled before activation, so anything the information
                    // frame reads from it when it opens sees this search result.
                    AllianceInformationFrame.allianceInfo =  message.response.alliance;
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceInformation);
                }
                else
                {
                    Logger.Log("can't find target alliance");
                }
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Replaces the cached rank list as a whole instead of merging, so an empty allianceData
        /// leaves the list empty. Two frames can show this list; each one is refreshed only if it
        /// is active, and both are refreshed when both are open.
        /// </summary>
        public static void HandleGetAllianceListByRankResponse(PBBaseMessage ret)
        {
            PBAllianceGetRankMessage message = ret.allianceGetRank;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);
                // Clearing first keeps entries from an earlier reply from staying behind. For
                // example, 10 old entries plus 5 new ones would otherwise give 15 instead of 5.
                DataSysAlliance.DataAllianceByRank.Clear();
                DataSysAlliance.DataAllianceByRank.AddRange(message.response.allianceData);
                // The IsActive check means a hidden frame gets no refresh call. It picks up the
                // list the next time it is shown.
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AllianceList))
                {
                    AllianceListFrame alliancelistframe = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.AllianceList) as AllianceListFrame;
                    alliancelistframe.CallWapperFunction("RefreshAllianceByRank", null);
                }
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AllianceMain))
                {
                    AllianceMainFrame alliancemainframe = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.AllianceMain) as AllianceMainFrame;
                    alliancemainframe.CallWapperFunction("RefreshAllianceByRank", null);
                }
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Rebuilds DataAllianceByRandom the same way the rank handler rebuilds its list. It then
        /// refreshes the AllianceList frame without first checking whether that frame is active.
        /// </summary>
        public static void HandleGetAllianceListByRandomResponse(PBBaseMessage ret)
        {

            PBAllianceRefreshMessage message = ret.allianceRefresh;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);
                DataSysAlliance.DataAllianceByRandom.Clear();
                DataSysAlliance.DataAllianceByRandom.AddRange(message.response.allianceData);
                AllianceListFrame alliancelistframe = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.AllianceList) as AllianceListFrame;
                alliancelistframe.CallWapperFunction("RefreshAllianceByRandom", null);

            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// On success, only the AllianceInformation frame is closed. No common response handling or
        /// data change happens here.
        /// </summary>
        public static void HandlePBAllianceRequestJoinMessage(PBBaseMessage ret) 
        {
            PBAllianceRequestJoinMessage message = ret.allianceRequestJoin;
            if (message.commonResponse.success == true)
            {
                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceInformation,false);

            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Replaces the static applyLists, then picks a path. If the apply-list frame is already
        /// open, it is reinitialised in place; if not, it is opened, and because the list is filled
        /// first, the new frame sees the fresh data.
        /// </summary>
        public static void HandlePBAllianceGetApplicantsMessage(PBBaseMessage ret)
        {
            PBAllianceGetApplicantsMessage message = ret.allianceGetApplicants;
            if (message.commonResponse.success == true)
            {
                AllianceApplyListFrame.applyLists.Clear();
                AllianceApplyListFrame.applyLists.AddRange(message.response.members);
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AllianceApplyList))
                {
                    AllianceApplyListFrame alliancelistframe = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.AllianceApplyList) as AllianceApplyListFrame;
                    alliancelistframe.CallWapperFunction("InitApplyList", null);
                }
                else
                {
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceApplyList);
                }

            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// The applicant list is not edited locally. A fresh applicants request is sent instead,
        /// and its reply comes back through HandlePBAllianceGetApplicantsMessage, which rebuilds
        /// the list and the frame.
        /// </summary>
        public static void HandlePBAllianceDenyRequestMessage(PBBaseMessage ret)
        {
            PBAllianceDenyRequestMessage message = ret.allianceDenyRequest;
            if (message.commonResponse.success == true)
            {
                HttpMsgSender.HttpAllianceSender.SendPBAllianceGetApplicantsMessage();

            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// On success, only the member info frame is closed. The applicant list is not refreshed
        /// here.
        /// </summary>
        public static void HandlePBAllianceAllowRequestMessage(PBBaseMessage ret)
        {
            PBAllianceAllowRequestMessage message = ret.allianceAllowRequest;
            if (message.commonResponse.success == true)
            {
                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceMemberInfo, false);

            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// When AllianceMainFrame.mQuit is set, the flag is reset and the user's allianceSimple is
        /// cleared, so the user record no longer holds an alliance. Without the flag, the user data
        /// is left alone. In both cases the main frame is closed.
        /// </summary>
        public static void HandlePBAllianceDismissMemberMessage(PBBaseMessage ret)
        {
            PBAllianceDismissMemberMessage message = ret.allianceDismissMember;
            if (message.commonResponse.success == true)
            {
                Logger.Log("dismiss success");

                if (AllianceMainFrame.mQuit == true)
                {
                    // The flag is reset here, so a later dismiss reply clears allianceSimple only
                    // if the flag has been set again.
                    AllianceMainFrame.mQuit = false;
                    DataSysUser datasysuser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                    datasysuser.user.allianceSimple = null;
                }

                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceMain,false);
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Success needs no client work in this handler; only failures are reported.
        /// </summary>
        public static void HandlePBAlliancePromotionMessage(PBBaseMessage ret)
        {
            PBAlliancePromotionMessage message = ret.alliancePromotion;
            if (message.commonResponse.success == true)
            {
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// As with promotion, success does nothing here and failure is logged and shown.
        /// </summary>
        public static void HandlePBAllianceChangeAllianceChiefMessage(PBBaseMessage ret)
        {
            PBAllianceChangeAllianceChiefMessage message = ret.allianceChangeAllianceChief;
            if (message.commonResponse.success == true)
            {
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }

        }

        /// <summary>
        /// Success is ignored here; only the error path has effects.
        /// </summary>
        public static void HandlePBAllianceLevelUpMessage(PBBaseMessage ret)
        {
            PBAllianceLevelUpMessage message = ret.allianceLevelUp;
            if (message.commonResponse.success == true)
            {
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// On success, only the donate frame is closed. No common response handling runs here.
        /// </summary>
        public static void HandleAllianceContributeResourceMessage(PBBaseMessage ret)
        {
            PBAllianceContributeResourceMessage message = ret.allianceContributeResource;
            if (message.commonResponse.success == true)
            {
                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceDonate, false);
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Success does nothing here; failures are logged and shown.
        /// </summary>
        public static void HandlePBAllianceCancelRequestJoinMessage(PBBaseMessage ret)
        {
            PBAllianceCancelRequestJoinMessage message = ret.allianceCancelRequestJoin;
            if (message.commonResponse.success == true)
            {
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// The success branch is empty, so the alliance data in the reply is not applied here.
        /// </summary>
        public static void HandlePBAllianceGetMessage(PBBaseMessage ret)
        {
            PBAllianceGetMessage message = ret.allianceGet;
            if (message.commonResponse.success == true)
            {
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Success does nothing here; failures are logged and shown.
        /// </summary>
        public static void HandlePBAllianceUpdateSignatureMessage(PBBaseMessage ret)
        {
            PBAllianceUpdateSignatureMessage message = ret.allianceUpdateSignature;
            if (message.commonResponse.success == true)
            {
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Shares its success path with HandlePBAllianceMemberAchieveTechMessage: apply the common
        /// response, then refresh the tech display on the AllianceMain frame.
        /// </summary>
        public static void HandlePBAllianceUpgradeTechMessage(PBBaseMessage ret)
        {
            PBAllianceUpgradeTechMessage message = ret.allianceUpgradeTech;
            if (message.commonResponse.success == true)
            {
                // The new levels (commonResponse.alliance.tech) are applied before the refresh
                // reads them.
                CommonResponseHandle.Handle(message.commonResponse);
                AllianceMainFrame alliancemainframe = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.AllianceMain) as AllianceMainFrame;
                alliancemainframe.CallWapperFunction("RefreshTechInfomaiton", null);
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// Mail reaches DataSysAlliance.RefreshAllianceMail only when a response body exists. A
        /// success with no body changes nothing. The common response is not passed to
        /// CommonResponseHandle in this handler.
        /// </summary>
        public static void HandlePBAllianceGetMailsMessage(PBBaseMessage ret)
        {
            PBAllianceGetMailsMessage message = ret.allianceGetMails;
            if (message.commonResponse.success == true)
            {
                if (message.response != null)
                {
                    DataSysAlliance datasysalliance = App.Instance.DataSysMgr.GetDataSys(DataSysID.Alliance) as DataSysAlliance;
                    datasysalliance.RefreshAllianceMail(message.response.mail);
                }
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }

        /// <summary>
        /// CommonResponseHandle runs before the refresh, so the tech display reads the levels this
        /// reply carries.
        /// </summary>
        public static void HandlePBAllianceMemberAchieveTechMessage(PBBaseMessage ret) 
        {
            PBAllianceMemberAchieveTechMessage message = ret.allianceMemberAchieveTech;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);
                AllianceMainFrame alliancemainframe = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.AllianceMain) as AllianceMainFrame;
                alliancemainframe.CallWapperFunction("RefreshTechInfomaiton", null);
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);
            }
        }
    }
}
