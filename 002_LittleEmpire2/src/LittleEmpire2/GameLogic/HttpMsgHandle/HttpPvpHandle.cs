/*
 * Processes PVP replies. The top-rank list is rebuilt into DataSysBattleList.TopListDict and the
 * opponent list into BattleDict, both keyed by id. After each rebuild BattleListFrame is
 * refreshed. Failures show the net error code. Several handlers have empty bodies, so those
 * replies are accepted and ignored.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    class HttpPvpHandle
    {
        public HttpPvpHandle()
        {
        }

        /// <summary>
        /// Empty body: region rank replies change nothing.
        /// </summary>
        public static void HandleGetPVPRegionRankResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
        }

        public static void HandleGetPVPTopRankResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            Logger.Log("HandleGetPVPTopRankResponseHandleGetPVPTopRankResponse");
            com.zenmera.highlordserver.proto.rpc.PBGetPVPTopRankMessage getPVPTopRankMessage = message.getPVPTopRank;
            if (getPVPTopRankMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getPVPTopRankMessage.commonResponse);
                // Top ranks and opponents share the same BattleList data system.
                DataSysBattleList dataPvpTop = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleList) as DataSysBattleList;
                dataPvpTop.TopListDict.Clear();//clear first and than set
                foreach (var item in getPVPTopRankMessage.response.topRankItems)
                {
                    TopListItemInfo data = new TopListItemInfo();
                    data.rankItem = item;
                    // Keyed by rank item id with Dictionary.Add, which throws on a repeated id.
                    // Unlike the opponent handler, there is no ContainsKey guard.
                    dataPvpTop.TopListDict.Add(data.rankItem.id, data);
                }
                // Refresh runs only after the whole dictionary has been rebuilt.
                BattleListFrame.Instance.Refresh();
            }
            else
            {
                Logger.Log("error code:" + getPVPTopRankMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getPVPTopRankMessage.commonResponse.error);
            }
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBArenaPVPFightMessage
        public static void HandleArenaPVPFightResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBArenaPVPFightMessage
        public static void HandleArenaPVPExerciseResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage msg)
        {
        }

        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBFindPVPOpponentMessage
        public static void HandleFindPVPOpponentResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
            Logger.Log("HandleFindPVPOpponentResponseHandleFindPVPOpponentResponse");
            com.zenmera.highlordserver.proto.rpc.PBFindPVPOpponentMessage getFindOppsMessage = message.findPVPOpponent;
            if (getFindOppsMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(getFindOppsMessage.commonResponse);
                // BattleDict is keyed by the opponent's user id.
                DataSysBattleList dataBattleList = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleList) as DataSysBattleList;
                dataBattleList.BattleDict.Clear();//clear first and than set
                // Read only to compare each opponent's id against the local user's id.
                DataSysUser dataUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

                foreach (var item in getFindOppsMessage.response.opps)
                {
                    BattleItemInfo data = new BattleItemInfo();
                    data.opponent = item;
                    //if the user is self, then mark it
                    if (data.opponent.userSimple.id == dataUser.user.userInfo.id)
                    {
                        // Lets the list show the player's own entry when the server includes it
                        // among the opponents.
                        data.isSelf = true;
                    }
                    else
                    {
                        data.isSelf = false;
                    }
                    // The first entry for an id wins, and later repeats are dropped with a
                    // warning. For example, ids 7, 9, 7 leave keys 7 and 9 and log one warning.
                    if (!dataBattleList.BattleDict.ContainsKey(data.opponent.userSimple.id))
                    {
                        dataBattleList.BattleDict.Add(data.opponent.userSimple.id, data);
                    }
                    else
                    {
                        Logger.LogWarning("key exsit!!!");
                    }
                }
                BattleListFrame.Instance.Refresh();
            }
            else
            {
                Logger.Log("error code:" + getFindOppsMessage.commonResponse.error);
                UICommon.ShowNetErrorCode(getFindOppsMessage.commonResponse.error);
            }
        }


        //com.zenmera.highlordserver.proto.rpc.PBBaseMessage
        //com.zenmera.highlordserver.proto.rpc.PBSpyUserHeroMessage
        public static void HandleSpyUserHeroResponse(com.zenmera.highlordserver.proto.rpc.PBBaseMessage message)
        {
        }
    }
}
