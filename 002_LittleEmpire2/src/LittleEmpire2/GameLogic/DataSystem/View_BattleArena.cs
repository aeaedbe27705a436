/*
 * Plain data holders for arena list entries: one wraps an opponent with team, online and self
 * flags, the other wraps a ranking entry.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class BattleItemInfo
    {
        public int teamIndex;
        public bool online;
        /// <summary> 竞技场对手信息</summary>
        public PBViewPVPOpponent opponent;
        /// <summary> 是否是玩家自己的排名</summary>
        public bool isSelf;
    }

    public class TopListItemInfo
    {
        public PBViewPVPRankItem rankItem;
    }
}
