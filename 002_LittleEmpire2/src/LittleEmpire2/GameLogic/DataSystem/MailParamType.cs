/*
 * Names the parameter slots a mail can carry, from title and text to battle, reward and rank
 * details; members are numbered from 0 in declaration order.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
    public enum MailParamType
    {
        Title,
        Content,
        UserName,
        NewName,
        RewardType,
        Count,
        Countribution,
        Tech,
        Level,
        AttackUser,
        DefenceUser,
        PlayBack,
        BattleReward,
        LootReward,
        ArenaRankChange,
        Reward,
        GrabFragment,
        RankChange,
        TitleID,
        RankScore,
        heros_not_in_battle
    }
}
