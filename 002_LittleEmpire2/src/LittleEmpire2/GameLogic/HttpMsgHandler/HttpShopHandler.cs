/*
 * Handles mystery shop and arena shop replies. On success each one applies commonResponse and then
 * refreshes the matching shop frame. The two exchange handlers first show a success message box
 * with text "text_669". Failures are only logged; no error dialog is shown.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.UI;


namespace LittleEmpire2.GameLogic.HttpMsgHandler
{
    public class HttpShopHandler
    {
        public HttpShopHandler()
        {
        }

        //神秘商店兑换
        public static void HandleMysteryShopExchangeResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
            // The message box is shown before the common response is applied and the item status
            // refreshed.
            com.zenmera.highlordserver.proto.rpc.PBMysteryExchangeMessage responseMsg = msg.mysteryExchange;
            if (responseMsg.commonResponse.success)
            {
                //提示交易成功
                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_669"));
                //更新兑换列表UI
                CommonResponseHandle.Handle(responseMsg.commonResponse);
                MysteryShopFrame.mThis.RefreshSingleItemStatus();
            }
            else
            {
                // This failure log carries no error code, unlike the auto-refresh handler.
                Logger.Log("PBMysteryExchangeMessage Error");
            }
        }

        //神秘商店自动刷新
        public static void HandleMysteryShopAutoRefereshResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            // Auto and manual refresh replies call different frame methods:
            // AutoRefreshMysteryShopFrame here and ShowMysteryShopFrame below.
            com.zenmera.highlordserver.proto.rpc.PBMysteryAutoRefreshMessage responseMsg = message.mysteryAutoRefresh;
            if (responseMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(responseMsg.commonResponse);
                //更新UI
                MysteryShopFrame.mThis.AutoRefreshMysteryShopFrame();
            }
            else
            {
                Logger.Log("PBMysteryAutoRefreshMessage Error: " + responseMsg.commonResponse.error);
            }
        }

        //商店刷新
        public static void HandleMysteryShopRefereshResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
            // A manual refresh redraws the frame through ShowMysteryShopFrame.
            com.zenmera.highlordserver.proto.rpc.PBMysteryRefreshMessage responseMsg = msg.mysteryRefresh;
            if (responseMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(responseMsg.commonResponse);
                MysteryShopFrame.mThis.ShowMysteryShopFrame();
            }
            else
            {
                Logger.Log("PBMysteryRefreshMessage Error");
            }
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBArenaShopExchangeMessage
        public static void HandleBattleShopExhcangeResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            // Same order as the mystery exchange: message box, common response, then refresh of
            // the arena shop singleton.
            com.zenmera.highlordserver.proto.rpc.PBArenaShopExchangeMessage changeMessage = message.arenaShopExchange;
            if (changeMessage.commonResponse.success)
            {
                //提示交易成功
                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_669"));
                CommonResponseHandle.Handle(changeMessage.commonResponse);
                //刷新视图
                ArenaShopFrame.Instance.RefreshBattleShopExchange();
            }
            else
            {
                Logger.Log("PBArenaShopExchangeMessage Error");
            }
        }
    }
}
