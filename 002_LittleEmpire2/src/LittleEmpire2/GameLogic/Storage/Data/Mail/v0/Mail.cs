using UnityEngine;
using ProtoBuf;
using LittleEmpire2.Base;

namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    /// <summary>
    /// 邮件重大类型
    /// </summary>
    public enum MailCategory
    {
        /// <summary>
        /// Undefined = 0 makes default(MailCategory) Undefined. SystemMail through AttackReport
        /// follow as 1 to 4, so MailCategory.AttackReport is 4 while MailType.AttackReport is 1.
        /// Convert between the two by name, not by value.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// 系统邮件
        /// </summary>
        SystemMail,

        /// <summary>
        /// 玩家邮件，玩家之间的互相寄送，来自成就、匿名取消，聊天记录等
        /// </summary>
        PlayerMail,

        /// <summary>
        /// 被攻击的战斗报告
        /// </summary>
        DefenceReport,

        /// <summary>
        /// 进攻别人后的结果报告
        /// </summary>
        AttackReport
    }

    /// <summary>
    /// 邮件类型，具体分类
    /// </summary>
    public enum MailType
    {
        /// <summary>
        /// 进攻战报
        /// </summary>
        AttackReport = 1,

        /// <summary>
        /// 防守战报
        /// </summary>
        DefenceReport = 2,

        /// <summary>
        /// 掠夺战报成功
        /// </summary>
        GrabWinReport = 3,

        /// <summary>
        /// 掠夺战报失败
        /// </summary>
        GrabLostReport = 4,

        /// <summary>
        /// 用户个人之间的信
        /// </summary>
        UserLetter = 100,

        /// <summary>
        /// 欢迎
        /// </summary>
        Welcome = 101,

        /// <summary>
        /// 背包格子解锁
        /// </summary>
        BagCapacity = 102,

        /// <summary>
        /// 竞技场排行榜奖励
        /// </summary>
        ArenaRankReward = 103
    }
}
